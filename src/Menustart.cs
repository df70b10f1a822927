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
        // Starts a coroutine every frame. All but the one of the frame Fire1 goes down end at once.
        StartCoroutine(Fire());
	}
    public virtual IEnumerator Fire() {
        // start is true only in frames where Changer sees a Highlightable.
        if (Input.GetButtonDown("Fire1") && start)
        {

            audio.Play();
            Debug.Log("FUCK");
            FadeInOut.changeLevelFade = true;
            yield return new WaitForSeconds(2);
            Application.LoadLevel("level1");
            yield break;
        }
		
	}
}
