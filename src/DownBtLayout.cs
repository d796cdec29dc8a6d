/*
 * Toggles playback of a character voice clip picked at random from three variants, showing
 * pauseObj while it plays. The clip id is the character name plus a random suffix. Update falls
 * back to NPlay once the clip stops, and disabling the component stops the clip.
 */
using UnityEngine;

public class DownBtLayout : MonoBehaviour {

	public CharacterList who;
	private string audioId_Base;
	private string audioId_Random;

	public GameObject pauseObj;

	private DownButtonState buttonState;

	// Use this for initialization
	void Start () {
		audioId_Base = string.Format ("{0}_RESOURCE_", who);
	}

	void OnDisable () {
		if (AudioController.IsPlaying (GetFullAudioId ())) {
			AudioController.Stop (GetFullAudioId ());
		}
	}

	public void OnClickButton () {
		if (buttonState == DownButtonState.Play) {
			SetState (DownButtonState.NPlay);
		} else {
			// Other voice clips are stopped first so that only this clip sounds.
			if (AudioController.GetCategory (SettingSoundType.VOICE.ToString ()).AudioItems.Length > 0) {
				AudioController.StopCategory (SettingSoundType.VOICE.ToString ());
			}

			SetState (DownButtonState.Play);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!AudioController.IsPlaying (GetFullAudioId ())) {
			SetState (DownButtonState.NPlay);
		}
	}

	void SetState (DownButtonState _changeState) {
		buttonState = _changeState;

		switch (buttonState) {
		case DownButtonState.NPlay:
			if (AudioController.IsPlaying (GetFullAudioId ())) {
				AudioController.Stop (GetFullAudioId ());
			}

			pauseObj.SetActive (false);
			break;
		case DownButtonState.Play:
			SetRandomId ();
			Singleton<BaseSingleton>.Instance.SoundPlay (GetFullAudioId (), SettingSoundType.VOICE);
			pauseObj.SetActive (true);
			break;
		}
	}

	void SetRandomId () {
		int idx = 0;

		// Unity's float Range includes both ends, so truncating a value from 1 to 3.9 gives 1, 2
		// or 3; for example, 2.7 becomes suffix "2".
		idx = (int)System.Math.Truncate (Random.Range (1f, 3.9f));

		audioId_Random = idx.ToString ();
	}

	string GetFullAudioId () {
		// Before the first play the random part is null and formats as empty, which leaves just
		// the base id.
		return string.Format ("{0}{1}", audioId_Base, audioId_Random);
	}
}
