// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with just
// the members that the game's scripts and the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

        public static void Destroy(Object obj, float t = 0) => FrameLoop.Destroy(obj, t);

        public static Object FindObjectOfType(Type type) =>
            FrameLoop.objects.SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            FrameLoop.objects.Add(this);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unlike Unity, which calls Awake and OnEnable on a new component at once, this only adds
        /// the component; its Start runs in the next FrameLoop.Step.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag) => FrameLoop.objects.FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => FrameLoop.Resume(this, routine);
    }

    /// <summary>
    /// Children keep their local position and rotation and follow their parent's.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 localPosition;
        Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            // Keeps localPosition and localRotation when the parent changes, so the world position
            // moves; Unity's parent setter instead keeps the world position.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            get => parent ? parent.position + parent.rotation * localPosition : localPosition;
            set => localPosition = parent ? Quaternion.Inverse(parent.rotation) * (value - parent.position) : value;
        }

        public Quaternion rotation
        {
            get => parent ? parent.rotation * localRotation : localRotation;
            set => localRotation = parent ? Quaternion.Inverse(parent.rotation) * value : value;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public Transform FindChild(string name) => children.FirstOrDefault(c => c.gameObject.name == name);
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;

        public void LookAt(Transform target)
        {
            Vector3 look = (target.position - position).normalized;
            rotation = Quaternion.Euler(-MathF.Asin(look.y) * Mathf.Rad2Deg, MathF.Atan2(look.x, look.z) * Mathf.Rad2Deg, 0);
        }
    }
}
