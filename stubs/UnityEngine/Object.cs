// A plain stand-in for the Unity engine: objects, components and the scene they live in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static void Destroy(Object obj, float t = 0) => Engine.Doom(obj, t);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = original.Clone(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live<T>();

        internal Object Copy() => (Object)MemberwiseClone();

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;
        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.p is null || transform.p.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // A RectTransform takes the Transform's place: add it before the object gets a parent or children.
        public T AddComponent<T>() where T : Component, new()
        {
            // Nothing runs when a component is added here, unlike Unity, which calls a new
            // behaviour's Awake at once on an active object.
            var c = new T { gameObject = this };
            if(c is Transform t){
                components[0] = transform = t;
            }
            else{
                components.Add(c);
            }
            return c;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component answers is ignored silently here, whereas Unity's
            // default RequireReceiver option logs an error.
            foreach(var c in components.ToArray()){
                Engine.Call(c, methodName, value);
            }
        }

        // "Parent/Child" paths name an object and the names of its parents above it.
        public static GameObject Find(string name)
        {
            var path = name.Split('/');
            return Engine.Live<Transform>().FirstOrDefault(t => {
                for(int i = path.Length - 1; i >= 0; i--, t = t.p){
                    if(t is null || t.gameObject.name != path[i]) return false;
                }
                return true;
            })?.gameObject;
        }

        /// <summary>
        /// Any tag string is accepted here, giving null if nothing matches; Unity throws for a tag
        /// not defined in its tag list.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.Live<Transform>().FirstOrDefault(t => t.gameObject.tag == tag)?.gameObject;

        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        // A live copy in the scene: its own components with their field values, lists and arrays
        // copied, and copies of the children.
        internal GameObject Clone(Transform parent)
        {
            // Every field, private or not, is copied, and references into the original hierarchy
            // stay on the original, unlike Unity, which copies serialized fields only and remaps
            // such references to the copy.
            var copy = (GameObject)Copy();
            copy.components = new List<Component>();
            foreach(var c in components){
                var k = (Component)c.Copy();
                k.gameObject = copy;
                for(var type = k.GetType(); type != null; type = type.BaseType){
                    foreach(var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
                        if(f.GetValue(k) is IList l){
                            f.SetValue(k, l is Array a ? a.Clone() : Activator.CreateInstance(l.GetType(), l));
                        }
                    }
                }
                copy.components.Add(k);
            }
            copy.transform = (Transform)copy.components[0];
            copy.transform.children = new List<Transform>();
            copy.transform.p = parent;
            parent?.children.Add(copy.transform);
            Engine.scene.Add(copy);
            foreach(var child in transform.children){
                child.gameObject.Clone(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    // The engine calls Start, Update, FixedUpdate and the messages by name, private or not.
    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // A child's position follows its parent's; rotation and scale are each object's own.
    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            get => p is null ? localPosition : p.position + localPosition;
            set => localPosition = p is null ? value : value - p.position;
        }

        public Transform parent
        {
            get => p;
            set {
                var world = position;
                p?.children.Remove(this);
                p = value;
                p?.children.Add(this);
                position = world;
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
