using UnityEngine;

#pragma warning disable 0109

namespace TextFx
{
	/// <summary>
	/// TextFx implementation for NGUI backend.
	/// </summary>
	[AddComponentMenu("NGUI/UI/NGUI Label TextFx")]
	public class TextFxNGUI : UILabel, TextFxAnimationInterface
	{	

		#region Variables

		[SerializeField] private TextFxAnimationManager m_animation_manager;
		[SerializeField] private GameObject m_gameobject_reference;
		[SerializeField] private bool m_renderToCurve = false;
		[SerializeField] private TextFxBezierCurve m_bezierCurve;
		[SerializeField] private Vector2[] m_cachedUVs;
		[SerializeField] private BetterList<Vector3> m_currentVerts;
		[SerializeField] private BetterList<Color> m_currentColours;
		
		private bool m_textFxUpdateGeometryCall = false;
		private bool m_markChangedCallMade = false;
		private bool m_textFxAnimDrawCall = false;
		private bool forceNativeDrawCall = false;

		#endregion

		#region TextFxAnimationInterface Variables and Accessors

		private int _numRenderedLetters;
		private NGUITextDataHandler _textDataHandler = null;
		private Vector2[] _uvSection;

		#endregion

		#region TextFxAnimationInterface Variables and Accessors

		private Color[] _colsToUse;

		public string AssetNameSuffix
		{
			get { return "_NGUI"; }
		}

		public float MovementScale
		{
			// NGUI's scale seems to be all over the place, depending on globals, so we need a manual scale factor
			get { return 26; }
		}

		/// <summary>
		/// The implementation's render layer override - this must correspond to a specific layer number to ensure correct render order.
		/// </summary>
		public int LayerOverride
		{
			// Layer 5 is Unity's built-in UI layer.
			get { return 5; } 
		}

		public TEXTFX_IMPLEMENTATION TextFxImplementation
		{
			get { return TEXTFX_IMPLEMENTATION.NGUI; }
		}

		public TextAlignment TextAlignment
		{
			get 
			{ 
				switch(alignment)
				{
					case NGUIText.Alignment.Left: return TextAlignment.Left;
					case NGUIText.Alignment.Center: return TextAlignment.Center;
					case NGUIText.Alignment.Right: return TextAlignment.Right;
					default: return TextAlignment.Left;
				}
			}
		}
		
		public bool FlippedMeshVerts
		{
			get { return false; }
		}
		
		public TextFxAnimationManager AnimationManager
		{
			get { return m_animation_manager; }
		}
		
		public GameObject GameObject
		{
			// The reference is cached lazily so that lookups before OnEnable still return this
			// object.
			get { if(m_gameobject_reference == null) m_gameobject_reference = gameObject; return m_gameobject_reference; }
		}
		
		public bool CurvePositioningEnabled
		{
			get { return true; }
		}
		
		public bool RenderToCurve
		{
			get { return m_renderToCurve; }
			set { m_renderToCurve = value; }
		}
		
		public TextFxBezierCurve BezierCurve
		{
			get 
			{ 
				return m_bezierCurve; 
			}
			set 
			{ 
				// The order matters: the curve is assigned first, then the animations rebind to
				// it, then the positions are recalculated, and only then is the mesh redrawn.
				m_bezierCurve = value;
				
				// check existing animations that might need ref to this new curve
				m_animation_manager.CheckCurveData();
				
				// important - need to refresh positioning data cahced and ready for immediate rendering
				ForceUpdateCachedVertData();
				
				// update mesh immediately
				UpdateTextFxMesh();
			}
		}
		
		public Object ObjectInstance
		{
			get { return this as TextFxNGUI; }
		}
		
		public System.Action OnMeshUpdateCall{ get; set; }

		#endregion 
		
		#region TextFxNGUI : TextFxAnimationInterface
		
		public class NGUITextDataHandler : TextFxAnimationManager.GuiTextDataHandler
		{
			private BetterList<Vector3> m_posData;
			private BetterList<Color> m_colData;
			private BetterList<Vector2> m_uvData;

			private int m_numBaseLetters;
			private int m_extraVertsPerLetter;
			private int m_totalVertsPerLetter;
			private int m_numExtraQuads;

			public NGUITextDataHandler(BetterList<Vector3> posData, BetterList<Color> colData, BetterList<Vector2> uvData, int numBaseLetterMeshes)
			{
				m_posData = posData;
				m_colData = colData;
				m_uvData = uvData;

				m_numBaseLetters = numBaseLetterMeshes;

				if(m_posData.size > m_numBaseLetters * 4)
				{
					// NGUI places each effect pass (shadow, outline) as a full copy of all letter
					// quads ahead of the main text quads, so extra verts per letter is the effect
					// vertex count spread over the letters. Example: 10 letters with Outline gives
					// 200 verts, so (200 - 40) / 10 = 16 extra verts, which is 4 extra quads.
					m_extraVertsPerLetter = (m_posData.size - (m_numBaseLetters * 4)) / m_numBaseLetters;
					m_numExtraQuads = m_extraVertsPerLetter / 4;
				}
				else
				{
					m_extraVertsPerLetter = 0;
				}

				// Zero letters yields zero here rather than dividing by zero; the division in the
				// branch above is only reached when the letter count is positive.
				m_totalVertsPerLetter = m_numBaseLetters > 0 ? m_posData.size / m_numBaseLetters : 0;
			}

			public int NumVerts 
			{
				get { return m_posData.size; }
			}

			public int ExtraVertsPerLetter 
			{
				get { return m_extraVertsPerLetter; }
			}

			public int NumVertsPerLetter
			{
				get { return m_totalVertsPerLetter; }
			}
			
			public Vector3[] GetLetterBaseVerts(int letterIndex)
			{
				Vector3[] verts = new Vector3[4];
				// The main text quads sit after every effect pass, so the base data for letter n
				// starts at letters * extra verts, plus 4 * n.
				int startIndex = m_numBaseLetters * m_extraVertsPerLetter;
				for(int i = 0; i < 4; i++) verts[i] = m_posData[startIndex + (letterIndex * 4) + i ];
				return verts;
			}
			
			public Color[] GetLetterBaseCols(int letterIndex)
			{
				Color[] cols = new Color[4];
				int startIndex = m_numBaseLetters * m_extraVertsPerLetter;
				for(int i = 0; i < 4; i++) cols[i] = m_colData[startIndex + (letterIndex * 4) + i ];
				return cols;
			}
			
			public Vector2[] GetLetterBaseUVs(int letterIndex)
			{
				Vector2[] uvs = new Vector2[4];
				int startIndex = m_numBaseLetters * m_extraVertsPerLetter;
				for(int i = 0; i < 4; i++) uvs[i] = m_uvData[startIndex + (letterIndex * 4) + i ];
				return uvs;
			}
			
			public Vector3[] GetLetterExtraVerts(int letterIndex)
			{
				Vector3[] verts = null;
				if(m_extraVertsPerLetter > 0)
				{
					verts = new Vector3[m_extraVertsPerLetter];
					for(int i = 0; i < m_numExtraQuads; i++)
					{
						// Effect pass i holds one quad per letter, so quad i of letter n lives at
						// i * (letters * 4) + n * 4.
						for(int k = 0; k < 4; k++ ) verts[(i * 4) + k] = m_posData[(i * (m_numBaseLetters * 4)) + (letterIndex * 4) + k];
					}			
				}				
				return verts;
			}
			
			public Color[] GetLetterExtraCols(int letterIndex)
			{
				Color[] cols = null;
				if(m_extraVertsPerLetter > 0)
				{
					cols = new Color[m_extraVertsPerLetter];
					for(int i = 0; i < m_numExtraQuads; i++)
					{
						for(int k = 0; k < 4; k++ ) cols[(i * 4) + k] = m_colData[(i * (m_numBaseLetters * 4)) + (letterIndex * 4) + k];
					}		
				}
				return cols;
			}
			
			public Vector2[] GetLetterExtraUVs(int letterIndex)
			{
				Vector2[] uvs = null;
				if(m_extraVertsPerLetter > 0)
				{
					uvs = new Vector2[m_extraVertsPerLetter];
					for(int i = 0; i < m_numExtraQuads; i++)
					{
						for(int k = 0; k < 4; k++ ) uvs[(i * 4) + k] = m_uvData[(i * (m_numBaseLetters * 4)) + (letterIndex * 4) + k];
					}		
				}
				return uvs;
			}
		}
				
		#endregion

		#region UIWidget overrides
		
		protected override void OnEnable()
		{
			base.OnEnable();
			
			// Make sure the manager precreates an instance of our implementation
			if(m_animation_manager == null) m_animation_manager = new TextFxAnimationManager();			
			// The references are set again on every enable, because the manager is serialized and
			// can exist before this component is enabled.
			m_animation_manager.SetParentObjectReferences(gameObject, transform, this);
		}

		protected override void OnStart() 
		{
			base.OnStart();
			if(!Application.isPlaying) return;
			m_animation_manager.OnStart();
		}
		
		protected override void OnUpdate() 
		{
			base.OnUpdate();
			if(!Application.isPlaying || !m_animation_manager.Playing) return;
			
			// Update our animation, uses the current editor's Time.deltaTime else a custom delta of -1
			m_animation_manager.UpdateAnimation(-1);

			// Note - while playing we still need to have the mesh recalculated every frame... even though the animation is done with a callback
			TextFxMarkAsChanged();
		}
		
		public void ForceUpdateCachedVertData()
		{
			m_animation_manager.PopulateDefaultMeshData(true);
		}
		
		public void UpdateTextFxMesh()
		{
			TextFxMarkAsChanged();
		}

		public void SetText(string new_text)
		{
			// set basic text
			text = new_text;

			// Setting this flag blocks the MarkAsChanged call that the text setter may have
			// triggered from changing the draw mode. The next fill therefore takes the native path
			// and rebuilds the letter data.
			m_markChangedCallMade = true;
			m_textFxAnimDrawCall = false;
			// An unchanged text marks nothing in the setter, so the fill that clears the flag is
			// asked for here.
			base.MarkAsChanged();

			// rebuild data necessary on next call to OnFill
			m_animation_manager.SetDataRebuildCallFrame();
			
			// restart animaiton - will also cause baseline animation to rebuild
			m_animation_manager.OnStart();
		}

		public void SetColour(Color colour)
		{
			color = colour;
			m_animation_manager.SetDataRebuildCallFrame();
		}

		#endregion
		
		#region Private TextFxNGUI Methods
		
		private void TextFxMarkAsChanged()
		{
	        m_textFxUpdateGeometryCall = true;
	        MarkAsChanged();
		}
		
		public override void MarkAsChanged() 
		{
			// One MarkAsChanged per fill cycle: later calls are dropped until OnFill clears this
			// flag. This stops repeated NGUI rebuilds within the same cycle.
			if(m_markChangedCallMade) return;
			
			// Only a call routed through TextFxMarkAsChanged sets this flag. That makes the next
			// OnFill reuse the animated mesh instead of asking NGUI to lay out the text again.
			if(m_textFxUpdateGeometryCall)
			{
				m_textFxAnimDrawCall = true;
			}
			else
			{
				m_textFxAnimDrawCall = false;
			}
			
			m_textFxUpdateGeometryCall = false;
			m_markChangedCallMade = true;
			base.MarkAsChanged();
		}
		
		public override void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
		{
			// ignore updates where flags indicates it's the call from UpdateTextFxMesh()
			if(!m_textFxAnimDrawCall || forceNativeDrawCall)
			{
				// Make sure we don't make a move call than once in the callstack of UpdateTextFxMesh()
				forceNativeDrawCall = false;
				
				// Let NGUI do it's thing with a raw draw call
				base.OnFill(verts, uvs, cols);

				// Cache all this info
				m_currentVerts = verts;
				m_currentColours = cols;
				_numRenderedLetters = m_currentVerts.size / 4;

				// NGUI repeats each letter once per effect pass: Shadow makes 2 copies, Outline 5
				// and Outline8 9. Dividing by those counts recovers the real letter count used to
				// index the data handler.
				if(effectStyle == Effect.Shadow) _numRenderedLetters = _numRenderedLetters / 2;
				else if(effectStyle == Effect.Outline) _numRenderedLetters = _numRenderedLetters / 5;
				else if(effectStyle == Effect.Outline8) _numRenderedLetters = _numRenderedLetters / 9;

				// Cache a handler for more granular data procesing
				_textDataHandler = new NGUITextDataHandler(verts, cols, uvs, _numRenderedLetters);

				// Make our manager process the text and default meshdata
				m_animation_manager.UpdateText(text, _textDataHandler, false);

				// Cache UV data if necessary
				m_cachedUVs = new Vector2[uvs.size];
				// m_cachedUVs mirrors NGUI's layout: each letter's extra quads are packed first,
				// one block per letter, and the base quads follow from this offset.
				int uvStartOffset = _numRenderedLetters * _textDataHandler.ExtraVertsPerLetter;
				for(int i = 0; i < _numRenderedLetters; i++)
				{
					_uvSection = _textDataHandler.GetLetterExtraUVs(i);
					if(_uvSection != null)
					{
						// Extra UVs are stored per letter here, grouped by letter rather than by
						// effect pass, which differs from NGUI's own ordering.
						for(int k = 0; k < _uvSection.Length; k++) m_cachedUVs[(i * (_textDataHandler.ExtraVertsPerLetter)) + k] = _uvSection[k];
					}
					
					// Base UVs
					_uvSection = _textDataHandler.GetLetterBaseUVs(i);

					// Crash fail safe
					if(uvStartOffset + (i * 4) >= m_cachedUVs.Length) return;

					// Leaving early skips the flag reset below, so m_markChangedCallMade stays set
					// and MarkAsChanged ignores further calls until OnFill runs its full path
					// again.
					for(int k = 0; k < _uvSection.Length; k++) m_cachedUVs[uvStartOffset + (i * 4) + k] = _uvSection[k];
				}
				
				// check curve data for possible auto-assignment to animations
				if(m_animation_manager.CheckCurveData())
				{
					// The curve data changed, so the default positions are recalculated and fed
					// straight back into NGUI's list in place of the flat layout it just produced.
					ForceUpdateCachedVertData();
						
					// need to trigger a full collated mesh caching
					verts.Clear();
					for(int i = 0; i < m_animation_manager.MeshVerts.Length; i++) verts.Add(m_animation_manager.MeshVerts[i]);
				}


			// While playing we ALWAYS need to update again , because most of the extra geometry effects require a redrwaw, but we can populate the data ourselves
				if(Application.isPlaying || m_animation_manager.Playing)
				{
				// Mark animation geometry as needed, null out these lists and redraw
				m_textFxAnimDrawCall = true;
				// The native geometry has been captured already, so the lists are emptied and
				// refilled with animated data. The recursive OnFill takes the else branch because
				// m_textFxAnimDrawCall is now true.
				verts.Clear();
				uvs.Clear();
				cols.Clear();
				m_animation_manager.UpdateMesh(true, true, 0, 0, 0);
				OnFill(verts, uvs, cols);
				return;
			}
			else
			{
				// we're not playing so update the default mesh data
				m_animation_manager.PopulateDefaultMeshData(true);
				}
			}
			else
			{	
				// The buffer is reallocated only when the colour count changes, which avoids a new
				// array on every frame.
				if(_colsToUse == null || _colsToUse.Length != m_animation_manager.MeshColours.Length) _colsToUse = new Color[m_animation_manager.MeshColours.Length];
				for(int i = 0; i < _colsToUse.Length; i++) _colsToUse[i] = m_animation_manager.MeshColours[i];
				
				// copy dat data from TextFx Animation manager
				for(int i = 0; i < m_cachedUVs.Length; i++)
				{
					// m_cachedUVs sets the expected vertex count. If the manager holds fewer
					// verts, the copy stops here and the gap is padded below.
					if(i >= m_animation_manager.MeshVerts.Length) break;
					verts.Add(m_animation_manager.MeshVerts[i]);
					cols.Add(_colsToUse[i]);
					uvs.Add(m_cachedUVs[i]);
				}
				
				if(m_animation_manager.MeshVerts.Length < m_cachedUVs.Length)
				{
					// can have situations where there are less animation verst than cached UVs if text is shorter and a previous animation has run causing 
					// animations to point to bad indicies... this is a fail safe
					for(int i = m_animation_manager.MeshVerts.Length; i < m_cachedUVs.Length; i++)
					{
						// The padding uses clear, zero-size vertices so the counts of verts,
						// colours and UVs stay equal to the cached UV count, as NGUI needs.
						verts.Add(Vector3.zero);
						cols.Add(Color.clear);
						uvs.Add(Vector2.zero);
					}
				}

				m_currentVerts = verts;
				m_currentColours = cols;
			}

			// All three flags are reset so the next MarkAsChanged is accepted and decides afresh
			// between a native fill and an animated fill.
			m_markChangedCallMade = false;
			m_textFxAnimDrawCall = false;
			forceNativeDrawCall = false;


			// Invoke external callback if set
			if(OnMeshUpdateCall != null) OnMeshUpdateCall();
		}
		
		public Vector3 GetMeshVert(int index)
		{
			// This reads whichever list the last OnFill stored, so the index must be less than
			// NumMeshVerts.
			return m_currentVerts[index];
		}
		
		public Color GetMeshColour(int index)
		{
			return m_currentColours[index];
		}
		
		public int NumMeshVerts
		{
			get { return m_currentVerts == null ? 0 : m_currentVerts.size; }
		}
		
		#endregion
	}
}
