// Stand-in for Unity's art, sound, animation and physics components. Nothing is drawn, played or
// simulated: art and sound are named placeholders with a size, components hold their values,
// and a physics query hits nothing.
using System;

namespace UnityEngine
{
    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public enum TextureFormat
    {
        RGBA32 = 4,
        ARGB32 = 5
    }

    public class Texture2D : Texture
    {
        private byte[] data = new byte[0];

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height)
        {
        }

        /// <summary>Reads the screen into the texture: nothing is drawn here, so it stays blank.</summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
        }

        /// <summary>
        /// Returns the bytes last given to LoadImage, or an empty array; Unity encodes the
        /// texture's pixels as PNG.
        /// </summary>
        public byte[] EncodeToPNG() => data;

        public bool LoadImage(byte[] bytes)
        {
            // Keeps the bytes as they are and leaves width and height unchanged; Unity decodes the
            // image, resizes the texture to it and returns false for data it can't decode.
            data = bytes ?? new byte[0];
            return data.Length > 0;
        }

        public void Apply()
        {
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => Create(texture, rect, pivot, 100f);

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) =>
            new Sprite { texture = texture, rect = rect, name = texture == null ? "sprite" : texture.name };
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Material source)
        {
            if (source != null) color = source.color;
        }

        public void SetFloat(int nameID, float value)
        {
        }

        public void SetFloat(string name, float value)
        {
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectOfType<Camera>();

        /// <summary>
        /// Maps world x and z to screen x and y at a fixed 100 pixels per unit around the screen
        /// centre and ignores the camera's transform; Unity projects through the camera's position
        /// and projection.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) => new Vector3(position.x * 100f + Screen.width / 2f, position.z * 100f + Screen.height / 2f, position.y);

        public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3((position.x - Screen.width / 2f) / 100f, position.z, (position.y - Screen.height / 2f) / 100f);
    }

    public class Animator : Behaviour
    {
        public void SetTrigger(string name)
        {
        }

        public void SetBool(string name, bool value)
        {
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public Color startColor = Color.white;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public float panStereo;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;

        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
    }

    public static class Physics
    {
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            return false;
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
    }
}
