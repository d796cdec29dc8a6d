/*
 * Adds number label, join button and price references to the free charge layout.
 */
using UnityEngine;

public class FreeChargeLayout_Video : FreeChargeLayout
{
	public UILabel labelNumber;
	
	public UIButton btJoin;
	public UILabel labelBtJoin;
	public GameObject priceObj;
	public UILabel labelPrice;
}
