/*
 * Popup layer type that declares no members beyond those of BCLayer.
 */
using UnityEngine;

public class PopupCuponReward : BCLayer
{
}
