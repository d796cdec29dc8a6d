using UnityEngine;

/**
 * @brief   초대장
 */
public class InvitationManager : MonoBehaviour
{
    /// <summary>
    /// Parent panel that holds every widget of the invitation.
    /// </summary>
    public UIPanel panel;   // 초대장의 모든 위젯을 포함하는 부모 UIPanel

	/// <summary>
	/// 초대장 패널의 Depth를 4로 전환
	/// </summary>
	public void ChangePanelDepth()
	{
		// The depth is a fixed value that sets the invitation's draw order among other panels.
		panel.depth = 4;
	}

}
