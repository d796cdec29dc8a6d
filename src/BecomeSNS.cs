/*
 * A scene singleton MonoBehaviour that prepares images for Twitter-style posting and exposes
 * static post-finished events. Callers reach it through Instance, which looks the component up in
 * the scene on first use. The screenshot coroutine and TwitterImageSend each build a temporary
 * Texture2D, hand it to CheckBlockPost and then destroy it. CheckBlockPost starts a two-second
 * coroutine that holds m_isTwitterBlock true. When IsTwitterAuntifivated is false,
 * TwitterImageSend keeps the message and sprite in fields instead.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

using UnityEngine;

public class BecomeSNS : MonoBehaviour
{
    #region Static Fields
    private static BecomeSNS _instance;
    #endregion

    #region Private Fields
    private bool m_isTwitterBlock;
    #endregion

    #region BecomeSNS Fields
    private string twitter_Message = string.Empty;

    private static bool IsTwitterAuntifivated = false;
    private static bool IsFacebookAuntifivated = false;

    private Sprite twitter_Image;

    private string facebook_Link = string.Empty;
    private string facebook_LinkName = string.Empty;
    private string facebook_LinkCaption = string.Empty;
    private string facebook_LinkDesc = string.Empty;
    private string facebook_Image = string.Empty;
    #endregion

    #region BecomeSNS Events
    private static Action facebookPostFinished;
    private static Action twitterPostFinished;
    #endregion

    #region Events
    public static event System.Action FacebookPostFinished
    {
        // On static accessors, Synchronized locks on the type, so concurrent subscribes and
        // unsubscribes cannot lose a handler while the delegate is recombined.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { facebookPostFinished += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { facebookPostFinished -= value; }
    }

    public static event System.Action TwitterPostFinished
    {
        [MethodImpl(MethodImplOptions.Synchronized)]
        add { twitterPostFinished += value; }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove { twitterPostFinished -= value; }
    }
    #endregion

    #region Properties
    /// <summary>
    /// Access to BecomeSNS singleton.
    /// </summary>  
    public static BecomeSNS Instance {
        get {
            // The result is cached only when a BecomeSNS exists in the scene; otherwise this
            // returns null and the scene is searched again on the next access.
            if (_instance == null) {
                _instance = (BecomeSNS)FindObjectOfType(typeof(BecomeSNS));
            }
            return _instance;
        }
    }
    #endregion

    #region Unity Lifecycle

    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    #endregion

    #region BecomeSNS SNS Send
    public void TwitterTextSend(string message)
    {
        if (IsTwitterAuntifivated)
        {
        }
    }

    IEnumerator TwitterScreenShotSend(string message)
    {
        // Waiting for end of frame lets ReadPixels capture the fully rendered frame.
        if (IsTwitterAuntifivated)
        {
            // wait for graphics to render
            yield return new WaitForEndOfFrame();

            // create a texture the size of the screen, RGB24 format
            int width = Screen.width;
            int height = Screen.height;

            Texture2D tex = new Texture2D(width, height, TextureFormat.RGB24, false);
            // read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            // Apply uploads the pixels just read into the texture.
            tex.Apply();

            CheckBlockPost(message, tex);

            // The texture is destroyed as soon as CheckBlockPost returns, so any use of it must
            // finish synchronously.
            Destroy(tex);
        }
    }

    public void TwitterImageSend(string message, Sprite Image)
    {
        // When the flag is false, the message and sprite are only stored for later.
        if (!IsTwitterAuntifivated)
        {
            twitter_Image = Image;
            twitter_Message = message;
        }
        else
        {
            // Uses an instantiated copy of the sprite's whole texture, so Destroy below removes
            // the copy and not the sprite's asset.
            Texture2D Texture = Instantiate(Image.texture);
            Texture.Apply();
            CheckBlockPost(message, Texture);

            Destroy(Texture);
        }
    }

    IEnumerator TwiiterSendBlock()
    {
        m_isTwitterBlock = true;
        yield return new WaitForSeconds(2.0f);
        m_isTwitterBlock = false;
    }

    void CheckBlockPost(string status, Texture2D texture)
    {
        // Example: calls at 0s and 1s start only one block, which clears near 2s. The coroutine is
        // started by its name string, so renaming TwiiterSendBlock breaks this call without a
        // compile error.
        if (!m_isTwitterBlock)
        {
            StartCoroutine("TwiiterSendBlock");
        }
    }
    #endregion
}
