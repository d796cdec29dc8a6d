using UnityEngine;

/// <summary>
/// Keeps the target panel clipped as if fixed to this transform, and ties its active state to this
/// component.
/// </summary>
public class followPaneloffset : MonoBehaviour
{
	public UIPanel targetPanel;

	private void Update()
	{
		Vector3 position = targetPanel.transform.position;
		targetPanel.clipOffset = -base.transform.InverseTransformPoint(position);
	}

	private void OnEnable()
	{
		Vector3 position = targetPanel.transform.position;
		targetPanel.clipOffset = -base.transform.InverseTransformPoint(position);
		targetPanel.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		targetPanel.gameObject.SetActive(false);
	}
}
