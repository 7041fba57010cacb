// Stand-ins for UnityEngine.Renderer, SpriteRenderer, Bounds, ParticleSystem and AudioSource:
// they keep their values; nothing is drawn or heard, but a played sound is recorded.
namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center;
        public Vector3 size;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;

        /// <summary>A unit square around the object, scaled with it.</summary>
        public Bounds bounds
        {
            get { return new Bounds { center = transform.position, size = transform.lossyScale }; }
        }
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
    }

    /// <summary>The main module's loop and duration; the particles themselves are not simulated.</summary>
    public class ParticleSystem : Component
    {
        public bool loop;
        public float duration = 1f;

        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool loop { get { return system.loop; } set { system.loop = value; } }
            public float duration { get { return system.duration; } set { system.duration = value; } }
        }

        public MainModule main
        {
            get { return new MainModule(this); }
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;

        public void PlayOneShot(AudioClip clip)
        {
            EngineLoop.Record("sound " + clip.name + " at " + volume);
        }
    }
}
