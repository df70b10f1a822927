/*
 * Makes this object a child of the MainCamera-tagged object at Start, so it moves with the camera.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class parent : MonoBehaviour {
    public Transform player;
    public virtual void Start()
    {
        player = GameObject.FindGameObjectWithTag("MainCamera").transform;
        this.transform.parent = player;
    }
}
