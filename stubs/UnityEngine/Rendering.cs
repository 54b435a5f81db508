// Stand-in for Unity's rendering, audio, animation and physics components (no engine here): plain state holders.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Rendering, audio, animation and physics types here only hold their values: nothing draws,
    /// plays, animates or collides.
    /// </summary>
    public class Shader : Object
    {
    }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_properties = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Shader shader { get; set; }

        public Color color
        {
            get { return GetColor("_Color"); }
            set { SetColor("_Color", value); }
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public Color GetColor(string propertyName)
        {
            return m_properties.TryGetValue(propertyName, out object v) && v is Color c ? c : Color.white;
        }

        public void SetColor(string propertyName, Color value)
        {
            m_properties[propertyName] = value;
        }

        public void SetFloat(string propertyName, float value)
        {
            m_properties[propertyName] = value;
        }

        public Texture GetTexture(string propertyName)
        {
            return m_properties.TryGetValue(propertyName, out object v) ? v as Texture : null;
        }

        public void SetTexture(string propertyName, Texture value)
        {
            m_properties[propertyName] = value;
        }
    }

    public class Renderer : Component
    {
        private Material[] m_materials;

        public Material material
        {
            get { return materials[0]; }
            set { m_materials = new[] { value }; }
        }

        public Material[] materials
        {
            get
            {
                if (m_materials == null || m_materials.Length == 0)
                {
                    m_materials = new[] { new Material((Shader)null) };
                }
                return m_materials;
            }
            set { m_materials = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        /// <summary>The first live, enabled camera tagged MainCamera (none unless a host makes one).</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Engine.FindLive(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// The screen position is ignored. Every ray starts at the camera and points along its
        /// forward axis, unlike Unity's ray through that pixel.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(transform.position, transform.forward);
        }

        /// <summary>
        /// Gives the point back unchanged, where Unity converts screen coordinates to world space.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }

        /// <summary>
        /// Also gives the point back unchanged, where Unity projects a world point to screen
        /// pixels.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class BoxCollider : Collider
    {
    }

    public static class Physics
    {
        /// <summary>
        /// Always misses and leaves a default hit, whatever the ray.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;

        public void Play()
        {
        }

        public void PlayOneShot(AudioClip oneShotClip)
        {
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value)
        {
        }
    }
}
