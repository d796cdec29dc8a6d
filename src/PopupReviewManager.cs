/*
 * Popup layer whose OK handler closes it with a YES response.
 */
using UnityEngine;

public class PopupReviewManager : BCLayer {

	public void OnClickOk () {
		EndLayer (PopupRespond.YES);
	}
}
