using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class loadmenu : MonoBehaviour {
	// Use this for initialization
	public virtual void Start () {
      StartCoroutine(LoadMenu());
	}
	
	// Update is called once per frame
	public virtual void Update () {
	}

   public virtual IEnumerator LoadMenu()
   {
      // Holds this scene for two seconds. "newmenu" must be in the build's scene list.
      yield return new WaitForSeconds(2);
      Application.LoadLevel("newmenu");
   }
}
