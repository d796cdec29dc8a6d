/*
 * A BCLayer popup that declares an OK-button click handler and adds nothing else.
 */
using UnityEngine;

public class PopupIsCharge : BCLayer{

	public void OnClickBtOk(){

	}
}
