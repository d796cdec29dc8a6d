/*
 * Renders the attached camera off-screen into a texture sized by the BoxCollider on the same
 * GameObject. It can return that texture, a sprite made from it, or the sprite after also saving a
 * PNG under persistentDataPath. The sprite methods call takeScreenShotTexture first, because it
 * sets resWidth and resHeight, which the sprite rect then uses.
 */
using UnityEngine;
using System.IO;
using UnityEngine.UI;

public class screenShot : MonoBehaviour
{
    private bool takeHiResShot = false;
    private int resWidth = 2550;
    private int resHeight = 3300;

    public static string ScreenShotName(int width, int height)
    {
        // The timestamp only goes down to seconds, so two same-size shots within one second share
        // a name.
        return string.Format("{0}/screen_{1}x{2}_{3}.png", Application.persistentDataPath, width, height, System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }

    static string fName;

    public Sprite takeScreenShotFile()
    {
        Texture2D rimImage = takeScreenShotTexture();
        byte[] bytes = rimImage.EncodeToPNG();
        string filename = ScreenShotName(resWidth, resHeight);
        File.WriteAllBytes(filename, bytes);

        return Sprite.Create(rimImage, new Rect(0, 0, resWidth, resHeight), new Vector2(0.5f, 0.5f));
    }

    public Sprite takeScreenShotSprite()
    {
        Texture2D rimImage = takeScreenShotTexture();

        return Sprite.Create(rimImage, new Rect(0, 0, resWidth, resHeight), new Vector2(0.5f, 0.5f));
    }

    public Texture2D takeScreenShotTexture()
    {
        Camera camera = GetComponent<Camera>();

        BoxCollider box = GetComponent<BoxCollider>();
        // Collider sizes are truncated, so 720.9 becomes 720.
        resWidth = (int)box.size.x;
        resHeight = (int)box.size.y;
        setCaremaSize(camera, resHeight);

        camera.enabled = true;
        RenderTexture tRenderTexture = new RenderTexture(resWidth, resHeight, 24);
        camera.targetTexture = tRenderTexture;

        Texture2D tTexture2D = new Texture2D(resWidth, resHeight, TextureFormat.RGB24, false);
        camera.Render();
        // ReadPixels reads from the active RenderTexture, so it must be set first.
        RenderTexture.active = tRenderTexture;
        //ppu 단위
        tTexture2D.ReadPixels(new Rect(0, 0, resWidth, resHeight), 0, 0);
        tTexture2D.Apply();

        camera.targetTexture = null;
        // Both are reset so later rendering no longer targets the destroyed texture.
        RenderTexture.active = null;
        Destroy(tRenderTexture);

        camera.enabled = false;
        return tTexture2D;
    }

    private void setCaremaSize(Camera cam, float boxYsize)
    {
        float tCamBoxSize = 1280.0f;

        // A box height of 640 gives orthographicSize 640 / 1280 = 0.5.
        cam.orthographicSize = boxYsize / tCamBoxSize;
    }
}
