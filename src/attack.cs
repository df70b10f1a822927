/*
 * Moves this object toward the MainCamera-tagged object at moveSpeed units per second, looked up
 * once in Start; MoveTowards stops at the target without overshooting.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class attack : MonoBehaviour {
   public Transform target;
   public int moveSpeed = 10;

   public virtual void  Start (){
     
      target = GameObject.FindWithTag("MainCamera").transform;
   }
   
   public virtual void  Update (){
   
      transform.position = Vector3.MoveTowards(transform.position,target.position,moveSpeed * Time.deltaTime);
      
   }      
}
