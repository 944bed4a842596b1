// Stand-in for the Unity engine (not the engine): its objects, components and behaviours, with only the members
// that this project calls. The frames that run them are in EngineHost.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Copies a GameObject with its components and children; the copy runs, its position and rotation
        /// are not kept.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)EngineHost.Copy((GameObject)(Object)original);
        }

        /// <summary>Removes a GameObject and its children at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            EngineHost.s_destroying.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // One scene only: nothing is unloaded.
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return EngineHost.Running().OfType<T>().ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool isPrefab;

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.s_objects.Add(this);
        }

        /// <summary>Adds the component and runs its Awake at once.</summary>
        public T AddComponent<T>() where T : Component
        {
            T component = Activator.CreateInstance<T>();
            component.gameObject = this;
            components.Add(component);
            EngineHost.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        internal virtual Component CopyTo(GameObject target)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = target;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        private List<Coroutine> _coroutines = new List<Coroutine>();

        /// <summary>Runs the routine up to its first yield now, and on from there in the frames that follow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            if (coroutine.Step())
            {
                _coroutines.Add(coroutine);
            }
            return coroutine;
        }

        internal void RunCoroutines()
        {
            foreach (Coroutine coroutine in _coroutines.ToList())
            {
                if (coroutine.IsReady() && !coroutine.Step())
                {
                    _coroutines.Remove(coroutine);
                }
            }
        }

        internal override Component CopyTo(GameObject target)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(target);
            copy.started = false;
            copy._coroutines = new List<Coroutine>();
            return copy;
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        private Transform _parent;

        public Vector3 localEulerAngles { get; set; }

        public Transform parent
        {
            get { return _parent; }
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
            }
        }

        public Transform root { get { return _parent == null ? this : _parent.root; } }

        /// <summary>Adds the angles to the local Euler angles (no quaternions: in either space).</summary>
        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            localEulerAngles = new Vector3(localEulerAngles.x + eulers.x, localEulerAngles.y + eulers.y,
                localEulerAngles.z + eulers.z);
        }

        internal override Component CopyTo(GameObject target)
        {
            target.transform.localEulerAngles = localEulerAngles;
            return target.transform;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class TextAsset : Object
    {
    }
}
