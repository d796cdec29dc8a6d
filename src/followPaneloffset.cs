/*
 * Each frame and on enable, sets the target panel's clip offset to the negated panel position in
 * this object's local space; toggles the panel with this component.
 */
using UnityEngine;

public class followPaneloffset : MonoBehaviour
{
	public UIPanel targetPanel;

	private void Update()
	{
		targetPanel.clipOffset = -base.transform.InverseTransformPoint(targetPanel.transform.position);
	}

	private void OnEnable()
	{
		targetPanel.clipOffset = -base.transform.InverseTransformPoint(targetPanel.transform.position);
		// The panel is shown only after its offset is set, so it does not appear at a stale
		// offset.
		targetPanel.gameObject.SetActive(true);
	}

	private void OnDisable()
	{
		targetPanel.gameObject.SetActive(false);
	}
}
