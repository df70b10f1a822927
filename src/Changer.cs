/*
 * Drives selection by gaze: each frame a ray from this object finds a Highlightable object within
 * raylength and highlights it, and a Fire1 press passes that object's child Tile to SelectTile.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;


[System.Serializable]
public class Changer : MonoBehaviour {	
    public float raylength = 20;
    public RaycastHit hit  ;
    [System.NonSerialized]
    public static bool selected;
    [System.NonSerialized]
    public static GameObject currentcube;
    /// <summary>
    /// Returns the hit object only when its tag matches, else null; the hit is stored in the field
    /// hit, which Update reads when selecting.
    /// </summary>
    public virtual GameObject LookingAt(string targetTag, float distance)
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, distance) && hit.collider.gameObject.tag.Equals(targetTag))
            return hit.collider.gameObject;
        return null;
    }
    public virtual void Update()
    {
        // Cleared every frame so Menustart.start is true only in frames that have a target.
        Menustart.start = false;
        GameObject targetObject = LookingAt("Highlightable", raylength);

        if (targetObject != null)
        {
            Debug.DrawLine(transform.position, transform.position + transform.forward * raylength);
            var scriptRef = (HighlightScript)targetObject.GetComponent(typeof(HighlightScript));
            scriptRef.Highlighted = true;
            Debug.Log(scriptRef.Highlighted);
            Menustart.start = true;
            // Only the frame Fire1 goes down: a tile gone, the gaze would reach the one behind it.
            if (Input.GetButtonDown("Fire1"))
            {
                scriptRef.Highlighted = false;
                Debug.Log(scriptRef.Highlighted);
                currentcube = hit.collider.gameObject;
                Debug.Log(currentcube);
                var tileRef = (Tile)currentcube.GetComponentInChildren(typeof(Tile));
                // A hit object with no Tile in itself or its children leaves selected unchanged.
                if (tileRef == null)
                    return;
                tileRef.SelectTile();
                selected = true;
                Debug.Log(selected);
            }
        }
    }   
}
