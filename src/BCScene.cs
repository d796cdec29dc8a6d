using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 씬 루트: 씬에 넘겨진 데이터와 팝업 레이어 스택을 가진다.
/// </summary>
public class BCScene : MonoBehaviour
{
	/// <summary>BCSceneManager.Action 으로 넘겨진 데이터</summary>
	public Dictionary<string, object> data;

	private List<BCLayer> listLayer = new List<BCLayer>();
	private List<BCLayer> listWaitLayer = new List<BCLayer>();

	protected virtual void Awake()
	{
		BCSceneManager.Instance.AddScene(this);
	}

	public void AddLayer(BCLayer layer)
	{
		listLayer.Add(layer);
		layer.parentScene = this;
		layer.StartLayer();
	}

	/// <summary>
	/// 위의 팝업이 모두 닫힌 뒤에 시작한다.
	/// </summary>
	public void AddWaitLayer(BCLayer layer)
	{
		if (listLayer.Count == 0)
		{
			AddLayer(layer);
			return;
		}

		layer.gameObject.SetActive(false);
		listWaitLayer.Add(layer);
	}

	public void RemoveLayer(BCLayer layer)
	{
		listLayer.Remove(layer);
		StartWaitLayer();
	}

	/// <summary>
	/// 위에 팝업이 없으면 기다리던 팝업을 시작한다 (씬이 다시 현재 씬이 될 때도).
	/// </summary>
	public void StartWaitLayer()
	{
		if (listLayer.Count == 0 && listWaitLayer.Count > 0)
		{
			BCLayer next = listWaitLayer[0];
			listWaitLayer.RemoveAt(0);
			AddLayer(next);
		}
	}

	public void RemoveWaitLayer(BCLayer layer)
	{
		listWaitLayer.Remove(layer);
	}

	/// <summary>
	/// 꺼진 이 씬 위에 아직 보이는 팝업(Base 의 팝업)을 다음 씬으로 옮긴다: 백키가 거기서 닫는다.
	/// </summary>
	public void MoveShownLayers(BCScene next)
	{
		foreach (BCLayer layer in listLayer.FindAll(shown => shown.gameObject.activeInHierarchy))
		{
			listLayer.Remove(layer);
			next.listLayer.Add(layer);
			layer.parentScene = next;
		}
	}

	/// <summary>
	/// 맨 위 팝업을 닫고, 팝업이 없으면 씬을 나간다.
	/// </summary>
	public virtual void BackPressed()
	{
		if (listLayer.Count > 0)
		{
			BCLayer top = listLayer[listLayer.Count - 1];
			if (top.backKeyEnable)
			{
				top.EndLayer();
			}
			return;
		}

		BCSceneManager.Instance.PopScene();
	}
}
