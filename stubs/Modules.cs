// Stand-in for the Unity engine's modules (UnityEngine.UI, .SceneManagement, .AI, .Playables,
// .Sprites): the UI components hold their values, scene loads go through the host, a NavMeshAgent
// walks on flat ground at y = 0, and a PlayableDirector only keeps its state.
using System.Linq;

namespace UnityEngine.UI
{
    public class CanvasRenderer
    {
        float alpha = 1f;
        public void SetAlpha(float value) => alpha = value;
        public float GetAlpha() => alpha;
    }

    public class Graphic : Behaviour
    {
        public CanvasRenderer canvasRenderer { get; private set; } = new CanvasRenderer();
        float fadeFrom, fadeTo, fadeTime, fadeDuration;

        /// <summary>Fades the canvas alpha to the target over the duration, in game time.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            // The ignoreTimeScale argument is never read: the fade always advances by the
            // deltaTime that Tick is given, while Unity's fade runs on unscaled time when it is
            // true.
            fadeFrom = canvasRenderer.GetAlpha();
            fadeTo = alpha;
            fadeTime = 0;
            fadeDuration = duration;
            if (duration <= 0) canvasRenderer.SetAlpha(alpha);
        }

        internal override void Tick(float deltaTime)
        {
            if (fadeTime >= fadeDuration) return;
            fadeTime += deltaTime;
            canvasRenderer.SetAlpha(Mathf.Lerp(fadeFrom, fadeTo, fadeTime / fadeDuration));
        }

        internal override void ResetCopy() => canvasRenderer = new CanvasRenderer();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public float fillAmount = 1f;
        public Sprite sprite;
    }

    public class Slider : Behaviour
    {
        public float value = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { Host.RequestLoad(sceneBuildIndex); return new AsyncOperation(); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { Host.RequestLoad(sceneName); return new AsyncOperation(); }
        public static void LoadScene(string sceneName) => Host.RequestLoad(sceneName);
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        /// <summary>The walkable ground is flat at y = 0: the nearest point is straight below or above.</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            bool found = System.Math.Abs(sourcePosition.y) <= maxDistance;
            hit = new NavMeshHit { position = found ? new Vector3(sourcePosition.x, 0, sourcePosition.z) : Vector3.zero };
            return found;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        /// <summary>
        /// The path is ready at once here: pathPending is always false and SetDestination always
        /// returns true, unlike Unity, where a path can take frames to compute and SetDestination
        /// can fail.
        /// </summary>
        public bool pathPending => false;
        public Vector3 destination { get; set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            NavMesh.SamplePosition(target, out NavMeshHit hit, float.MaxValue, -1);
            destination = hit.position;
            hasPath = true;
            return true;
        }

        Vector3 Remaining => hasPath ? destination - new Vector3(transform.position.x, 0, transform.position.z) : Vector3.zero;

        public Vector3 desiredVelocity => Remaining.magnitude > stoppingDistance ? Remaining.normalized * speed : Vector3.zero;

        internal override void Tick(float deltaTime)
        {
            if (!enabled || !hasPath) return;
            Vector3 step = Remaining.magnitude <= speed * deltaTime ? Remaining : Remaining.normalized * speed * deltaTime;
            transform.position += step;
            if (step.magnitude > 1e-5f) transform.rotation = Quaternion.LookRotation(step);
        }
    }
}

namespace UnityEngine.Playables
{
    public enum PlayState { Paused, Playing }

    public class PlayableDirector : Behaviour
    {
        public PlayState state = PlayState.Playing;
        public void Pause() => state = PlayState.Paused;
    }
}

namespace UnityEngine.Sprites
{
    public static class DataUtility { }
}
