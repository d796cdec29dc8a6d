/*
 * Level-up popup for membership grades. On start it finds the character with the highest
 * happy-and-buff points and shows that character, their level-up line and voice. It also fills a
 * progress slider toward the next grade and shows the share button only if this grade has not been
 * shared yet. OnEnable and OnDisable pair the subscription to Base.ChangeMembershipButtonState, so
 * the share button refreshes whenever that event fires while the popup is active.
 */
using UnityEngine;
using System.Collections;

public class PopupLevelUpMembership : BCLayer {

	public CharacterManager characterManager;
	public UILabel labelShareReward;

	private CharacterList who;

	public Animation CharacterDataAni;
	public GameObject AniObj;

	public string audioId = string.Empty;
	public UILabel labelMessage;
	public UILabel labelMembershipGrade;
	public UISlider sliderMembership;
	public UI2DSprite spriteBg;
	public UIPanel panel;
	public GameObject btShareObj;
	public Collider2D collider;

	void Start () {
		Sprite sprite = Singleton<BaseSingleton>.Instance.GetImageFromBundle ("p23_bg");

		if (sprite != null) {
			spriteBg.sprite2D = sprite;
		}
	}

	void OnEnable () {
		Base.ChangeMembershipButtonState += SetShareButton;
		// A shared counter is incremented on each enable, so every newly opened level-up popup
		// draws above earlier ones.
		panel.depth = Singleton<BaseSingleton>.Instance.newDepthOfLevelUpMembership;
		Singleton<BaseSingleton>.Instance.newDepthOfLevelUpMembership++;

		// The animation object stays off until StartLayer turns it on and plays it.
		AniObj.SetActive (false);
		SetShareButton ();
		// Unity stops coroutines when an object is deactivated, so this restores the collider if
		// BlockBtShare was cut off before re-enabling it.
		collider.enabled = true;
	}

	void OnDisable () {
		// Unsubscribing here keeps the event from calling into a disabled popup.
		Base.ChangeMembershipButtonState -= SetShareButton;
	}

	public override void StartLayer() {
		base.StartLayer ();

		AniObj.SetActive (true);
		CharacterDataAni.Play ();

		who = WhoIsBestHappyPoint ();
		characterManager.Who (who);
		labelMessage.text = Singleton<GetXmlData>.Instance.listLevelupDialogue [(int)who].message;
		// The share reward label is fixed at 300.
		labelShareReward.text = 300.ToString ();
		audioId = string.Format ("{0}_LEVELUP", who);

		SetMembershipData ();
	}

	void SetMembershipData () {
		MembershipGrade membershipGrade = Singleton<SaveData>.Instance.membershipGrade;
		labelMembershipGrade.text = string.Format (Localization.Get ("text265"), Singleton<GetXmlData>.Instance.listMembershipGradeLimitData [(int)membershipGrade].gradeName);

		long membershipPoint = Singleton<SaveData>.Instance.membershipPoint;
		long limitPoint = 0;
		long lastGradePoint = 0;
		// At or past the last grade's limit, lastGradePoint stays 0 and the slider is points
		// divided by that limit, for example 1200 / 1000 = 1.2. Otherwise progress is measured
		// from the current grade's limit to the next one.
		if (Singleton<GetXmlData>.Instance.listMembershipGradeLimitData [Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count - 1].limitPoint <= membershipPoint) {
			limitPoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData [Singleton<GetXmlData>.Instance.listMembershipGradeLimitData.Count - 1].limitPoint;
		} else {
			lastGradePoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData [(int)membershipGrade].limitPoint;
			limitPoint = Singleton<GetXmlData>.Instance.listMembershipGradeLimitData [(int)membershipGrade + 1].limitPoint;
		}

		// With a current limit of 100, a next limit of 300 and 200 points, the value is (200 -
		// 100) / (300 - 100) = 0.5.
		float sliderValue = (float)(Singleton<SaveData>.Instance.membershipPoint - lastGradePoint) / (float)(limitPoint - lastGradePoint);
		// Values at or below zero are clamped to 0.
		if (sliderValue <= 0) {
			sliderMembership.value = 0;
		} else {
			sliderMembership.value = sliderValue;
		}
	}

	/// <summary>
	/// Scans characters 1 to 5. Because the comparison is &lt;=, ties go to the later character. If
	/// every point value is negative, BOY1 is returned.
	/// </summary>
	CharacterList WhoIsBestHappyPoint () {
		CharacterList result = CharacterList.BOY1;
		int currentPoint = 0;

		for (int i = 1; i < 6; i++) {
			CharacterList target = (CharacterList)i;
			int tmpPoint = Singleton<SaveData>.Instance.characterdata [target].GetHappyAndBuffPoint ();

			if (currentPoint <= tmpPoint) {
				currentPoint = tmpPoint;
				result = target;
			}
		}

		return result;
	}

	public void OnClickBtVoice () {
		// audioId is empty until StartLayer has set it.
		if (audioId == string.Empty) {
			return;
		}

		// Stopping first restarts the clip instead of layering a second copy.
		if (AudioController.IsPlaying (audioId)) {
			AudioController.Stop (audioId);
		}

		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
		Singleton<BaseSingleton>.Instance.SoundPlay (audioId, SettingSoundType.VOICE);
	}

	public void OnClickBtShare () {
		Singleton<BaseSingleton>.Instance.currentShareType = SnsShareType.MEMBERSHIP;
		string googleMarketText = Localization.Get ("text221");
		string shareText = string.Empty;
		shareText = string.Format (Localization.Get ("text266") + " " + Localization.Get ("googleUrl") + " " + Localization.Get ("text221"), Singleton<SaveData>.Instance.membershipGrade);
		Debug.Log(shareText);

		Singleton<BaseSingleton>.Instance.SoundPlay ("button", SettingSoundType.EFFECT);
		// The collider is turned off for two seconds to ignore repeated share taps.
		StartCoroutine (BlockBtShare ());
	}

	public override void EndLayer (PopupRespond respond = PopupRespond.CANCEL) {
		base.EndLayer (respond);
		// The level-up voice is stopped when the popup closes.
		AudioController.Stop (audioId);
	}

	IEnumerator BlockBtShare () {
		collider.enabled = false;
		yield return new WaitForSeconds (2f);
		collider.enabled = true;
	}

	void SetShareButton () {
		if (Singleton<SaveData>.Instance.IsShareMembership (Singleton<SaveData>.Instance.membershipGrade.ToString ())) {
			btShareObj.SetActive (false);
		} else {
			btShareObj.SetActive (true);
		}
	}
}
