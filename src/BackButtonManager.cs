using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Selrolor.WelnoNex
{
    /// <summary>
    /// Runs the device back key: the last sub action pushed by an open popup or panel, else the
    /// scene's base action.
    /// </summary>
    public class BackButtonManager : MonoBehaviour
    {
        public static BackButtonManager Instance;

        /// <summary>Off while a screen slides, so the key is ignored mid-transition.</summary>
        public bool active = true;

        private Action baseAction;
        private readonly List<KeyValuePair<Action, bool>> subActions = new List<KeyValuePair<Action, bool>>();

        private void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
                DontDestroyOnLoad(gameObject);
                SceneManager.sceneLoaded += (scene, mode) => subActions.Clear();
            }
            else
            {
                Destroy(gameObject);
            }
        }

        private void Update()
        {
            if (active && Input.GetKeyDown(KeyCode.Escape))
            {
                UseLastAction();
            }
        }

        public void SetBaseBackAction(Action action)
        {
            baseAction = action;
        }

        /// <summary>
        /// A null action swallows the key while its owner is open. An action added with
        /// removedByOwner stays until its owner removes it; any other is taken off when the key
        /// runs it.
        /// </summary>
        public void AddSubBackAction(Action action, bool removedByOwner = false)
        {
            subActions.Add(new KeyValuePair<Action, bool>(action, removedByOwner));
        }

        public void RemoveLastAction()
        {
            if (subActions.Count > 0)
            {
                subActions.RemoveAt(subActions.Count - 1);
            }
        }

        public void UseLastAction()
        {
            if (subActions.Count == 0)
            {
                baseAction?.Invoke();
                return;
            }
            var last = subActions[subActions.Count - 1];
            if (last.Key != null && !last.Value)
            {
                subActions.RemoveAt(subActions.Count - 1);
            }
            last.Key?.Invoke();
        }
    }
}
