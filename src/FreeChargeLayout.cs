/*
 * Holds the free charge type that identifies this layout.
 */
using UnityEngine;

public class FreeChargeLayout : MonoBehaviour
{
	public FreeChargeType freeChargeType;
}
