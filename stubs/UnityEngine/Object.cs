// A stand-in for Unity's UnityEngine: objects, components and the scene they live in.
// It is not the engine: no renderer, no physics solver, no navmesh.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name;

        // Copies a prefab into the scene as "NAME(Clone)", with copies of its components.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var clone = new GameObject(original.name + "(Clone)") { tag = original.tag };
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            clone.transform.localScale = original.transform.localScale;
            foreach (var component in original.components)
            {
                var copy = (Component)component.MemberwiseClone();
                copy.gameObject = clone;
                clone.components.Add(copy);
            }
            Engine.Wake(clone);
            return clone;
        }

        // Takes the object out of the scene at once; src/ destroys only game objects.
        public static void Destroy(Object obj) => (obj as GameObject)?.LeaveScene();

        /// <summary>
        /// Only a GameObject is kept; a component passed here is ignored, while Unity keeps that
        /// component's game object.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject gameObject)
                gameObject.kept = true;
        }
    }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // The engine's per-frame work for built-in components, while time runs.
        internal virtual void Tick(float deltaTime) { }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// The value is only stored: the engine here never reads it, so a disabled behaviour still
        /// gets Update and messages, unlike in Unity.
        /// </summary>
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        public void Invoke(string methodName, float time) =>
            Engine.After(this, time, () => Engine.Call(this, methodName));
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, inScene = true, kept;
        public string tag = "Untagged";

        // A new object joins the current scene.
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.scene.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The transform is not in the component list, so GetComponent&lt;Transform&gt;() gives
        /// null here, whereas Unity returns the transform.
        /// </summary>
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            // Activating wakes behaviours that were never awoken but sends no OnEnable, and
            // deactivating sends no OnDisable; Unity sends both.
            active = value;
            Engine.Wake(this);
        }

        public static GameObject Find(string name) =>
            Engine.scene.FirstOrDefault(g => g.active && g.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.scene.Where(g => g.active && g.tag == tag).ToArray();

        // Delivers a message, such as OnTriggerEnter, to the behaviours of an active object.
        public void SendMessage(string methodName, object value)
        {
            if (!active || !inScene)
                return;
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(behaviour, methodName, value);
        }

        internal void LeaveScene()
        {
            Engine.scene.Remove(this);
            inScene = false;
        }
    }

    // Transforms have no parents.
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 forward
        {
            get => Quaternion.Rotate(rotation, new Vector3(0, 0, 1));
            set => rotation = Quaternion.LookRotation(value);
        }
        public Vector3 right => Quaternion.Rotate(rotation, new Vector3(1, 0, 0));
        public Vector3 up => Quaternion.Rotate(rotation, new Vector3(0, 1, 0));

        public void LookAt(Transform target) => forward = target.position - position;

        // Turns about the object's own axes.
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            rotation = Quaternion.Multiply(rotation, Quaternion.Euler(xAngle, yAngle, zAngle));
    }
}
