// A small working stand-in for the iTween plugin: Hash and FadeTo, the members the scripts call,
// written from their callers. A fade runs as a component on its target, driven by the frames.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    Hashtable args;
    float from, elapsed;

    // Names are matched without regard to case.
    public static Hashtable Hash(params object[] pairs)
    {
        Hashtable args = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < pairs.Length; i += 2)
            args[pairs[i]] = pairs[i + 1];
        return args;
    }

    // Takes the alpha of the target's material to "alpha" over "time" seconds (1 by default), then
    // sends "oncomplete" to the target.
    public static void FadeTo(GameObject target, Hashtable args)
    {
        iTween tween = (iTween) target.AddComponent(typeof(iTween));
        tween.args = args;
        tween.from = tween.renderer.material.color.a;
    }

    public virtual void Update()
    {
        float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1;
        elapsed += Time.deltaTime;
        Color color = renderer.material.color;
        color.a = from + (Convert.ToSingle(args["alpha"]) - from) * Math.Min(elapsed / time, 1);
        renderer.material.color = color;
        if (elapsed < time - 0.0001f)
            return;
        enabled = false;
        if (args.ContainsKey("oncomplete"))
            gameObject.SendMessage((string) args["oncomplete"]);
    }
}
