// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System.Collections;

namespace UnityEngine
{
    /// <summary>
    /// A part of a GameObject. Its name is the object's name.
    /// </summary>
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => this.gameObject.transform;

        public override string name
        {
            get { return this.gameObject.name; }
            set { this.gameObject.name = value; }
        }

        internal override bool IsDestroyed => this.gameObject.destroyed;

        public T GetComponent<T>()
        {
            return this.gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// A script: the engine calls its Awake, Start, Update and OnDestroy, public or private.
    /// </summary>
    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the routine to its first yield; the rest runs frame by frame.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    /// <summary>
    /// Positions are in world space; a parent only hides its children with itself.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 localEulerAngles { get; set; }

        public Transform parent { get; set; }
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// Makes its object a unit box that Physics.Raycast can hit.
    /// </summary>
    public class Collider : Component
    {
    }

    /// <summary>
    /// Looks straight down: screen point (x, y) is world point (x, y) seen from the camera's height.
    /// </summary>
    public class Camera : Component
    {
        public static Camera main => FindObjectOfType<Camera>();

        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, this.transform.position.y, position.y), Vector3.down);
        }
    }

    /// <summary>
    /// The speakers are the console: a sound played prints its clip's name, and "looping" after it
    /// when Play starts a clip that repeats. A one-shot plays once whatever loop says.
    /// </summary>
    public class AudioSource : Component
    {
        public bool loop { get; set; }

        public AudioClip clip { get; set; }

        public void Play()
        {
            Engine.Show(this.gameObject, "sound " + this.clip.name + (this.loop ? " looping" : ""));
        }

        public void PlayOneShot(AudioClip clip)
        {
            Engine.Show(this.gameObject, "sound " + clip.name);
        }
    }
}
