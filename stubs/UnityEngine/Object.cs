// Stands in for Unity: Object, GameObject, Component, MonoBehaviour and Transform,
// with only the members that the scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

#pragma warning disable CS0660, CS0661
namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) ? (object)a == b : !Alive(b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        static bool Alive(Object target)
        {
            return (object)target != null && !target.destroyed;
        }

        /// <summary>
        /// The object is marked destroyed and leaves Engine.objects at once, whereas Unity destroys
        /// it only after the current Update loop.
        /// </summary>
        public static void Destroy(Object target)
        {
            target.destroyed = true;
            if (target is GameObject body)
            {
                body.components.ForEach(part => part.destroyed = true);
                Engine.objects.Remove(body);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Copy(original, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Copy(original, position);
        }

        // Copies the original's whole object, with its components' public fields, into the scene.
        static Object Copy(Object original, Vector3? position)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.transform.position = position ?? source.transform.position;
            foreach (Component part in source.components)
            {
                Component made = copy.AddComponent(part.GetType());
                // Only public fields are copied, each as the same reference. Unity also copies
                // serialized private fields and points references to the original's own objects at
                // the clone's.
                foreach (FieldInfo field in part.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                    field.SetValue(made, field.GetValue(part));
            }
            Engine.Awake(copy);
            return original is GameObject ? copy : copy.components[source.components.IndexOf((Component)original)];
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;

        // A prefab is made with inScene false: it sits outside the scene until copied.
        public GameObject(string name, bool inScene = true)
        {
            this.name = name;
            if (inScene)
                Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;

        public Transform transform { get; } = new Transform();

        public GameObject gameObject
        {
            get { return this; }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public static GameObject Find(string name)
        {
            return Engine.objects.Find(body => body.name == name && body.activeSelf);
        }

        public T GetComponent<T>()
        {
            foreach (Component part in components)
                if (part is T found)
                    return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component part = (Component)Activator.CreateInstance(type);
            part.gameObject = this;
            components.Add(part);
            return part;
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class Transform
    {
        public Vector3 position;

        public Matrix4x4 localToWorldMatrix
        {
            get { return new Matrix4x4(); }
        }
    }
}
