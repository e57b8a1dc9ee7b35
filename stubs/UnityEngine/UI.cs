// A stand-in of the Unity engine's UI, for running the game's scripts here. Nothing is drawn: the
// host reads what the scripts set. Only what the scripts and the example call.
namespace UnityEngine {
    public class CanvasRenderer {
        private float alpha = 1;

        public void SetAlpha(float alpha) {
            this.alpha = alpha;
        }

        public float GetAlpha() {
            return alpha;
        }
    }
}

namespace UnityEngine.UI {
    public class Graphic : Behaviour {
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();

        /// <summary>The fade is over at once: it ends at the given alpha.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) {
            canvasRenderer.SetAlpha(alpha);
        }
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Image : Graphic {
        public Sprite sprite;
    }
}
