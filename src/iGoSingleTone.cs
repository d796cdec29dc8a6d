/*
 * Per-scene singleton base. The first Awake keeps the instance and later duplicates destroy their
 * GameObject. Disabling or destroying the holder clears the slot, so Instance then returns null.
 */
using UnityEngine;

public class iGoSingleTone<T> : MonoBehaviour where T : MonoBehaviour
{
	protected static T s_instance;
	public static T Instance
	{
		get{ return s_instance;}
	}

	protected virtual void Awake(){
		if(s_instance != null && Instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		
		s_instance = (T)FindObjectOfType(typeof(T));
		if(s_instance == null){
			Debug.LogError("an instance of "+typeof(T) +"is need in the scene, but ther is none.");
		}
	}
	
	protected virtual void OnDisable(){
		if(s_instance == this)
			s_instance = null;
	}
	
	protected virtual void OnDestroy(){
		if(s_instance == this)
			s_instance = null;
	}
}  
