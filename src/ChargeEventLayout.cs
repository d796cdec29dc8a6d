/*
 * Inspector references for one charge event's join button, label and price.
 */
using UnityEngine;

public class ChargeEventLayout : MonoBehaviour
{
	public ChargeEventType chargeEventType;
	public UIButton btJoin;
	public UILabel labelBtJoin;
	public GameObject priceObj;
	public UILabel labelPrice;
}
