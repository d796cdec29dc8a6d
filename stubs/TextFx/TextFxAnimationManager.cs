// Stand-in for the TextFx core (TextFx asset): the interface, manager and curve types TextFxNGUI plugs into; no animations play.
using UnityEngine;

namespace TextFx
{
    public enum TEXTFX_IMPLEMENTATION
    {
        NGUI,
    }

    public interface TextFxAnimationInterface
    {
        string AssetNameSuffix { get; }
        float MovementScale { get; }
        int LayerOverride { get; }
        TEXTFX_IMPLEMENTATION TextFxImplementation { get; }
        TextAlignment TextAlignment { get; }
        bool FlippedMeshVerts { get; }
        TextFxAnimationManager AnimationManager { get; }
        GameObject GameObject { get; }
        bool CurvePositioningEnabled { get; }
        bool RenderToCurve { get; set; }
        TextFxBezierCurve BezierCurve { get; set; }
        Object ObjectInstance { get; }
        System.Action OnMeshUpdateCall { get; set; }
        int NumMeshVerts { get; }
        void ForceUpdateCachedVertData();
        void UpdateTextFxMesh();
        void SetText(string new_text);
        void SetColour(Color colour);
        Vector3 GetMeshVert(int index);
        Color GetMeshColour(int index);
    }

    [System.Serializable]
    public class TextFxBezierCurve
    {
    }

    [System.Serializable]
    public class TextFxAnimationManager
    {
        // Per-letter mesh data of the GUI system the text is drawn by.
        public interface GuiTextDataHandler
        {
            int NumVerts { get; }
            int ExtraVertsPerLetter { get; }
            int NumVertsPerLetter { get; }
            Vector3[] GetLetterBaseVerts(int letterIndex);
            Color[] GetLetterBaseCols(int letterIndex);
            Vector2[] GetLetterBaseUVs(int letterIndex);
            Vector3[] GetLetterExtraVerts(int letterIndex);
            Color[] GetLetterExtraCols(int letterIndex);
            Vector2[] GetLetterExtraUVs(int letterIndex);
        }

        Vector3[] m_baseVerts = new Vector3[0];
        Color[] m_baseCols = new Color[0];

        public Vector3[] MeshVerts = new Vector3[0];
        public Color[] MeshColours = new Color[0];

        /// <summary>
        /// This is always false here. The real TextFx manager reports true while an animation runs.
        /// </summary>
        public bool Playing { get { return false; } }

        public void SetParentObjectReferences(GameObject gameObject, Transform transform, TextFxAnimationInterface animationInterface)
        {
        }

        public void OnStart()
        {
        }

        public void UpdateAnimation(float deltaTimeOverride)
        {
        }

        // True when the curve data changed and the default positions must be recalculated.
        public bool CheckCurveData()
        {
            return false;
        }

        public void SetDataRebuildCallFrame()
        {
        }

        // Keeps the text and the letters' default mesh: each letter's extra verts first, then all base verts, as TextFxNGUI caches its UVs.
        public void UpdateText(string text, GuiTextDataHandler textDataHandler, bool forceAllTextUpdate)
        {
            GuiTextDataHandler h = textDataHandler;
            int letters = h == null || h.NumVertsPerLetter == 0 ? 0 : h.NumVerts / h.NumVertsPerLetter;
            int extra = letters == 0 ? 0 : h.ExtraVertsPerLetter;
            m_baseVerts = new Vector3[letters * (extra + 4)];
            m_baseCols = new Color[m_baseVerts.Length];
            for (int i = 0; i < letters; i++)
            {
                Vector3[] verts = h.GetLetterExtraVerts(i);
                Color[] cols = h.GetLetterExtraCols(i);
                for (int k = 0; verts != null && k < verts.Length; k++)
                {
                    m_baseVerts[i * extra + k] = verts[k];
                    m_baseCols[i * extra + k] = cols[k];
                }
                verts = h.GetLetterBaseVerts(i);
                cols = h.GetLetterBaseCols(i);
                for (int k = 0; k < 4; k++)
                {
                    m_baseVerts[letters * extra + i * 4 + k] = verts[k];
                    m_baseCols[letters * extra + i * 4 + k] = cols[k];
                }
            }
            PopulateDefaultMeshData(true);
        }

        public void PopulateDefaultMeshData(bool forceUpdate)
        {
            MeshVerts = (Vector3[])m_baseVerts.Clone();
            MeshColours = (Color[])m_baseCols.Clone();
        }

        public void UpdateMesh(bool forceUpdate, bool updateColours, int startLetter, int endLetter, float deltaTimeOverride)
        {
            PopulateDefaultMeshData(forceUpdate);
        }
    }
}
