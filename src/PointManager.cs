using UnityEngine;

/// <summary>
/// 하트 표시
/// </summary>
public class PointManager : MonoBehaviour {
	/// <summary>
	/// 하트 이미지
	/// </summary>
	public UISprite image;
	/// <summary>
	/// 포인트 값
	/// </summary>
	public UILabel labelValue;

	/// <summary>
	/// 해피하트 이미지 이름
	/// </summary>
	private string happySpriteName = "p10_2_heart";
	/// <summary>
	/// 새드하트 이미지 이름
	/// </summary>
	private string sadSpriteName = "p10_2_heart_sad";

    /// <summary>
    /// 설정 함수
    /// isSadPoint 이 참이면 새드설정, 거짓이면 해피
    /// </summary>
    public void SetValue (int point,bool isSadPoint) {
		// Colours are 0 to 1 floats; the blue heart is fully opaque and the red one is about 80
		// percent.
		Color _color;
		if (isSadPoint) {
			image.spriteName = sadSpriteName;
			_color = new Color (0.498039215686275f, 0.498039215686275f, 0.8f, 1);//파란 하트
		} else {
			image.spriteName = happySpriteName;
			_color = new Color (0.811764705882353f, 0.270588235294118f, 0.345098039215686f, 0.803921568627451f);//빨간 하트
            // Only happy points play the love-up sound.
            Singleton<BaseSingleton>.Instance.SoundPlay("loveup", SettingSoundType.EFFECT);
        }
		// Shows a plus sign even for sad points, so pass the size, not a negative value.
		labelValue.text = string.Format ("+{0}", point);
		labelValue.effectColor = _color;
	}
	/// <summary>
	/// 스스로 없애는 함수
	/// </summary>
	public void Destroy () {
		// Calls Object.Destroy; this method hides it, so it does not recurse.
		Destroy (this.gameObject);
	}
}
