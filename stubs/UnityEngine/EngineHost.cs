// Stand-in for the Unity engine (not the engine): the frames, coroutines and time that the engine runs. The host's
// part (a program or a test) runs the frames and sends the focus changes through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static List<GameObject> s_objects = new List<GameObject>();
        internal static List<GameObject> s_destroying = new List<GameObject>();

        /// <summary>
        /// Runs one frame of the given real step: Start (before its first Update) and Update of each enabled
        /// behaviour, then the coroutines; the objects destroyed in the frame go at its end.
        /// </summary>
        public static void RunFrame(float step)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            Time.time += step * Time.timeScale;

            foreach (MonoBehaviour behaviour in Running().OfType<MonoBehaviour>())
            {
                if (!behaviour.enabled) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
                Send(behaviour, "Update");
            }

            foreach (MonoBehaviour behaviour in Running().OfType<MonoBehaviour>())
            {
                behaviour.RunCoroutines();
            }

            foreach (GameObject go in s_destroying.ToList())
            {
                Remove(go);
            }
            s_destroying.Clear();
        }

        /// <summary>Sends a focus change to every behaviour, enabled or not.</summary>
        public static void SendFocus(bool hasFocus)
        {
            foreach (MonoBehaviour behaviour in Running().OfType<MonoBehaviour>())
            {
                Send(behaviour, "OnApplicationFocus", hasFocus);
            }
        }

        /// <summary>Keeps the object, with its children, as a prefab: it does not run itself, only its copies do.</summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            prefab.isPrefab = true;
        }

        internal static List<Component> Running()
        {
            return s_objects.Where(go => !go.transform.root.gameObject.isPrefab).SelectMany(go => go.components).ToList();
        }

        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, copies);
            copy.name = original.name + "(Clone)";

            // A copied component's fields that pointed inside the original point at the copies.
            foreach (Component component in copies.Values.OfType<Component>())
            {
                for (Type type = component.GetType(); type.Assembly != typeof(Object).Assembly; type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                               BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object mapped;
                        if (field.GetValue(component) is Object target && copies.TryGetValue(target, out mapped))
                        {
                            field.SetValue(component, mapped);
                        }
                    }
                }
            }

            foreach (Component component in copies.Values.OfType<Component>())
            {
                Send(component, "Awake");
            }
            return copy;
        }

        private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copy.transform.parent = parent;
            copies[original] = copy;

            foreach (Component component in original.components)
            {
                Component componentCopy = component.CopyTo(copy);
                if (!(component is Transform))
                {
                    copy.components.Add(componentCopy);
                }
                copies[component] = componentCopy;
            }

            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        private static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            go.transform.parent = null;

            if (s_objects.Remove(go))
            {
                foreach (Component component in go.components)
                {
                    Send(component, "OnDestroy");
                }
            }
        }

        /// <summary>Calls a message such as Update when the component has it; an exception is logged, as the engine
        /// does, and the frame goes on.</summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            for (Type type = target.GetType(); type != null; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public |
                                                            BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                if (method == null) continue;

                try
                {
                    method.Invoke(target, args);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException);
                }
                return;
            }
        }
    }

    public sealed class Coroutine
    {
        private IEnumerator _routine;
        private int _frame;
        private float _resumeAt;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        /// <summary>
        /// A routine resumes in a later frame: after a WaitForSeconds once that much scaled time has passed, after a
        /// web request's operation once it is done.
        /// </summary>
        internal bool IsReady()
        {
            AsyncOperation operation = _routine.Current as AsyncOperation;
            return Time.frameCount > _frame && (operation != null ? operation.isDone : Time.time >= _resumeAt);
        }

        /// <summary>Runs the routine to its next yield; false once it has ended or thrown.</summary>
        internal bool Step()
        {
            try
            {
                if (!_routine.MoveNext()) return false;
            }
            catch (Exception e)
            {
                Debug.LogError(e);
                return false;
            }

            WaitForSeconds wait = _routine.Current as WaitForSeconds;
            _frame = Time.frameCount;
            _resumeAt = Time.time + (wait != null ? wait.seconds : 0f);
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class AsyncOperation
    {
        public abstract bool isDone { get; }
    }

    public static class Time
    {
        internal static int frameCount;
        internal static float time;

        /// <summary>Scales the time that WaitForSeconds waits.</summary>
        public static float timeScale { get; set; } = 1f;

        /// <summary>The frame's real step, whatever timeScale is.</summary>
        public static float unscaledDeltaTime { get; internal set; }
    }
}
