/*
 * Reads the first and second name from two inputs and submits them to SaveData, which answers
 * through CallBack_Name. On OK, the owning phone screen switches to the select view; otherwise a
 * toast shows a message for the rejection reason.
 */
using UnityEngine;

public class Select_Phone_Name : MonoBehaviour
{
    public Select_Phone select_Phone;

    public UIInput Input_FirstName;
    public UIInput Input_SecondName;
    
    public UILabel m_FirstNameLabel;

    void OnEnable()
    {
        if (Singleton<BaseSingleton>.Instance.mLang == SystemLanguage.English)
        {
            m_FirstNameLabel.fontSize = 16;
        }
        else
        {
            m_FirstNameLabel.fontSize = 20;
        }
    }

    public void OnClickBtJoin()
    {
        NameType nameType = new NameType();
        nameType.firstName = Input_FirstName.value;
        nameType.secondName = Input_SecondName.value;

        // The result arrives in CallBack_Name rather than as a return value.
        Singleton<SaveData>.Instance.SetUserName(nameType, CallBack_Name);

    }

    void CallBack_Name(SaveData.NameRespond respond)
    {
        if (respond != SaveData.NameRespond.OK)
        {
            string alert = string.Empty;
            // Responses other than NULL and NUMBER leave alert empty, so the toast shows an empty
            // message.
            switch (respond)
            {
                case SaveData.NameRespond.NULL:
                    alert = Localization.Get("text99");
                    break;
                case SaveData.NameRespond.NUMBER:
                    alert = Localization.Get("text100");
                    break;
            }

            Singleton<BaseSingleton>.Instance.popupManager.CreateToastMessage(alert, 3.0f);
        }
        else
        {
            select_Phone.ChangeView(SelectType.SELECT);
        }
    }
}
