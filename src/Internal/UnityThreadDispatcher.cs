/*
 * Queues actions from any thread and runs them on Unity's main thread. Callers add to a waiting
 * list under a lock. Each frame, Update moves that list into a second list under the lock and runs
 * the actions outside it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Fancy.Mob.Internal
{
    /// <summary>
    /// Unity 主线程调度器。
    /// 创建非静态对象并挂载在场景中使用。
    /// </summary>
    [DisallowMultipleComponent]
    public class UnityThreadDispatcher : MonoBehaviour
    {
        private static UnityThreadDispatcher s_instance;
        private readonly object _waitingLock = new object();
        private List<System.Action> _waiting = new List<System.Action>();
        private List<System.Action> _toDo = new List<System.Action>();

        /// <summary>
        /// 实例对象。
        /// </summary>
        public static UnityThreadDispatcher Instance
        {
            get
            {
                if (s_instance == null)
                {
                    Init();
                }
                return s_instance;
            }
        }

        /// <summary>
        /// 初始化该对象。
        /// </summary>
        public static void Init()
        {
            // Outside play mode nothing is created and Instance returns null. Creating a
            // GameObject needs the main thread, so Init or Instance must be called there before
            // other threads dispatch.
            if (s_instance == null && Application.isPlaying)
            {
                var go = new GameObject("FancyUnityThreadDispatcher");
                s_instance = go.AddComponent<UnityThreadDispatcher>();
                DontDestroyOnLoad(go);
            }
        }

        /// <summary>
        /// 派发在 Unity 主线程上执行的任务。
        /// 注意：该方法应该在其他线程中调用。
        /// </summary>
        /// <param name="action">Action.</param>
        public static void DispatchInUnityThread(System.Action action)
        {
            // Uses s_instance directly; before Init it is null and this throws.
            lock (s_instance._waitingLock)
            {
                s_instance._waiting.Add(action);
            }
        }

        void Update()
        {
            // 从字段获取到局部变量拿去执行，保证总是能马上接受新的请求执行。
            // 避免在 update 中的逻辑执行耗时太长导致线程阻塞时间太长。
            lock (_waitingLock)
            {
                _toDo.AddRange(_waiting);
                _waiting.Clear();
            }

            // Actions dispatched while these run go into _waiting and run next frame. A throwing
            // action is logged, and the rest still run.
            int count = _toDo.Count;
            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    try
                    {
                        _toDo[i]();
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError("Invoke action exception: " + ex);
                    }
                }
                _toDo.Clear();
            }
        }
    }
}
