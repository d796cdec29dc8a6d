/*
 * Inspector references that tie an in-app purchase type to its buy button.
 */
using UnityEngine;

public class ChargeInAppLayout : MonoBehaviour
{
	public ChargeInAppType chargeInAppType;
	public UIButton BtBuy;
}
