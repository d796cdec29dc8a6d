/*
 * On Start, loads a title sprite with a language suffix, such as p00_title_2_ch, into titleImage.
 */
using UnityEngine;

public class BaseIllustManager : MonoBehaviour
{
    public UI2DSprite titleImage;
    string imageName = "p00_title_2";
    
    void Start()
    {
        titleImage.sprite2D = Resources.Load<Sprite>(string.Format("Image/Common/{0}", Singleton<BaseSingleton>.Instance.GetImageNameForLanguage(imageName)));
    }
}
