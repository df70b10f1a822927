using UnityEngine;
[System.Serializable]
public class Particles : MonoBehaviour {
	// Use this for initialization
	[System.NonSerialized]
    public static bool enableEmission;
	public virtual void Start () {
		gameObject.particleSystem.Stop();
		Debug.Log(enableEmission);
	}
	
	// Update is called once per frame
	public virtual void Update () {
        Debug.Log(enableEmission);
		// enableEmission is static, so one assignment affects every Particles instance. Play is
		// called each frame while it stays true.
		if (enableEmission){
			gameObject.particleSystem.Play();
			Debug.Log("Here we go!");
		}
		
	}
}
