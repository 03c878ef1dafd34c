// Stand-in for the Unity engine (see the README): the UI controls, scene loading, and the two
// namespaces that src/ only names in `using` lines.
using System;

namespace UnityEngine.UI {
    public class Text : Component {
        public string text = "";
    }

    public class InputField : Component {
        public string text = "";
    }

    public class Slider : Component {
        public float value;
    }

    public class Toggle : Component {
        public bool isOn;
    }

    public class Image : Component {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>Its image is the Image on the same object.</summary>
    public class Button : Component {
        public Image image => GetComponent<Image>();
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        /// <summary>At the end of the frame the scene is emptied and the registered one is built.</summary>
        public static void LoadScene(string sceneName) {
            if (!EngineHost.scenes.ContainsKey(sceneName)) {
                throw new ArgumentException($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            }
            EngineHost.sceneToLoad = sceneName;
        }
    }
}

namespace TMPro {
    internal class Placeholder { }
}

namespace UnityEngine.EventSystems {
    internal class Placeholder { }
}
