/*
 * Shows the intro background, plays the intro animation after 2 seconds, and 0.8 seconds later
 * shows Base's illustration and destroys itself. A click plays the animation early if it is not
 * already playing.
 */
using UnityEngine;
using System.Collections;

public class IntroManager : MonoBehaviour
{
    public Base baseScene;
    public Animation ani;
    public UIButton button;
    public UI2DSprite image;
    string imageName = "p00_bg2_edit";

	// Use this for initialization
	void Start ()
    {
        image.sprite2D = Resources.Load<Sprite>(string.Format("Image/Main/{0}", imageName));
        StartCoroutine(DelayDestory());
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    void OnDisable()
    {
        // Destroying the object disables it first, so this call shows the illustration on every
        // removal path.
        baseScene.ActiveIllust();
    }

    IEnumerator DelayDestory()
    {
        yield return new WaitForSeconds(2.0f);
        ani.Play();
        yield return new WaitForSeconds(0.8f);
        baseScene.ActiveIllust();
        Destroy(this.gameObject);
    }

    public void OnClickIntro()
    {
        if(!ani.isPlaying)
        {
            ani.Play();
        }
    }

    public void DestroyObj()
    {
        Destroy(this.gameObject);
    }
}
