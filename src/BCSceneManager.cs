using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 씬 스택 관리자: 이름으로 씬을 쌓고(push), 바꾸고(replace), 이름까지 되돌린다(pop).
/// </summary>
public class BCSceneManager : Singleton<BCSceneManager>
{
	public enum ACTION
	{
		ACTION_NONE,
		ACTION_PUSH,
		ACTION_REPLACE,
		ACTION_POPFORNAME,
	}

	public event Action<string> SceneChageStart;
	public event Action<string> SceneChageEnd;
	public event Action Exit;

	public bool resourceAutoUnLoad = false;
	public float sceneChageStartDelay = 0f;

	private List<BCScene> sceneStack = new List<BCScene>();

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && CurrentScene() != null)
		{
			CurrentScene().BackPressed();
		}
	}

	public void Action(ACTION action, string sceneName, Dictionary<string, object> data)
	{
		if (action != ACTION.ACTION_NONE)
		{
			StartCoroutine(ChangeScene(action, sceneName, data));
		}
	}

	IEnumerator ChangeScene(ACTION action, string sceneName, Dictionary<string, object> data)
	{
		if (SceneChageStart != null)
		{
			SceneChageStart(sceneName);
		}

		yield return new WaitForSeconds(sceneChageStartDelay);

		BCScene current = CurrentScene();
		BCScene previous = current;
		if (action == ACTION.ACTION_POPFORNAME)
		{
			// 이름의 씬이 맨 위에 올 때까지 위의 씬들을 내린다.
			while (CurrentScene() != null && CurrentScene().name != sceneName)
			{
				UnloadTop();
			}
			current = CurrentScene();
			if (current != null)
			{
				current.data = data;
				current.gameObject.SetActive(true);
			}
		}
		else
		{
			if (current != null)
			{
				if (action == ACTION.ACTION_PUSH)
				{
					current.gameObject.SetActive(false);
				}
				else
				{
					UnloadTop();
				}
			}

			// 로드된 씬은 Awake 에서 스택에 올라온다 (AddScene).
			Application.LoadLevelAdditive(sceneName);
			if (CurrentScene() != null && CurrentScene().name == sceneName)
			{
				CurrentScene().data = data;
			}
		}

		if (previous != null && CurrentScene() != null && CurrentScene() != previous)
		{
			previous.MoveShownLayers(CurrentScene());
			CurrentScene().StartWaitLayer();
		}

		if (resourceAutoUnLoad)
		{
			Resources.UnloadUnusedAssets();
		}

		if (SceneChageEnd != null)
		{
			SceneChageEnd(sceneName);
		}
	}

	void UnloadTop()
	{
		// 내리는 씬의 OnDisable 에서는 아직 그 씬이 현재 씬이다.
		BCScene top = sceneStack[sceneStack.Count - 1];
		top.gameObject.SetActive(false);
		sceneStack.RemoveAt(sceneStack.Count - 1);
		Destroy(top.gameObject);
	}

	/// <summary>
	/// 로드되는 씬이 자식들보다 먼저 현재 씬이 된다: 자식의 OnEnable 에서 여는 팝업도 이 씬에 쌓인다.
	/// </summary>
	public void AddScene(BCScene scene)
	{
		sceneStack.Add(scene);
	}

	public BCScene CurrentScene()
	{
		return sceneStack.Count > 0 ? sceneStack[sceneStack.Count - 1] : null;
	}

	public bool IsContainsScene(string sceneName)
	{
		return sceneStack.Exists(scene => scene.name == sceneName);
	}

	/// <summary>
	/// 백키로 씬을 나간다. 마지막 씬이면 Exit.
	/// </summary>
	public void PopScene()
	{
		if (sceneStack.Count <= 1)
		{
			if (Exit != null)
			{
				Exit();
			}
			return;
		}

		Action(ACTION.ACTION_POPFORNAME, sceneStack[sceneStack.Count - 2].name, null);
	}

	public void LogStack()
	{
		Debug.Log("SceneStack : " + string.Join(" > ", sceneStack.ConvertAll(scene => scene.name).ToArray()));
	}
}
