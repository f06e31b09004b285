// Stand-in for Unity's GameObject: components, activation with Unity's life cycle, lookups by
// type and name, and SendMessage/BroadcastMessage reaching non-public methods.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any tag string is accepted in this stub, while Unity's tag setter throws for a tag that
        /// is not defined.
        /// </summary>
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal bool isAsset;
        public string tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Transform t = new Transform();
            t.owner = this;
            components.Add(t);
            Engine.Register(this);
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public bool activeSelf
        {
            get { return activeSelfValue; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                if (parent == null)
                {
                    return activeSelfValue && !isAsset && !destroyed;
                }
                return activeSelfValue && parent.gameObject.activeInHierarchy;
            }
        }

        public Animation animation
        {
            get { return GetComponent<Animation>(); }
        }

        /// <summary>
        /// In this stub a name is matched as plain text against each object's own name, while Unity
        /// reads a name containing '/' as a path through the hierarchy.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value)
            {
                return;
            }
            activeSelfValue = value;
            Engine.Refresh(this);
        }

        /// <summary>
        /// Adds the components that RequireComponent asks for first; on an active object the new
        /// script gets Awake and OnEnable at once.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            // Only m_Type0 of each RequireComponent is added in this stub; Unity also adds the
            // components named in m_Type1 and m_Type2.
            foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(componentType, true);
            component.owner = this;
            components.Add(component);
            MonoBehaviour script = component as MonoBehaviour;
            if (script != null)
            {
                Engine.Refresh(script);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c))
                {
                    return c;
                }
            }
            return null;
        }

        public Component[] GetComponents(Type type)
        {
            return Collect(type, false, false);
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return (T)GetComponentInChildren(typeof(T));
        }

        /// <summary>
        /// Depth first, this object included; only active objects count, as in Unity.
        /// </summary>
        public Component GetComponentInChildren(Type type)
        {
            Component[] found = Collect(type, true, false);
            return found.Length > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>() where T : Component
        {
            return (T[])Collect(typeof(T), true, false);
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return Collect(type, true, false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return (T[])Collect(typeof(T), true, includeInactive);
        }

        private Component[] Collect(Type type, bool children, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            CollectInto(found, type, children, includeInactive);
            return (Component[])TypedArray(typeof(Component).IsAssignableFrom(type) ? type : typeof(Component), found);
        }

        private void CollectInto(List<Component> found, Type type, bool children, bool includeInactive)
        {
            if (!children || includeInactive || activeInHierarchy)
            {
                foreach (Component c in components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            if (children)
            {
                foreach (Transform child in transform)
                {
                    child.gameObject.CollectInto(found, type, true, includeInactive);
                }
            }
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = activeInHierarchy && Engine.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName)
        {
            if (!Broadcast(methodName))
            {
                Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
            }
        }

        private bool Broadcast(string methodName)
        {
            if (!activeInHierarchy)
            {
                return false;
            }
            bool received = Engine.Send(this, methodName, null);
            foreach (Transform child in transform)
            {
                received |= child.gameObject.Broadcast(methodName);
            }
            return received;
        }
    }
}
