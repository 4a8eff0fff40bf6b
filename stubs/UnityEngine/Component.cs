// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the shortcuts to the owner object, enabled,
// the messages (Awake on AddComponent when active, OnEnable/OnDisable, OnDestroy), coroutines and Invoke by name.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Component reaches its owner through m_gameObject and hands lookups on to it. MonoBehaviour
    /// keeps three flags so that Awake is sent once, and OnEnable and OnDisable take turns as
    /// enabled, activation and destruction change, each sent through Engine.Send. Its coroutines
    /// and invokes sit in Engine's shared lists. Stopping or cancelling only marks an entry, and
    /// Engine drops marked entries after its next pass over that list. ResetForClone clears the
    /// flags and registers the behaviour with Engine.
    /// </summary>
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject == null ? null : m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject == null ? base.name : m_gameObject.name; }
            set
            {
                if (m_gameObject != null)
                    m_gameObject.name = value;
            }
        }

        public Animation animation
        {
            get { return m_gameObject.animation; }
        }

        public Renderer renderer
        {
            get { return m_gameObject.renderer; }
        }

        public AudioSource audio
        {
            get { return m_gameObject.audio; }
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_gameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject.CompareTag(tag);
        }

        internal virtual void ResetForClone(GameObject owner)
        {
            m_gameObject = owner;
            m_destroyed = false;
            m_dontDestroyOnLoad = false;
        }

        internal virtual void DestroyComponent()
        {
            m_destroyed = true;
            if (m_gameObject != null)
                m_gameObject.m_components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        private bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                    return;
                m_enabled = value;
                OnEnabledChanged();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_enabled && !m_destroyed && m_gameObject != null && m_gameObject.activeInHierarchy; }
        }

        internal virtual void OnEnabledChanged()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_started;
        internal bool m_enabledSent;

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            m_awoken = false;
            m_started = false;
            m_enabledSent = false;
            Engine.s_behaviours.Add(this);
        }

        internal void OnBecameActive()
        {
            if (!m_awoken)
            {
                m_awoken = true;
                Engine.Send(this, "Awake");
            }
            if (enabled && !m_enabledSent && !m_destroyed && m_gameObject.activeInHierarchy)
            {
                m_enabledSent = true;
                Engine.Send(this, "OnEnable");
            }
        }

        internal void OnBecameInactive()
        {
            StopAllCoroutines();
            if (m_enabledSent)
            {
                m_enabledSent = false;
                Engine.Send(this, "OnDisable");
            }
        }

        internal override void OnEnabledChanged()
        {
            if (m_gameObject == null || !m_gameObject.activeInHierarchy)
                return;
            if (enabled)
            {
                OnBecameActive();
            }
            else if (m_enabledSent)
            {
                m_enabledSent = false;
                Engine.Send(this, "OnDisable");
            }
        }

        internal override void DestroyComponent()
        {
            if (m_destroyed)
                return;
            if (m_enabledSent)
            {
                m_enabledSent = false;
                Engine.Send(this, "OnDisable");
            }
            StopAllCoroutines();
            CancelInvoke();
            if (m_awoken)
                Engine.Send(this, "OnDestroy");
            base.DestroyComponent();
            Engine.s_behaviours.Remove(this);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        // Unity 4's StartCoroutine("Name", arg): the method is found by name, private ones too.
        public Coroutine StartCoroutine(string methodName, object value)
        {
            object routine = value == null ? Engine.Send(this, methodName) : Engine.Send(this, methodName, value);
            return StartCoroutine(routine as IEnumerator, methodName);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
                return null;
            Coroutine co = new Coroutine(this, routine, methodName);
            Engine.s_coroutines.Add(co);
            co.MoveNext();
            return co;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine co in Engine.s_coroutines)
            {
                if (co.m_owner == this && co.m_methodName == methodName)
                    co.m_done = true;
            }
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.m_owner == this)
                routine.m_done = true;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine co in Engine.s_coroutines)
            {
                if (co.m_owner == this)
                    co.m_done = true;
            }
        }

        public void Invoke(string methodName, float time)
        {
            AddInvoke(methodName, time, 0);
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            AddInvoke(methodName, time, repeatRate > 0 ? repeatRate : 0.0001f);
        }

        private void AddInvoke(string methodName, float time, float rate)
        {
            InvokeEntry entry = new InvokeEntry();
            entry.m_owner = this;
            entry.m_method = methodName;
            entry.m_due = Time.time + Math.Max(0, time);
            entry.m_rate = rate;
            Engine.s_invokes.Add(entry);
        }

        public void CancelInvoke()
        {
            foreach (InvokeEntry entry in Engine.s_invokes)
            {
                if (entry.m_owner == this)
                    entry.m_cancelled = true;
            }
        }

        public void CancelInvoke(string methodName)
        {
            foreach (InvokeEntry entry in Engine.s_invokes)
            {
                if (entry.m_owner == this && entry.m_method == methodName)
                    entry.m_cancelled = true;
            }
        }

        public bool IsInvoking(string methodName)
        {
            foreach (InvokeEntry entry in Engine.s_invokes)
            {
                if (entry.m_owner == this && entry.m_method == methodName && !entry.m_cancelled)
                    return true;
            }
            return false;
        }
    }
}
