using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Menustart : MonoBehaviour {
    [System.NonSerialized]
    public static bool start;
	// Update is called once per frame
	public virtual void Update () {
        // Starts a coroutine every frame. Most end at once when Fire1 is not down.
        StartCoroutine(Fire());
	}
    public virtual IEnumerator Fire() {
        bool isSelected = true;

        // start is true only in frames where Changer sees a Highlightable.
        if (Input.GetButton("Fire1") && (start == isSelected))
        {

            audio.Play();
            Debug.Log("FUCK");
            FadeInOut.changeLevelFade = true;
            // While the button stays held, each frame starts another coroutine that also waits and
            // loads level1.
            yield return new WaitForSeconds(2);
            Application.LoadLevel("level1");
            yield break;
        }
		
	}
}
