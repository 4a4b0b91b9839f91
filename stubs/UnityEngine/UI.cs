// Stand-in for Unity's engine (not Unity's code): the UI button and scene loading that the scripts call.
using System;

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

        // The host clicks the button with onClick.Invoke().
        public class ButtonClickedEvent
        {
            Action listeners;
            public void AddListener(Action call) => listeners += call;
            public void Invoke() => listeners?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Hands the scene index to the host, which unloads the current scene and builds the asked-for one.
        public static void LoadSceneAsync(int sceneBuildIndex) => Host.RequestedScene = sceneBuildIndex;
    }
}
