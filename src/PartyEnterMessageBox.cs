using UnityEngine;

/// <summary>
/// 파티입장씬 메세지박스 (입장하기)
/// </summary>
public class PartyEnterMessageBox : MonoBehaviour {
	/// <summary>
	/// 트윈
	/// </summary>
	public TweenAlpha alpha;
	/// <summary>
	/// 글자 라벨
	/// </summary>
	public UILabel labelString;
	/// <summary>
	/// 설정해줄 값
	/// </summary>
	public string value;

	public void SetValue (string _value) {
		// A repeated value leaves the label as it is, so text set elsewhere is not overwritten.
		if (_value != value) {
			value = _value;
			labelString.text = value;
		}
	}
}
