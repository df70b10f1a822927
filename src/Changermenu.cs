using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;

[System.Serializable]
public class Changermenu : MonoBehaviour {   

    public float raylength = 10;
    public RaycastHit hit ;
    [System.NonSerialized]
    public static bool selected;

    public virtual GameObject LookingAt(string targetTag, float distance)
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, distance) && hit.collider.gameObject.tag.Equals(targetTag))
            return hit.collider.gameObject;
        return null;
    }

    public virtual void Update()
    {

        GameObject targetObject = LookingAt("Highlightable", raylength);

        if (targetObject != null)
        {
            Debug.DrawLine(transform.position, transform.position + transform.forward * raylength);
            var scriptRef = (HighlightScript)targetObject.GetComponent(typeof(HighlightScript));
            Debug.Log((scriptRef != null));

            scriptRef.Highlighted = true;
            // One coroutine when the gaze begins, and again after each test that finds Fire1 up.
            if (!selected)
                StartCoroutine(shoot());
            selected = true;
            Debug.Log(selected);
        }
        // Looking away deselects, so a waiting test clicks nothing.
        else
            selected = false;

    }

    public virtual IEnumerator shoot()
    {
        // The button is tested one second after the gaze began, or after the last test. Fire1
        // must still be held then.
        yield return new WaitForSeconds(1);

        if (Input.GetButton("Fire1") && selected)
        {
            Debug.Log("CLICK");
            audio.Play();
            // The second wait lets the click sound play before the scene changes.
            yield return new WaitForSeconds(1);
            // Raised for FadeInOut just before level1 loads.
            FadeInOut.changeLevelFade = true;
            Debug.Log(FadeInOut.changeLevelFade);
            selected = false;
            Application.LoadLevel("level1");
        }
        else
            selected = false;
    }
}
