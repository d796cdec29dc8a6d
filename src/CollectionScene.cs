/*
 * Drives the collection screen: it shows BOY1's profile on start, unlocks the fifth character's
 * tab only at membership grade 4 or above, and switches the profile view when a tab is chosen. The
 * grade check runs once, in Start.
 */
using UnityEngine;

public class CollectionScene : BCScene {

	public collectionViewLayout viewLayout;
	public collectionTabLayout_Boy5 tabLayout_Boy5;

	private CharacterList who;

	public GameObject talkbox_boy5Obj;

	// Use this for initialization
	void Start () {
		who = CharacterList.BOY1;
		viewLayout.SetProfile (who);

		SetBoy5Layout ();

		Singleton<BaseSingleton>.Instance.SoundPlay ("bgm_note", SettingSoundType.BGM);
	}

	void SetBoy5Layout () {
		bool isActive = false;
		if ((int)Singleton<SaveData>.Instance.membershipGrade >= 4) {
			isActive = true;
		}

		tabLayout_Boy5.SetActive (isActive);

		// The talk box is shown exactly when the tab is locked.
		talkbox_boy5Obj.SetActive (!isActive);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ChangeTab (collectionTabLayout _tabLayout) {
		Debug.Log ("레이아웃 누구? " + _tabLayout.who);
		// The profile reloads only when the character changes, but the tab sound plays on every
		// click.
		if (who != _tabLayout.who) {
			who = _tabLayout.who;

			viewLayout.SetProfile (who);
		}

		Singleton<BaseSingleton>.Instance.SoundPlay ("se_12", SettingSoundType.EFFECT);
	}
}
