using UnityEngine;

/**
 * @brief	체크카드 혜택 팝업.
 */
public class PopupCardGuide : BCLayer {

}
