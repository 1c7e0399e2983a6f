// Stand-in for the Unity engine (GameObject, Component, Behaviour, MonoBehaviour, coroutines): not
// Unity's code, only the members these scripts call, written from how they call them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool keptOnLoad;

        public GameObject(string name) : this(name, new Type[0]) { }

        /// <summary>
        /// A Transform type among <paramref name="components"/> (RectTransform) becomes the
        /// object's transform.
        /// </summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Type transformType = Array.Find(components, t => typeof(Transform).IsAssignableFrom(t));
            Attach((Component)Activator.CreateInstance(transformType ?? typeof(Transform)), false);
            Engine.objects.Add(this);
            foreach (Type type in components)
            {
                if (type != transformType) AddComponent(type);
            }
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public bool activeSelf { get { return m_ActiveSelf; } }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && !destroyed && (transform.m_Parent is null || transform.m_Parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Here, activation only sends Awake to scripts that have not had it, and deactivation only
        /// ends coroutines. Unity also calls OnEnable or OnDisable on the affected scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            bool wasActive = activeInHierarchy;
            m_ActiveSelf = value;
            if (!wasActive && activeInHierarchy) Activate();
            if (wasActive && !activeInHierarchy) Engine.StopInactiveCoroutines();
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T && !component.destroyed) return (T)(object)component;
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type), true);
        }

        public static GameObject Find(string name)
        {
            foreach (GameObject go in Engine.objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        internal Component Attach(Component component, bool awake)
        {
            component.m_GameObject = this;
            components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (!(behaviour is null))
            {
                Engine.behaviours.Add(behaviour);
                if (awake && activeInHierarchy) Engine.Awake(behaviour);
            }
            return component;
        }

        /// <summary>
        /// Awake for every script of this hierarchy that is now active and has not had it yet.
        /// </summary>
        internal void Activate()
        {
            if (!activeInHierarchy) return;
            foreach (Component component in components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (!(behaviour is null) && !behaviour.awoken) Engine.Awake(behaviour);
            }
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.Activate();
            }
        }

        /// <summary>
        /// Marks the object, its children and their components destroyed without calling any script
        /// method. Unity calls OnDestroy on the scripts of an object that has been active.
        /// </summary>
        internal void DestroyNow()
        {
            if (destroyed) return;
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.DestroyNow();
            }
            transform.AttachTo(null);
            destroyed = true;
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject { get { return m_GameObject; } }

        public Transform transform { get { return m_GameObject.transform; } }

        public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }

        public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here changes only the field, and nothing is called. In Unity, enabled is
        /// a property, and changing it calls OnEnable or OnDisable on the script.
        /// </summary>
        public bool enabled = true;

        public bool isActiveAndEnabled { get { return enabled && !destroyed && m_GameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            Engine.coroutines.Add(coroutine);
            coroutine.Advance();
            return coroutine;
        }

        /// <summary>
        /// Stops only coroutines that were started by name. These scripts start every coroutine
        /// with an IEnumerator, so, as in Unity, this stops none of them.
        /// </summary>
        public void StopCoroutine(string methodName) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// A running coroutine: resumes after its WaitForSeconds in scaled time, or on the next frame
    /// for any other yielded value.
    /// </summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        private double resumeAt;
        private int resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Due { get { return Engine.frame >= resumeFrame && Engine.time + 1e-6 >= resumeAt; } }

        internal void Advance()
        {
            bool more;
            try
            {
                more = routine.MoveNext();
            }
            catch (Exception e)
            {
                Engine.Report(e);
                more = false;
            }
            if (!more)
            {
                done = true;
                return;
            }
            WaitForSeconds wait = routine.Current as WaitForSeconds;
            resumeFrame = Engine.frame + 1;
            resumeAt = wait == null ? 0 : Engine.time + wait.seconds;
        }
    }
}
