// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Reads what the start pressed for the current frame; the engine releases it all when the frame
    /// ends.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<string, float> pressed = new Dictionary<string, float>();
        private static int joysticks;
        private static bool clicked;

        public static Vector3 mousePosition { get; private set; }

        public static float GetAxis(string axisName)
        {
            return pressed.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButtonDown(string buttonName)
        {
            return pressed.ContainsKey(buttonName);
        }

        public static string[] GetJoystickNames()
        {
            return new string[joysticks];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && clicked;
        }

        /// <summary>
        /// How many joysticks are plugged in.
        /// </summary>
        public static void Plug(int count)
        {
            joysticks = count;
        }

        /// <summary>
        /// A button, or an axis at value, for this frame.
        /// </summary>
        public static void Press(string name, float value)
        {
            pressed[name] = value;
        }

        /// <summary>
        /// The left mouse button, at screen point (x, y), for this frame.
        /// </summary>
        public static void Click(float x, float y)
        {
            clicked = true;
            mousePosition = new Vector3(x, y, 0);
        }

        internal static void Release()
        {
            pressed.Clear();
            clicked = false;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        public Transform transform { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// The nearest active object with a Collider, on a layer of layerMask, whose unit box the ray
        /// meets within maxDistance.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            float nearest = maxDistance;
            foreach (GameObject gameObject in Engine.Shown())
            {
                bool hittable = gameObject.GetComponent<Collider>() != null && (layerMask & (1 << gameObject.layer)) != 0;
                float? distance = hittable ? Enter(ray, gameObject.transform.position) : null;
                if (distance <= nearest)
                {
                    nearest = distance.Value;
                    hitInfo.transform = gameObject.transform;
                }
            }
            return hitInfo.transform != null;
        }

        /// <summary>
        /// How far along the ray it enters the unit box centred on centre, or null if it misses it.
        /// </summary>
        private static float? Enter(Ray ray, Vector3 centre)
        {
            float[] origin = { ray.origin.x, ray.origin.y, ray.origin.z };
            float[] direction = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] middle = { centre.x, centre.y, centre.z };
            float near = 0;
            float far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (direction[i] == 0)
                {
                    if (System.Math.Abs(origin[i] - middle[i]) > 0.5f)
                    {
                        return null;
                    }
                    continue;
                }
                float a = (middle[i] - 0.5f - origin[i]) / direction[i];
                float b = (middle[i] + 0.5f - origin[i]) / direction[i];
                near = System.Math.Max(near, System.Math.Min(a, b));
                far = System.Math.Min(far, System.Math.Max(a, b));
            }
            return near <= far ? near : (float?)null;
        }
    }
}
