/*
 * Shows a highlight by shader: Update uses shader2 while Highlighted is set and shader1 otherwise,
 * and LateUpdate clears the flag, so a caster must set it every frame.
 */
using UnityEngine;
using UnityScript.Lang;
using Boo.Lang;
[System.Serializable]
public class HighlightScript : MonoBehaviour {
    public bool Highlighted;
    public Shader shader1;
    public Shader shader2;

    public virtual void Awake()
    {
        // Raycasting scripts look for this tag.
        gameObject.tag = "Highlightable";
    }
    public virtual void Start()
    {
     shader1=Shader.Find("Transparent/VertexLit");
     shader2=Shader.Find("Mobile/Unlit (Supports Lightmap)");
    }

    public virtual void Update()
    {
        if (Highlighted)
            renderer.material.shader = shader2;
        else renderer.material.shader = shader1;
    }

    public virtual void LateUpdate()
    {
        Highlighted = false;
    }
}
