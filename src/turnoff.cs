/*
 * Switches off Particles.enableEmission once, when this component starts.
 */
using UnityEngine;
[System.Serializable]
public class turnoff : MonoBehaviour
{
    
    void Start()
    {
        Particles.enableEmission=false;
    }
    
    void Update ()
    {
    
    }
}
