/*
 * Each time the object is enabled, shows the English label if the stored language is English and
 * the shared label otherwise.
 */
using UnityEngine;

public class DV_LocalizeCardGuide : MonoBehaviour {

    public GameObject m_PublicLabel;
    public GameObject m_EnglishLabel;

	// Use this for initialization
	private void OnEnable() {
	    SystemLanguage lang = Singleton<BaseSingleton>.Instance.mLang;

        // Both labels are hidden first, so exactly one ends up active.
        m_PublicLabel.SetActive(false);
        m_EnglishLabel.SetActive(false);

        if (lang == SystemLanguage.English)
        {
            m_EnglishLabel.SetActive(true);
        }
        else
        {
            m_PublicLabel.SetActive(true);
        }
	}
}
