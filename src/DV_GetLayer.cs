/*
 * On start, limits the camera to rendering only the layer the given object sits on.
 */
using UnityEngine;

public class DV_GetLayer : MonoBehaviour {
    public Camera m_Camera;
    public GameObject m_Obj;

    // Use this for initialization
    void Start () {
        int layerIndex = LayerMask.NameToLayer( LayerMask.LayerToName(m_Obj.layer) );
        // One bit per layer, so layer 8 gives a mask of 256.
        m_Camera.cullingMask = 1 << layerIndex;
        Debug.Log( layerIndex + " 카메라 레이어 : " + m_Camera.cullingMask);
    }
}
