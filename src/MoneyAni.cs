/*
 * Shows a signed money change with a sound, and can destroy itself.
 */
using UnityEngine;

public class MoneyAni : MonoBehaviour
{
	public UILabel labelMoney;
	
	public void SetValue(long _gap)
	{
		// Zero shows as "+0", and negatives keep their own minus sign.
		string sign = (_gap >= 0) ? "+" : string.Empty;
		
		this.labelMoney.text = sign + _gap; 
		Singleton<BaseSingleton>.Instance.SoundPlay(Strings.Sound_sliver, SettingSoundType.EFFECT);
	}
	
	public void DestroyMoneyAni()
	{
		Destroy(this.gameObject);
	}
}
