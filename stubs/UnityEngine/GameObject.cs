// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// An object of the game: a name, a Transform and components. One made before the first scene
    /// loads is an asset: never updated, shown or destroyed.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly bool asset;
        internal bool destroyed;
        internal bool kept;
        private bool active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            this.Attach(new Transform());
            this.asset = !Engine.Register(this);
        }

        public Transform transform { get; private set; }

        public int layer { get; set; }

        internal override bool IsDestroyed => this.destroyed;

        internal bool activeInHierarchy => this.active && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (this.active != value)
            {
                this.active = value;
                Engine.Show(this, "active " + this.name + ": " + value);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T), true);
            this.Attach(component);
            Engine.Awake(component);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in this.components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        /// <summary>
        /// A Transform added takes the place of the one the object had, as a RectTransform does.
        /// </summary>
        private void Attach(Component component)
        {
            component.gameObject = this;
            if (component is Transform transform)
            {
                if (this.transform != null)
                {
                    this.components[this.components.IndexOf(this.transform)] = transform;
                    this.transform = transform;
                    return;
                }
                this.transform = transform;
            }
            this.components.Add(component);
        }

        /// <summary>
        /// The clone copies every component, and its fields that referred to a part of this object
        /// refer to the clone's own part.
        /// </summary>
        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(this.name + "(Clone)");
            copy.active = this.active;
            copy.layer = this.layer;
            var parts = new Dictionary<Object, Object> { { this, copy } };
            foreach (Component component in this.components)
            {
                Component part = (Component)component.ShallowCopy();
                copy.Attach(part);
                parts.Add(component, part);
            }
            copy.transform.parent = parent;
            foreach (Component part in copy.components)
            {
                for (Type type = part.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(part) is Object value && parts.TryGetValue(value, out Object own))
                        {
                            field.SetValue(part, own);
                        }
                    }
                }
            }
            foreach (Component part in copy.components)
            {
                Engine.Awake(part);
            }
            return copy;
        }

        internal void Destroy()
        {
            if (!this.destroyed)
            {
                this.destroyed = true;
                foreach (Component component in this.components)
                {
                    Engine.Message(component, "OnDestroy");
                }
            }
        }
    }
}
