/*
 * Casts a ray up to 100 units along this object's forward each frame and lights up a Highlightable
 * object it hits.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class CamCastScript : MonoBehaviour {
    public virtual void Update()
    {
        Vector3 fwd = transform.TransformDirection(Vector3.forward);
        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(transform.position, fwd, out hit, 100))
        {
            if (hit.collider.gameObject.tag == "Highlightable")
            {
                Debug.Log("Object-Detected");
                // The flag lasts only one frame, since HighlightScript clears it in LateUpdate.
                var scriptRef = (HighlightScript) hit.collider.gameObject.GetComponent(typeof(HighlightScript));
                scriptRef.Highlighted = true;
            }
        }
    }
}
