// Stand-in for Unity's built-in components: Camera, Canvas, CanvasGroup, SpriteRenderer, and the Animator with a
// placeholder clip.
using System.Text;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        // The enabled camera tagged "MainCamera", or null when there is none.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Scene.AllInHierarchyOrder())
                {
                    if (go.CompareTag("MainCamera") && go.activeInHierarchy)
                    {
                        foreach (Component c in go.components)
                        {
                            if (c is Camera cam && cam.enabled)
                            {
                                return cam;
                            }
                        }
                    }
                }
                return null;
            }
        }

        // Orthographic projection, camera looking down +z.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(d.x / (2 * orthographicSize * aspect) + 0.5f, d.y / (2 * orthographicSize) + 0.5f, d.z);
        }
    }

    public sealed class Canvas : Behaviour
    {
        public int sortingOrder { get; set; }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;

        public bool interactable { get; set; } = true;
    }

    public class Renderer : Component
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    public struct AnimatorStateInfo
    {
        private readonly int nameHash;
        private readonly float normalized;
        private readonly float clipLength;

        internal AnimatorStateInfo(int nameHash, float normalized, float clipLength)
        {
            this.nameHash = nameHash;
            this.normalized = normalized;
            this.clipLength = clipLength;
        }

        public int shortNameHash
        {
            get { return nameHash; }
        }

        public float normalizedTime
        {
            get { return normalized; }
        }

        public bool IsName(string name)
        {
            return Animator.StringToHash(name) == nameHash || Animator.StringToHash("Base Layer." + name) == nameHash;
        }
    }

    // Every state plays one placeholder clip of ClipLength seconds. Enabling the animator on an active object (adding it,
    // activating the object) plays the default state;
    // SetTrigger/Play play the state named by the trigger. When the clip ends (on a later frame) the object gets
    // SendMessage("AnimationFinished"), the clip's end event.
    public class Animator : Behaviour
    {
        internal const float ClipLength = 0.2f;
        internal static readonly int DefaultState = StringToHash("Default");

        private int stateHash;
        private float stateStart;
        private bool playing;

        public static int StringToHash(string name)
        {
            return (int)ImageConversion.Crc32(Encoding.UTF8.GetBytes(name));
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(stateHash, (Time.time - stateStart) / ClipLength, ClipLength);
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public void SetTrigger(int id)
        {
            Play(id);
        }

        public void Play(int stateNameHash)
        {
            stateHash = stateNameHash;
            stateStart = Time.time;
            playing = true;
        }

        private void OnEnable()
        {
            Play(DefaultState);
        }

        private void OnDisable()
        {
            playing = false;
        }

        private void Update()
        {
            if (playing && Time.time - stateStart >= ClipLength)
            {
                playing = false;
                gameObject.SendMessage("AnimationFinished", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
