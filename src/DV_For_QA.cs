/*
 * Button handlers that add or subtract 3000 from the saved money.
 */
using UnityEngine;

public class DV_For_QA : MonoBehaviour {

	public void DonUp_Clicked()
	{
		Singleton<SaveData>.Instance.money += 3000;
	}
	
	public void DonDown_Clicked()
	{
		Singleton<SaveData>.Instance.money -= 3000;
	}
}
