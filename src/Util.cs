/*
 * A scene-wide helper component plus static utilities. It keeps one instance, maps screen and
 * mouse coordinates onto an 800 by 480 reference space, and slows time for a fixed span of real
 * time. It also offers small GameObject and Transform helpers. ExecuteInEditMode makes Awake run
 * in the editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Util : MonoBehaviour
{
	/// <summary>
	/// Poll interval in seconds, used by coroutines such as ClickEventReceiver.Start while waiting
	/// for a receiver.
	/// </summary>
	public static float yieldTime = 0.03f;
	
	private static Util s_instance;

	public static Util Instance
	{
		get{ return s_instance;}
	}
	
	public bool RunInBackGround;
	
	public Vector2 MAX_SCREENSIZE = new Vector2(800, 480);
	public int CurScreen_width;
	public int CurScreen_height;
	public Vector2 SCREENRATE = Vector2.zero;
	public Vector2 m_vMousePos = Vector2.zero;
	
	void Awake()
	{
		// A later Util destroys its whole GameObject, so the earlier one keeps the static slot.
		if(s_instance != null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		s_instance = (Util)FindObjectOfType(typeof(Util));
		if(s_instance == null){
			Debug.LogError("an instance of is need in the scene, but ther is none.");
		}
		
		if(RunInBackGround == true)
		{
			Application.runInBackground = true;
		}
	}
	
	void OnApplicationQuit()
	{
		s_instance = null;
	}
	
	public Vector2 GetMousePosition()
	{
		return m_vMousePos;
	}
	
	public void UpdateMousePosition()
	{
		// Maps pixels to reference units and flips y to top-down. On a 1600 by 960 screen, mouse
		// (400, 100) becomes (200, 430).
		Vector2 RatePos = new Vector2(MAX_SCREENSIZE.x/Screen.width, MAX_SCREENSIZE.y/Screen.height);
		m_vMousePos = new Vector2(Input.mousePosition.x * RatePos.x, (Screen.height-Input.mousePosition.y) * RatePos.y);
	}
	
	public Rect GetCenterScreen(float w, float h)
	{
		// Centers a w by h rect in the reference space. For example, w 200 and h 100 give x 300
		// and y 190.
		return new Rect(MAX_SCREENSIZE.x * 0.5f - w * 0.5f, MAX_SCREENSIZE.y * 0.5f - h * 0.5f, w, h);
	}
	
	public void SetChangeScreen()
	{
		int cur_w = Screen.width;
		int cur_h = Screen.height;
		
		// The rate is recomputed only when the resolution changes.
		if(cur_w != CurScreen_width || cur_h != CurScreen_height)
		{
			CurScreen_width = cur_w;
			CurScreen_height = cur_h;
			SCREENRATE = new Vector2(cur_w/MAX_SCREENSIZE.x, cur_h/MAX_SCREENSIZE.y);
		}
			
		if(SCREENRATE.x != 1.0f || SCREENRATE.y != 1.0f)
		{
			// ScaleAroundPivot changes GUI.matrix, so it affects only immediate-mode GUI drawing
			// that follows.
			GUIUtility.ScaleAroundPivot(SCREENRATE, Vector2.zero);
		}
	}
	
	/// <summary>
	/// 시간 이벤트 일시 정지
	/// </summary>
	/// <param name="ScaleFactor">Scale factor.</param>
	/// <param name="ResumeTime">Resume time.</param>
	public System.Collections.IEnumerator TimeEventPause(float ScaleFactor, float ResumeTime)
	{
		Time.timeScale = 1;
		Time.timeScale = ScaleFactor;
		
		// Uses realtimeSinceStartup because it ignores timeScale. Scaled time would stall at a
		// scale of 0, and the wait would never end.
		float StartTime = Time.realtimeSinceStartup;
		while(true)
		{
			if(Time.realtimeSinceStartup >= StartTime + ResumeTime)
			{
				Time.timeScale = 1;
				yield break;
			}
			yield return null;
		}
	}

	public static Color Convert_Color(int r, int g, int b)
	{
		return new Color(r/255.0f, g/255.0f, b/255.0f, 1.0f);
	}

	public static long GetClientTime()
	{
		// Counts local-clock seconds from DateTime's tick origin, not from the Unix epoch.
		return System.Convert.ToInt64(new System.TimeSpan(System.DateTime.Now.Ticks).TotalSeconds);
	}

	public static void SetX(ref Transform transform, float x)
	{
		transform.position = new Vector3(x, transform.position.y, transform.position.z);
	}

	public static void SetY(ref Transform transform, float y)
	{
		transform.position = new Vector3(transform.position.x, y, transform.position.z);
	}

	public static void SetZ(ref Transform transform, float z)
	{
		transform.position = new Vector3(transform.position.x, transform.position.y, z);
	}

	public static T GetSafeComponent<T>(GameObject obj) where T : MonoBehaviour
	{
		T component = obj.GetComponent<T>();
		
		if (component == null)
		{
			Debug.LogError("Expected to find component of type "
			               + typeof(T) + " but found none", obj);
		}
		
		return component;
	}

	public static GameObject FindInChildren(GameObject go, string name)
	{
		// Searches inactive objects too and includes go itself. Returns the first name match in
		// hierarchy order, or null.
		foreach(Transform t in go.GetComponentsInChildren<Transform>(true))
		{
			if(t.gameObject.name == name) {
				return t.gameObject;
			}
		}
		return null;
	}

	internal static void SetActive(GameObject obj, bool state)
	{
		obj.SetActive(state);
	}

	internal static bool GetActive(GameObject obj)
	{
		return obj.activeInHierarchy;
	}

	internal static void SetActiveRecursively(GameObject rootObject, bool active)
	{
		rootObject.SetActive(active);
		// GetComponentsInChildren includes the root, so the root is set a second time here.
		// Passing true also reaches inactive children.
		foreach (Transform childTransform in rootObject.GetComponentsInChildren<Transform>(true))
		{
			childTransform.gameObject.SetActive(active);
		}
	}
}
