using UnityEngine;

/// <summary>
/// Carries an AudioData and a character; it has no behaviour.
/// </summary>
public class VoiceItem_SendObject : MonoBehaviour {
	//재생될 음성
	public AudioData audioData;
	//캐릭터
	public CharacterList who;
}
