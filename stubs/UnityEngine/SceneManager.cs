// Stand-in for the Unity engine: scenes are registered by name with the code that builds them.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static string pending;

        public static void Register(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>Takes effect at the end of the frame and drops every object of the old scene.</summary>
        public static void LoadScene(string sceneName)
        {
            pending = sceneName;
        }
    }
}
