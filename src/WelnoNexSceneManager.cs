/*
 * Keeps a static back stack of scene names so screens can return to where they came from;
 * LoadScene pushes the scene being left, and LoadPreviousScene pops and loads the most recent one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Selrolor.WelnoNex.UI;

namespace Selrolor.WelnoNex
{
    public static class WelnoNexSceneManager
    {
        //scene names list
        private static List<string> sceneList = new List<string>();

		public static void LoadScene(TypeSafe.Scene scene)
		{
            LoadScene(scene.name, null);
        }

        //Loads scene and sets previous scene based on optional parameter or current loaded scene
        public static void LoadScene(string sceneName, string previousSceneOverrideOrNull = null)
        {
            if (previousSceneOverrideOrNull != null)
            {
                if (!sceneList.Contains(previousSceneOverrideOrNull))
                {
                    sceneList.Add(previousSceneOverrideOrNull);
                }
            }
            else
            {
                if (!sceneList.Contains(SceneManager.GetActiveScene().name))
                {
                    sceneList.Add(SceneManager.GetActiveScene().name);
                }
            }

            // Removing the target keeps a later back step from returning to the scene now being
            // opened; names already in the list are not added again or moved to the end.
            if (sceneList.Contains(sceneName)) 
            {
                sceneList.Remove(sceneName);
            }

            SceneManager.LoadScene(sceneName);
        }

        //Loads last set scene
        public static void LoadPreviousScene()
        {
            // For example, loading Shop from Menu leaves Menu in the list; going back loads Menu
            // and empties the list. With an empty list nothing happens.
            if (sceneList.Count > 0)
            {
                string sceneName = sceneList[sceneList.Count - 1];
                sceneList.Remove(sceneName);
                SceneManager.LoadScene(sceneName);

            }
        }
    }
}
