using UnityEngine;
[System.Serializable]
public class cubez : MonoBehaviour {
	public GameObject cube;

	// Use this for initialization
	public virtual void Start () {
		// Spawns one copy of cube at this object's position and rotation on start. Nothing happens
		// per frame.
		Instantiate(cube,transform.position,transform.rotation) ;

		
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
