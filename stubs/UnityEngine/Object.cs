// Stands in for the Unity engine, which these machines do not have: objects, components and
// scripts, only as far as the game's scripts and the example host use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal virtual bool Gone => destroyed;

        // As in the engine, a destroyed object compares equal to null and tests false.
        static bool Dead(Object o) => ReferenceEquals(o, null) || o.Gone;
        public static implicit operator bool(Object o) => !Dead(o);
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || Dead(a) && Dead(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Copies the object with its own transform and copies of its components and their fields.
        /// </summary>
        public static GameObject Instantiate(GameObject original)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copy.components = original.components.Select(c => c.Clone(copy)).ToList();
            return copy;
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.Live<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Live<T>().ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        internal override bool Gone => destroyed || gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
            {
                // A copy waits for the next Frame to get Awake and Start, unlike Unity, where an
                // active copy gets Awake during Instantiate.
                script.started = false;
            }
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
    }

    /// <summary>
    /// Position through a parent, which only the scene layout sets; of the rotation only z matters.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// Assigning parent keeps the stored offset, so the world position moves, unlike Unity,
        /// where setting parent keeps the world position.
        /// </summary>
        public Transform parent;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        Vector3 local;

        public Vector3 position
        {
            get => parent ? parent.position + local : local;
            set => local = parent ? value - parent.position : value;
        }

        public Vector3 eulerAngles
        {
            // Angles come back as set, so -90 stays -90, unlike Unity, which returns them in 0 to
            // 360.
            get => rotation.eulerAngles;
            set => rotation.eulerAngles = value;
        }

        float Z => rotation.eulerAngles.z * (float)System.Math.PI / 180;
        public Vector3 right => new Vector3((float)System.Math.Cos(Z), (float)System.Math.Sin(Z), 0);
        public Vector3 up => new Vector3(-(float)System.Math.Sin(Z), (float)System.Math.Cos(Z), 0);

        public void Translate(Vector3 translation) => position += translation;
    }
}
