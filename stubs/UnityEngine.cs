// A plain stand-in for the Unity engine: the members of UnityEngine that the scripts in src/, the other
// stand-ins and the start call, written from those callers. Engine.cs holds the host's side.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name { get; set; }

        // A missing or destroyed object tests false.
        public static implicit operator bool(Object exists)
        {
            return exists != null && !exists.destroyed;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            Transform pose = Owner(original).transform;
            return Instantiate(original, pose.position, pose.rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = Owner(original);
            List<MonoBehaviour> woken = new List<MonoBehaviour>();
            GameObject copy = source.Copy(null, woken);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour behaviour in woken)
                Engine.Call(behaviour, "Awake");
            if (original is GameObject)
                return copy;
            return copy.components[source.components.IndexOf((Component) original)];
        }

        static GameObject Owner(Object original)
        {
            return original as GameObject ?? ((Component) original).gameObject;
        }

        // Takes effect at the end of the frame, or of the first frame t seconds on.
        public static void Destroy(Object obj, float t = 0)
        {
            Engine.doomed.Add((obj, Time.time + t));
        }
    }

    public enum PrimitiveType { Cube }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();
        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform) AddComponent(typeof(Transform));
        }

        public Component AddComponent(Type componentType)
        {
            Component component = (Component) Activator.CreateInstance(componentType);
            Attach(component);
            if (component is MonoBehaviour && Engine.objects.Contains(this))
                Engine.Call((MonoBehaviour) component, "Awake");
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        // Each copied component is new: its field initialisers run, then its public serialized
        // fields of value type, string or engine object are copied.
        internal GameObject Copy(Transform parent, List<MonoBehaviour> woken)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                // Only public fields of value type, string or engine object are copied here, so
                // arrays, lists and private fields marked SerializeField keep their initial
                // values, though Unity copies them. A copied reference to an object inside the
                // source still points at the source, where Unity points it at the matching part of
                // the clone.
                Component twin = (Component) Activator.CreateInstance(component.GetType());
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    if (!field.IsDefined(typeof(NonSerializedAttribute), false) && (field.FieldType.IsValueType || field.FieldType == typeof(string) || typeof(Object).IsAssignableFrom(field.FieldType)))
                        field.SetValue(twin, field.GetValue(component));
                copy.Attach(twin);
                if (twin is MonoBehaviour)
                    woken.Add((MonoBehaviour) twin);
            }
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform, woken);
            return copy;
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        public Component GetComponentInChildren(Type type)
        {
            Component found = GetComponent(type);
            foreach (Transform child in transform.children)
                if (found == null)
                    found = child.gameObject.GetComponentInChildren(type);
            return found;
        }

        public ParticleSystem particleSystem
        {
            get { return (ParticleSystem) GetComponent(typeof(ParticleSystem)); }
        }

        /// <summary>
        /// A name that no behaviour defines does nothing here; Unity by default logs an error when
        /// a message finds no receiver.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components.ToArray())
                if (component is MonoBehaviour)
                    Engine.Call((MonoBehaviour) component, methodName);
        }

        public static GameObject Find(string name)
        {
            // This matches the whole name only; Unity's Find also accepts a path separated by
            // slashes.
            return Engine.objects.Find(o => o.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // A tag that is not defined gives null in this stub, unlike Unity, which throws.
            return Engine.objects.Find(o => o.tag == tag);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(o => o.tag == tag).ToArray();
        }

        // Art is a placeholder: a unit box with a 24-UV mesh and a plain material.
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject shape = new GameObject(type.ToString());
            Mesh mesh = new Mesh();
            mesh.uv = new Vector2[24];
            ((MeshFilter) shape.AddComponent(typeof(MeshFilter))).sharedMesh = mesh;
            ((Renderer) shape.AddComponent(typeof(Renderer))).sharedMaterial = new Material(Shader.Find("Diffuse"));
            shape.AddComponent(typeof(Collider));
            return shape;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return (AudioSource) GetComponent(typeof(AudioSource)); } }
        public Renderer renderer { get { return (Renderer) GetComponent(typeof(Renderer)); } }
        public GUITexture guiTexture { get { return (GUITexture) GetComponent(typeof(GUITexture)); } }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        // Runs at once up to the first yield; Engine.Frame resumes it.
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// There is no scale: a parent's scale never stretches a child's offset, as it does in
        /// Unity.
        /// </summary>
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        // A new parent keeps the world pose; from then on the child moves and turns with it.
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 place = position;
                Quaternion turn = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = place;
                rotation = turn;
            }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return rotation * direction;
        }

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }
    }

    // A unit box at its transform, unless size is set.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color = new Color(1, 1, 1, 1);

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            Shader shader = new Shader();
            shader.name = name;
            return shader;
        }
    }

    // material gives its object its own copy on first access.
    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool own;

        public Material material
        {
            get
            {
                if (!own)
                    sharedMaterial = new Material(sharedMaterial);
                own = true;
                return sharedMaterial;
            }
        }
    }

    public class Mesh : Object
    {
        Vector2[] uvs = new Vector2[0];

        // Read and written as copies.
        public Vector2[] uv
        {
            get { return (Vector2[]) uvs.Clone(); }
            set { uvs = (Vector2[]) value.Clone(); }
        }
    }

    // mesh gives its object its own copy on first access.
    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool own;

        public Mesh mesh
        {
            get
            {
                if (!own)
                {
                    Mesh copy = new Mesh();
                    copy.uv = sharedMesh.uv;
                    sharedMesh = copy;
                }
                own = true;
                return sharedMesh;
            }
        }
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
        public Color color;
    }

    public class AudioClip : Object
    {
    }

    // A device: only records whether it plays.
    public class AudioSource : Component
    {
        /// <summary>
        /// Once true, isPlaying stays true here; Unity's turns false when the sound ends.
        /// </summary>
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            isPlaying = true;
        }
    }

    // A device: only records whether it plays. It plays from the start, as on awake in Unity.
    public class ParticleSystem : Component
    {
        bool playing = true;
        public bool isPlaying { get { return playing; } }

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Physics
    {
        // The nearest live box that the ray enters within distance; a box around the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            // Each box is aligned with the world axes whatever its object's rotation, where
            // Unity's box colliders turn with their transform.
            hitInfo = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            foreach (GameObject o in Engine.objects)
            {
                Collider box = (Collider) o.GetComponent(typeof(Collider));
                if (box == null)
                    continue;
                float near = float.NegativeInfinity, far = float.PositiveInfinity;
                for (int i = 0; i < 3; i++)
                {
                    float low = (o.transform.position[i] - box.size[i] / 2 - origin[i]) / direction[i];
                    float high = (o.transform.position[i] + box.size[i] / 2 - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(low, high));
                    far = Math.Min(far, Math.Max(low, high));
                }
                if (near >= 0 && near <= far && near <= distance)
                {
                    distance = near;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        // The renderer is a device: nothing is drawn.
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }
    }

    public static class Input
    {
        public static bool GetButton(string buttonName)
        {
            return Engine.held.Contains(buttonName);
        }

        // True in the first frame that the button is held.
        public static bool GetButtonDown(string buttonName)
        {
            return Engine.held.Contains(buttonName) && !Engine.heldBefore.Contains(buttonName);
        }
    }

    // A frame is a fixed 1/60 s of game time.
    public static class Time
    {
        public static int frameCount { get; internal set; }
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return frameCount / 60f; } }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int seed
        {
            set { generator = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }
    }

    // The headset's screen has a fixed size.
    public static class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    // Loads take effect at the end of the frame.
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.next = index;
        }

        public static void LoadLevel(string name)
        {
            // A name not in the list sets -1, and the load at the frame's end then throws; Unity
            // logs an error and keeps the current scene.
            Engine.next = Engine.scenes.FindIndex(scene => scene.name == name);
        }
    }
}
