// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// The engine's loop, which the start drives: scenes, frames and the messages sent to scripts.
    /// The screen is the console.
    /// </summary>
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static IDictionary<string, Action> builders;
        private static List<Component> building;
        private static bool running;
        internal static string sceneToLoad;

        public static bool HasQuit { get; internal set; }

        /// <summary>
        /// Starts a game: whatever an earlier one left is destroyed, and each scene name gets the
        /// builder that creates its objects. Objects made from now until the first scene loads are
        /// assets.
        /// </summary>
        public static void Begin(IDictionary<string, Action> scenes)
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                gameObject.Destroy();
            }
            objects.Clear();
            started.Clear();
            routines.Clear();
            builders = scenes;
            running = false;
            sceneToLoad = null;
            HasQuit = false;
        }

        /// <summary>
        /// Runs one frame: Start where it is due, Update, coroutines, then the scene load asked for.
        /// Returns whether a scene loaded.
        /// </summary>
        public static bool Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            objects.RemoveAll(gameObject => gameObject.destroyed);
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy && started.Add(behaviour))
                {
                    Message(behaviour, "Start");
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (behaviour.gameObject.activeInHierarchy && started.Contains(behaviour))
                {
                    Message(behaviour, "Update");
                }
            }
            foreach (Routine routine in routines.ToArray())
            {
                if (routine.owner == null)
                {
                    routines.Remove(routine);
                }
                else if (routine.owner.gameObject.activeInHierarchy && (routine.wait -= deltaTime) < 1e-4f && !Resume(routine))
                {
                    routines.Remove(routine);
                }
            }
            Input.Release();
            return LoadScene();
        }

        /// <summary>
        /// The objects on screen: active, in the running game.
        /// </summary>
        public static IEnumerable<GameObject> Shown()
        {
            return objects.Where(gameObject => !gameObject.destroyed && gameObject.activeInHierarchy).ToList();
        }

        /// <summary>
        /// Returns false for an asset.
        /// </summary>
        internal static bool Register(GameObject gameObject)
        {
            if (running)
            {
                objects.Add(gameObject);
            }
            return running;
        }

        /// <summary>
        /// Prints a line for an object of the running game. As in the engine, a destroyed object
        /// can no longer be changed.
        /// </summary>
        internal static void Show(GameObject gameObject, string line)
        {
            if (gameObject.destroyed)
            {
                throw new InvalidOperationException(line + ": the object has been destroyed");
            }
            if (!gameObject.asset)
            {
                Console.WriteLine(line);
            }
        }

        /// <summary>
        /// At once, or, while a scene is being built, once its builder has filled every object.
        /// </summary>
        internal static void Awake(Component component)
        {
            if (!component.gameObject.asset)
            {
                if (building != null)
                {
                    building.Add(component);
                }
                else
                {
                    Message(component, "Awake");
                }
            }
        }

        internal static void Message(Component component, string message)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Resume(routine))
            {
                routines.Add(routine);
            }
        }

        /// <summary>
        /// Runs a routine to its next yield; false once it has ended.
        /// </summary>
        private static bool Resume(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                return false;
            }
            routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }

        private static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(gameObject => !gameObject.destroyed).SelectMany(gameObject => gameObject.components.OfType<MonoBehaviour>()).ToList();
        }

        /// <summary>
        /// Every object not kept is destroyed, the builder creates the scene's objects, they awake,
        /// then sceneLoaded is raised.
        /// </summary>
        private static bool LoadScene()
        {
            if (sceneToLoad == null)
            {
                return false;
            }
            string name = sceneToLoad;
            sceneToLoad = null;
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (!gameObject.kept)
                {
                    gameObject.Destroy();
                }
            }
            running = true;
            Console.WriteLine("scene " + name);
            building = new List<Component>();
            builders[name]();
            List<Component> built = building;
            building = null;
            foreach (Component component in built)
            {
                Message(component, "Awake");
            }
            SceneManager.Loaded(name);
            return true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("quit");
            Engine.HasQuit = true;
        }
    }

    public static class Debug
    {
        public static void LogWarning(object message)
        {
            Console.WriteLine("warning " + message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("error " + message);
        }
    }
}
