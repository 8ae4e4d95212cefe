// Stand-in for the Unity engine's UI and scene modules (UnityEngine.UI, UnityEngine.SceneManagement):
// images and texts as plain state, and scene loading that keeps only what DontDestroyOnLoad kept.
// The scenes' contents are engine assets; the host builds them after LoadScene.
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => (RectTransform)transform;
    }

    public class Image : Graphic
    {
        private float _fillAmount = 1f;
        public Sprite sprite;

        /// <summary>Clamped to 0..1, as the engine does.</summary>
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;

        public static Scene GetActiveScene() => active;

        /// <summary>Destroys every object that DontDestroyOnLoad did not keep and makes the scene active.</summary>
        public static void LoadScene(string sceneName)
        {
            foreach (var go in Host.objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.Destroy(go);
            active = new Scene { name = sceneName };
        }
    }
}
