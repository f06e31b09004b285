// The host's side of the Unity stand-in (not a Unity API): it holds the scene's objects, calls
// the scripts' messages as Unity's player loop does, runs coroutines and ends destroyed objects.
// A host builds its scene between BeginLoad and EndLoad, registers prefabs with RegisterResource
// and runs Frame; Input, Screen and pausing are fed through it as well.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        private static int loading;

        public static bool quitRequested;
        public static int frameCount;

        /// <summary>
        /// Objects made until EndLoad get no life cycle calls yet, as while Unity loads a scene.
        /// </summary>
        public static void BeginLoad()
        {
            loading++;
        }

        public static void EndLoad()
        {
            loading--;
            if (loading == 0)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (go.transform.parent == null)
                    {
                        RefreshTree(go);
                    }
                }
            }
        }

        /// <summary>
        /// Ends every object of the scene (with OnDisable and OnDestroy) and forgets the registered
        /// resources, so that a new scene can be built.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.transform.parent == null)
                {
                    DestroyNow(go);
                }
            }
            objects.Clear();
            destroyQueue.Clear();
            coroutines.Clear();
            Resources.assets.Clear();
            Time.timeScale = 1f;
            quitRequested = false;
        }

        /// <summary>
        /// Makes a hierarchy an asset that Resources.Load finds under the path; it leaves the scene.
        /// </summary>
        public static void RegisterResource(string path, Object asset)
        {
            GameObject go = asset as GameObject;
            if (go != null)
            {
                go.isAsset = true;
                RemoveTree(go);
            }
            Resources.assets[path] = asset;
        }

        private static void RemoveTree(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform)
            {
                RemoveTree(child.gameObject);
            }
        }

        /// <summary>
        /// One frame: Start where due, Update, coroutines, LateUpdate, destroys, end-of-frame
        /// coroutines.
        /// </summary>
        public static void Frame(float seconds)
        {
            // No FixedUpdate or OnGUI is ever called, unlike Unity's loop.
            frameCount++;
            Time.Advance(seconds);
            List<MonoBehaviour> scripts = Scripts();
            foreach (MonoBehaviour script in scripts)
            {
                if (IsRunning(script) && !script.started)
                {
                    script.started = true;
                    Call(script, "Start", null);
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (IsRunning(script) && script.started)
                {
                    Call(script, "Update", null);
                }
            }
            RunCoroutines(false);
            foreach (MonoBehaviour script in Scripts())
            {
                if (IsRunning(script) && script.started)
                {
                    Call(script, "LateUpdate", null);
                }
            }
            while (destroyQueue.Count > 0)
            {
                Object obj = destroyQueue[0];
                destroyQueue.RemoveAt(0);
                DestroyNow(obj);
            }
            RunCoroutines(true);
            Input.EndFrame();
        }

        public static void PressKey(KeyCode key)
        {
            Input.keysDown.Add(key);
        }

        public static void SetMousePosition(Vector3 position)
        {
            Input.mousePositionValue = position;
        }

        public static void SetScreenSize(int width, int height)
        {
            Screen.widthValue = width;
            Screen.heightValue = height;
        }

        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour script in Scripts())
            {
                Send(script.gameObject, script, "OnApplicationPause", paused);
            }
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        internal static List<GameObject> SceneObjects()
        {
            List<GameObject> list = new List<GameObject>(objects.Count);
            foreach (GameObject go in objects)
            {
                if (!go.destroyed)
                {
                    list.Add(go);
                }
            }
            return list;
        }

        private static List<MonoBehaviour> Scripts()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    MonoBehaviour script = c as MonoBehaviour;
                    if (script != null)
                    {
                        list.Add(script);
                    }
                }
            }
            return list;
        }

        private static bool IsRunning(MonoBehaviour script)
        {
            return !script.destroyed && script.enabled && script.gameObject.activeInHierarchy;
        }

        internal static void Refresh(GameObject go)
        {
            if (loading == 0)
            {
                RefreshTree(go);
            }
        }

        internal static void Refresh(MonoBehaviour script)
        {
            if (loading == 0)
            {
                Reconcile(script);
            }
        }

        /// <summary>
        /// Brings every script below the object in line with its active state: Awake once, then
        /// OnEnable or OnDisable. Scripts may change the hierarchy meanwhile, so each step reads
        /// the live state.
        /// </summary>
        private static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null)
                {
                    Reconcile(script);
                }
            }
            foreach (Transform child in go.transform)
            {
                RefreshTree(child.gameObject);
            }
        }

        private static void Reconcile(MonoBehaviour script)
        {
            if (script.destroyed || script.gameObject.isAsset)
            {
                return;
            }
            if (!script.awoken && script.gameObject.activeInHierarchy)
            {
                script.awoken = true;
                Call(script, "Awake", null);
            }
            bool shouldBeEnabled = script.awoken && !script.destroyed && script.enabled
                && script.gameObject.activeInHierarchy;
            if (shouldBeEnabled && !script.enableSent)
            {
                script.enableSent = true;
                Call(script, "OnEnable", null);
            }
            else if (!shouldBeEnabled && script.enableSent)
            {
                script.enableSent = false;
                Call(script, "OnDisable", null);
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (obj != null && !destroyQueue.Contains(obj))
            {
                destroyQueue.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
            {
                return;
            }
            GameObject go = obj as GameObject;
            Component component = obj as Component;
            if (go != null)
            {
                DestroyTree(go);
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
            else if (component != null)
            {
                EndScript(component as MonoBehaviour);
                component.gameObject.components.Remove(component);
                component.destroyed = true;
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                EndScript(c as MonoBehaviour);
            }
            foreach (Transform child in go.transform)
            {
                DestroyTree(child.gameObject);
            }
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void EndScript(MonoBehaviour script)
        {
            if (script == null)
            {
                return;
            }
            if (script.enableSent)
            {
                script.enableSent = false;
                Call(script, "OnDisable", null);
            }
            if (script.awoken)
            {
                Call(script, "OnDestroy", null);
            }
        }

        /// <summary>
        /// Calls a message on every script of the object that has a method of that name taking no
        /// argument or one that fits the value.
        /// </summary>
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script != null && !script.destroyed)
                {
                    received |= Send(go, script, methodName, value);
                }
            }
            return received;
        }

        private static bool Send(GameObject go, MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = FindMethod(script.GetType(), methodName, value);
            if (method == null)
            {
                return false;
            }
            Invoke(script, method, method.GetParameters().Length == 0 ? null : new object[] { value });
            return true;
        }

        private static void Call(MonoBehaviour script, string methodName, object value)
        {
            MethodInfo method = FindMethod(script.GetType(), methodName, null);
            if (method != null && method.GetParameters().Length == 0)
            {
                Invoke(script, method, null);
            }
        }

        private static MethodInfo FindMethod(Type type, string methodName, object value)
        {
            (Type, string, Type) key = (type, methodName, value == null ? null : value.GetType());
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    bool fits = ps.Length == 0 || (ps.Length == 1 && (value == null
                        ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)));
                    if (m.Name == methodName && fits)
                    {
                        found = m;
                        break;
                    }
                }
            }
            methods[key] = found;
            return found;
        }

        /// <summary>
        /// An exception in a script is logged and the frame goes on, as in Unity.
        /// </summary>
        private static void Invoke(MonoBehaviour script, MethodInfo method, object[] args)
        {
            try
            {
                object result = method.Invoke(script, args);
                IEnumerator routine = result as IEnumerator;
                if (routine != null)
                {
                    // Any message that returns an IEnumerator is started as a coroutine here,
                    // Update included, while Unity allows this only for some messages such as
                    // Start.
                    script.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            try
            {
                if (!coroutine.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return;
            }
            object current = coroutine.routine.Current;
            WaitForSeconds wait = current as WaitForSeconds;
            coroutine.atEndOfFrame = current is WaitForEndOfFrame;
            // Every other yielded value, a nested coroutine included, resumes on the next frame,
            // whereas Unity waits for a yielded coroutine to finish.
            coroutine.resumeTime = wait != null ? Time.time + wait.seconds : 0f;
            coroutine.resumeFrame = frameCount + 1;
            coroutines.Add(coroutine);
        }

        private static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                bool due = endOfFrame ? coroutine.atEndOfFrame
                    : !coroutine.atEndOfFrame && frameCount >= coroutine.resumeFrame && Time.time >= coroutine.resumeTime;
                if (!due)
                {
                    continue;
                }
                coroutines.Remove(coroutine);
                if (!coroutine.owner.destroyed && coroutine.owner.gameObject.activeInHierarchy)
                {
                    Step(coroutine);
                }
            }
        }
    }
}
