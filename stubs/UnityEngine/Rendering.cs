// Stand-in for Unity's camera, renderers, particles and sound device. Nothing is drawn or heard:
// the camera maps screen to world, renderers keep their settings, and audio keeps a record of what was played.
using System;

namespace UnityEngine
{
    // Orthographic: one world unit a screen pixel, centred on the camera's position.
    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(position.x - Screen.width / 2f + c.x, position.y - Screen.height / 2f + c.y, position.z + c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(position.x - c.x + Screen.width / 2f, position.y - c.y + Screen.height / 2f, position.z - c.z);
        }
    }

    // An object with an enabled renderer gets OnBecameInvisible when it leaves the camera's view.
    public class Renderer : Component
    {
        [NonSerialized] internal bool visible;

        public bool enabled = true;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class MeshRenderer : Renderer
    {
        public Material material;
    }

    public class LineRenderer : Renderer
    {
        public Color startColor;
        public Color endColor;
        public float startWidth;
        public float endWidth;
        public int numCapVertices;
        private Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class ParticleSystem : Component
    {
        internal float duration = 1;

        public MainModule main => new MainModule(this);

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration => system.duration;
        }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public void Play() => Engine.sounds.Add(clip.name);

        public void PlayOneShot(AudioClip clip) => Engine.sounds.Add(clip.name);
    }
}
