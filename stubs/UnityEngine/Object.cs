// A stand-in for the Unity engine, which can't run here: the scene objects the library calls
// (Object, GameObject, components, transforms), with no rendering, scene or frame loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// A scene object. As in the engine, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        private bool _destroyed = false;

        public virtual string name { get; set; }

        /// <summary>
        /// Destroys at once (the engine waits for the end of the frame) and takes a GameObject
        /// out of its parent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            obj._destroyed = true;
            if (obj is GameObject gameObject)
            {
                gameObject.transform.SetParent(null);
            }
        }

        /// <summary>
        /// Clones a GameObject with its components and children, outside any parent.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            return (original as GameObject).Clone() as T;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a._destroyed;
            bool bNull = b is null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Every GameObject here carries a RectTransform, as UI objects do in the engine.
    /// </summary>
    public class GameObject : Object
    {
        private List<Component> _components = new List<Component>();

        public GameObject()
        {
            name = "GameObject";
            transform = AddComponent<RectTransform>();
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in _components)
            {
                if (component is T found)
                    return found;
            }
            return null;
        }

        /// <summary>
        /// This object's components and its descendants', depth first; inactive objects and
        /// what lies under them only when includeInactive is set.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            List<T> found = new List<T>();
            Collect(found, includeInactive);
            return found.ToArray();
        }

        private void Collect<T>(List<T> found, bool includeInactive)
        {
            if (!activeSelf && !includeInactive)
                return;

            foreach (Component component in _components)
            {
                if (component is T match)
                    found.Add(match);
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Collect(found, includeInactive);
            }
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        internal GameObject Clone()
        {
            GameObject copy = new GameObject();
            copy.name = name;
            copy.activeSelf = activeSelf;
            foreach (Component component in _components)
            {
                if (!(component is Transform))
                    copy.Attach(component.Copy());
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Clone().transform.SetParent(copy.transform);
            }
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        internal Component Copy()
        {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    /// <summary>
    /// The engine calls Awake, Start and Update itself; here the host side calls them.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Place in the hierarchy. Enumerating gives the children as they were when it began, so
    /// they may be destroyed inside the loop.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private Transform _parent = null;
        private List<Transform> _children = new List<Transform>();

        public Vector2 position { get; set; }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        /// <summary>
        /// worldPositionStays changes nothing here: there is no world to place in.
        /// </summary>
        public void SetParent(Transform parent, bool worldPositionStays)
        {
            if (!(_parent is null))
                _parent._children.Remove(this);

            _parent = parent;

            if (!(parent is null))
                parent._children.Add(this);
        }

        public void SetSiblingIndex(int index)
        {
            List<Transform> siblings = _parent._children;
            siblings.Remove(this);
            siblings.Insert(Math.Min(index, siblings.Count), this);
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 pivot { get; set; }

        public Vector2 sizeDelta { get; set; }
    }

    public class Sprite : Object
    {
    }

    /// <summary>
    /// Plays nothing; it keeps the triggers set on it, in order, for the host side to read.
    /// </summary>
    public class Animator : Behaviour
    {
        public List<string> triggers { get; } = new List<string>();

        public void SetTrigger(string name)
        {
            triggers.Add(name);
        }
    }
}
