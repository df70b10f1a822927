// The host's side of the Unity stand-in, for the start and the tests: the build's scene list, the
// live objects, the buttons held, prefabs and one frame of Unity's player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // The build's scenes in build order: a name and the code that builds it.
        public static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
        // The live objects in the order they were made.
        public static List<GameObject> objects = new List<GameObject>();
        public static HashSet<string> held = new HashSet<string>();
        // The buttons held in the last frame, for GetButtonDown.
        public static HashSet<string> heldBefore = new HashSet<string>();
        internal static List<(Object obj, float at)> doomed = new List<(Object obj, float at)>();
        internal static int? next;
        static List<(MonoBehaviour owner, IEnumerator routine, float until)> waiting = new List<(MonoBehaviour owner, IEnumerator routine, float until)>();

        // Keeps an object out of the scene, as an asset: it gets no calls, and nothing finds or hits
        // it; Instantiate makes live copies of it.
        public static GameObject Prefab(GameObject asset)
        {
            objects.Remove(asset);
            return asset;
        }

        public static void Load(int index)
        {
            foreach (GameObject o in objects.ToArray())
                Kill(o);
            waiting.Clear();
            doomed.Clear();
            next = null;
            Application.loadedLevelName = scenes[index].name;
            scenes[index].build();
        }

        // Start before a behaviour's first Update, Update, the coroutines whose wait is over,
        // LateUpdate, then the frame's Destroy and LoadLevel.
        public static void Frame()
        {
            List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
            foreach (GameObject o in objects)
                foreach (Component component in o.components)
                    if (component is MonoBehaviour)
                        behaviours.Add((MonoBehaviour) component);
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.enabled && !behaviour.started)
                {
                    behaviour.started = true;
                    IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                        behaviour.StartCoroutine(routine);
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.enabled)
                    Call(behaviour, "Update");
            foreach (var wait in waiting.ToArray())
                if (!wait.owner || Due(wait.until))
                {
                    waiting.Remove(wait);
                    if (wait.owner)
                        Resume(wait.owner, wait.routine);
                }
            foreach (MonoBehaviour behaviour in behaviours)
                if (behaviour.enabled)
                    Call(behaviour, "LateUpdate");
            foreach (var doom in doomed.ToArray())
                if (Due(doom.at))
                {
                    doomed.Remove(doom);
                    Kill(doom.obj);
                }
            heldBefore.Clear();
            heldBefore.UnionWith(held);
            if (next != null)
                Load(next.Value);
            Time.frameCount++;
        }

        // Whether game time has reached a moment, within a float's rounding.
        static bool Due(float at)
        {
            return Time.time >= at - 0.0001f;
        }

        // Runs the routine up to its next yield; a WaitForSeconds holds it that long, anything
        // else until the next frame.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (!routine.MoveNext())
                return;
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            waiting.Add((owner, routine, Time.time + (wait != null ? wait.seconds : 0.001f)));
        }

        // Unity finds its messages by name, whatever their access.
        internal static object Call(MonoBehaviour behaviour, string method)
        {
            MethodInfo found = behaviour.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            return found == null ? null : found.Invoke(behaviour, null);
        }

        static void Kill(Object obj)
        {
            obj.destroyed = true;
            GameObject gone = obj as GameObject;
            if (gone == null)
                return;
            objects.Remove(gone);
            foreach (Component component in gone.components)
                component.destroyed = true;
            foreach (Transform child in gone.transform.children)
                Kill(child.gameObject);
        }
    }
}
