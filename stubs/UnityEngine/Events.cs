// Stand-in for the game engine, so that the scripts build and run outside it: not the engine,
// only the members that the scripts and the start call.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>
    /// Listeners run in the order they were added. One added or removed while the event runs takes
    /// effect from the next Invoke.
    /// </summary>
    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            this.listeners.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            this.listeners.RemoveAll(listener => listener == call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in this.listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    /// <summary>
    /// A scene asked for loads at the end of the frame.
    /// </summary>
    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        internal static void Loaded(string sceneName)
        {
            sceneLoaded?.Invoke(new Scene { name = sceneName }, LoadSceneMode.Single);
        }
    }
}
