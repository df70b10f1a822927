using UnityEngine;
[System.Serializable]
public class FadeInOut : MonoBehaviour {
    [System.NonSerialized]
    public static bool changeLevelFade;
    public virtual void Awake()
    {
        // The texture covers the whole screen so the fade hides everything.
        guiTexture.pixelInset = new Rect(0, 0, Screen.width, Screen.height);
        // The flag outlives the load it was raised for, so the new scene lowers it.
        changeLevelFade = false;
    }
    public float fadeSpeed = 1.5f;

    private bool sceneStarting = true;

	public virtual void Update () {
        if (sceneStarting)
            StartScene();
        // Raised just before a level change: the texture comes back and darkens until the load.
        else if (changeLevelFade)
        {
            guiTexture.enabled = true;
            FadeToBlack();
        }
	}

    public virtual void FadeToClear()
    {
        // Lerp closes a fraction of the remaining gap each frame, so alpha only approaches the
        // target. At 60 fps and speed 1.5 that is about 2.5% per frame.
        guiTexture.color = Color.Lerp(guiTexture.color, Color.clear, fadeSpeed * Time.deltaTime);
    }


    public virtual void FadeToBlack()
    {
        guiTexture.color = Color.Lerp(guiTexture.color, Color.black, fadeSpeed * Time.deltaTime);
    }

    public virtual void StartScene()
    {
        FadeToClear();

        // Snap to clear and disable here, since the lerp alone never reaches zero.
        if (guiTexture.color.a <= 0.05f)
        {
            guiTexture.color = Color.clear;

            guiTexture.enabled = false;

            sceneStarting = false;

        }

    }

    public virtual void EndScene()
    {
        guiTexture.enabled = true;

        FadeToBlack();

        // EndScene must be called every frame until alpha passes 0.95. Then scene index 0 loads.
        if (guiTexture.color.a >= 0.95f)

            Application.LoadLevel(0);
            

    }
}
