/*
 * Turns this object every frame to face the object tagged "egg", looked up once at start.
 */
using UnityEngine;

[System.Serializable]
public class lookat : MonoBehaviour
{

	public Transform egg;
	void Start ()
	{
		egg = GameObject.FindGameObjectWithTag("egg").transform;
	}

	void Update ()
	{
		transform.LookAt(egg);
	}
}
