// Stand-in for UnityEngine's Component and Behaviour: parts attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        internal void Attach(GameObject go) => owner = go;
        /// <summary>After Instantiate's MemberwiseClone: belong to the copy, forget the engine state of the original.</summary>
        internal virtual void ResetForCopy(GameObject go) { owner = go; destroyed = false; destroyPending = false; }

        public GameObject gameObject => owner;
        public Transform transform => owner?.transform;
        public override string name { get => owner != null ? owner.name : base.name; set { if (owner != null) owner.name = value; else base.name = value; } }
        public string tag { get => owner.tag; set => owner.tag = value; }
        public bool active { get => owner.active; set => owner.active = value; }

        public T GetComponent<T>() where T : Component => owner.GetComponent<T>();
        public Component GetComponent(Type type) => owner.GetComponent(type);
        public Component GetComponent(string type) => owner.GetComponent(type);
        public T GetComponentInChildren<T>() where T : Component => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => owner.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component => owner.GetComponentsInChildren<T>(includeInactive);

        public Renderer renderer => owner.renderer;
        public AudioSource audio => owner.audio;
        public Animation animation => owner.animation;
        public Collider collider => owner.collider;
        public Camera camera => owner.camera;

        internal override void DoDestroy()
        {
            base.DoDestroy();
            owner?.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (this is MonoBehaviour mb) EngineHost.EnabledChanged(mb, value);
            }
        }
        internal bool enabledRaw { get => _enabled; set => _enabled = value; }
        internal bool isActiveAndEnabled => _enabled && owner != null && owner.activeInHierarchy;
    }
}
