// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Base of everything the engine owns. As in the engine, a destroyed object compares equal to
    /// null.
    /// </summary>
    public class Object
    {
        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => false;

        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.IsDestroyed;
            bool bGone = b is null || b.IsDestroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal Object ShallowCopy()
        {
            return (Object)this.MemberwiseClone();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return Clone(original, null);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Clone(original, parent);
        }

        /// <summary>
        /// Rotations are not modelled: the clone keeps the original's.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = Clone(original, null);
            ((clone as GameObject) ?? (clone as Component).gameObject).transform.position = position;
            return clone;
        }

        /// <summary>
        /// Clones the whole object that holds original and returns the clone's counterpart of it.
        /// </summary>
        private static T Clone<T>(T original, Transform parent) where T : Object
        {
            GameObject source = (original as GameObject) ?? (original as Component).gameObject;
            GameObject copy = source.Copy(parent);
            if (original is GameObject)
            {
                return copy as T;
            }
            return copy.components[source.components.IndexOf(original as Component)] as T;
        }

        /// <summary>
        /// Destroys the object at once: its components get OnDestroy.
        /// </summary>
        public static void Destroy(GameObject obj)
        {
            obj.Destroy();
        }

        public static void DontDestroyOnLoad(GameObject target)
        {
            target.kept = true;
        }

        /// <summary>
        /// The first active object of the running game that has a T.
        /// </summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject gameObject in Engine.Shown())
            {
                T found = gameObject.GetComponent<T>();
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
