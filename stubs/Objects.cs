// Stand-in for the Unity engine (not Unity itself): game objects, their components and the
// scripts' base class, with only the members that the game's scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones the object with its children and components into the level.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (original as Component)?.gameObject.Clone(null) ?? ((GameObject)original).Clone(null);
            copy.transform.position = position;
            Host.Wake(copy);
            // The rotation argument is never applied, and any component other than a Transform
            // gives back the new GameObject; Unity applies the rotation and returns the clone's
            // component of the original's type.
            return original is Transform ? copy.transform : copy;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value) Host.Wake(this);
        }

        /// <summary>Public GUIStyle fields are filled as Unity's serializer fills them.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            foreach (FieldInfo field in typeof(T).GetFields())
                if (field.FieldType == typeof(GUIStyle) && field.GetValue(component) == null)
                    field.SetValue(component, new GUIStyle { name = field.Name });
            components.Add(component);
            if (!Host.loading && component is MonoBehaviour script && activeInHierarchy) Host.Wake(script);
            return component;
        }

        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T GetComponent<T>() where T : Component => (T)components.Find(c => c is T);
        public Renderer renderer => GetComponent<Renderer>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();
        public AudioSource audio => GetComponent<AudioSource>();

        /// <summary>
        /// Only an exact name matches in this stub, while Unity also reads a name containing '/' as
        /// a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.objects.Find(o => o.name == name && o.activeInHierarchy);

        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Tree()));

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.components.AddRange(components.Select(c => c.Copy(copy)));
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public Transform transform => gameObject.transform;
        public bool active { get => gameObject.active; set => gameObject.active = value; }
        public Renderer renderer => gameObject.renderer;
        public Rigidbody rigidbody => gameObject.rigidbody;
        public AudioSource audio => gameObject.audio;
        public Component GetComponent(string type) => gameObject.GetComponent(type);

        internal virtual Component Copy(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>A position that follows the parent's; rotation is only counted, in eulerAngles.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 eulerAngles;

        public Transform parent
        {
            get => parentTransform;
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        /// <summary>Finds a child, active or not, by a path such as "Colliders/RoadCollider".</summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
                if ((found = found?.children.Find(c => c.name == part)) == null) return null;
            return found;
        }

        public Transform FindChild(string path) => Find(path);
        /// <summary>
        /// relativeTo is ignored and the angles are simply summed, whereas Unity composes the
        /// rotation in world or self space.
        /// </summary>
        public void Rotate(Vector3 eulers, Space relativeTo) => eulerAngles += eulers;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        internal override Component Copy(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy(owner);
            copy.awoken = copy.started = false;
            return copy;
        }

        public void StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        /// <summary>A named method that returns no IEnumerator is simply called.</summary>
        public void StartCoroutine(string methodName, object value)
        {
            if (Host.Call(this, methodName, value) is IEnumerator routine) StartCoroutine(routine);
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public class Material
    {
        public Color color = Color.white;
        private Dictionary<string, float> floats = new Dictionary<string, float>();
        private Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        public void SetFloat(string propertyName, float value) => floats[propertyName] = value;
        public float GetFloat(string propertyName) => floats.GetValueOrDefault(propertyName);
        public void SetTextureOffset(string propertyName, Vector2 offset) => offsets[propertyName] = offset;
        public Vector2 GetTextureOffset(string propertyName) => offsets.GetValueOrDefault(propertyName);

        internal Material Copy()
        {
            Material copy = (Material)MemberwiseClone();
            copy.floats = new Dictionary<string, float>(floats);
            copy.offsets = new Dictionary<string, Vector2>(offsets);
            return copy;
        }
    }

    /// <summary>Draws nothing; it holds the object's one material.</summary>
    public class Renderer : Component
    {
        public Material material = new Material();
        public Material[] materials => new[] { material };

        internal override Component Copy(GameObject owner)
        {
            Renderer copy = (Renderer)base.Copy(owner);
            copy.material = material.Copy();
            return copy;
        }
    }

    /// <summary>Drawn by the host over the whole of pixelInset before the scripts' GUI.</summary>
    public class GUITexture : Component
    {
        public Rect pixelInset;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Plays nothing: PlayOneShot prints the clip's name while the listener is not paused.</summary>
    public class AudioSource : Component
    {
        public float pitch = 1;
        public AudioClip clip;

        public void PlayOneShot(AudioClip clip)
        {
            if (!AudioListener.pause) Host.Print("sound " + clip.name);
        }
    }
}
