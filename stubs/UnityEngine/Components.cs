// Stand-in for Unity's engine API (UnityEngine): the built-in components and assets the game uses —
// Camera, AudioSource/AudioListener/AudioClip (nothing sounds; what plays is recorded), legacy
// Animation/AnimationClip (timed, nothing moves), Texture/Texture2D, Material, Shader, Mesh,
// Collider/MeshCollider, Ray, RaycastHit, LayerMask. Nothing draws.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (Object o in FindObjectsOfType(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        // Orthographic mapping: the screen's height spans 2 * orthographicSize world units around the
        // camera position; z is the distance from the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            // Camera rotation is ignored and the mapping is always orthographic, with the stub's
            // fixed Screen size. Unity applies the camera's full transform, and it uses a
            // perspective projection for a camera that is not orthographic.
            Vector3 c = transform.position;
            float k = 2f * orthographicSize / Screen.height;
            return new Vector3(c.x + (position.x - Screen.width / 2f) * k, c.y + (position.y - Screen.height / 2f) * k, c.z + position.z);
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        // Names of the clips played, in order (Play and PlayOneShot).
        public static readonly List<string> played = new List<string>();
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        private bool playing;
        private float endTime;

        // Audio runs in real time, not in scaled game time.
        public bool isPlaying => playing && clip != null && (loop || Time.realtimeSinceStartup < endTime);

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            played.Add(clip.name);
            playing = true;
            // The end time ignores pitch, so a source at pitch 2 still plays for the clip's full
            // length. In Unity it would finish in half the time.
            endTime = Time.realtimeSinceStartup + clip.length;
        }

        public void Stop() { playing = false; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null)
            {
                played.Add(clip.name);
            }
        }
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    // Legacy animation: a clip "plays" for its length in game time (0.5 s when its length is 0).
    public class Animation : Behaviour
    {
        public AnimationClip clip;
        [SerializeField]
        private AnimationClip[] clips = new AnimationClip[0];
        private readonly Dictionary<string, float> endTimes = new Dictionary<string, float>();

        public bool isPlaying
        {
            get
            {
                foreach (float end in endTimes.Values)
                {
                    if (Time.time < end)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public AnimationClip GetClip(string name)
        {
            if (clip != null && clip.name == name)
            {
                return clip;
            }
            foreach (AnimationClip c in clips)
            {
                if (c != null && c.name == name)
                {
                    return c;
                }
            }
            return null;
        }

        public bool Play() => clip != null && Play(clip.name);

        // Playing a clip stops the others, as Play's default mode does.
        public bool Play(string animation)
        {
            AnimationClip c = GetClip(animation);
            if (c == null)
            {
                return false;
            }
            endTimes.Clear();
            endTimes[animation] = Time.time + (c.length > 0f ? c.length : 0.5f);
            return true;
        }

        public void Stop() { endTimes.Clear(); }
        public void Stop(string name) { endTimes.Remove(name); }
    }

    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Texture2D : Texture
    {
        private Texture2D()
        {
        }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }

        // Packs the textures in rows into this texture (resized to powers of two, at most 2048 wide)
        // and returns each one's place in UV coordinates (0..1).
        public Rect[] PackTextures(Texture2D[] textures, int padding, int maximumAtlasSize = 2048)
        {
            int area = 0, widest = 1;
            foreach (Texture2D t in textures)
            {
                area += (t.width + padding) * (t.height + padding);
                widest = Math.Max(widest, t.width + padding);
            }
            // No pixels are copied and nothing is scaled down. When the textures don't fit within
            // maximumAtlasSize, the atlas grows taller, and a texture wider than the cap gets a UV
            // width above 1. Unity shrinks the textures to fit instead.
            int w = NextPow2(Math.Min(maximumAtlasSize, Math.Max(widest, (int)Math.Sqrt(area))));
            int x = 0, y = 0, rowHeight = 0;
            Rect[] px = new Rect[textures.Length];
            for (int i = 0; i < textures.Length; i++)
            {
                Texture2D t = textures[i];
                if (x > 0 && x + t.width > w)
                {
                    x = 0;
                    y += rowHeight + padding;
                    rowHeight = 0;
                }
                px[i] = new Rect(x, y, t.width, t.height);
                x += t.width + padding;
                rowHeight = Math.Max(rowHeight, t.height);
            }
            width = w;
            height = NextPow2(y + rowHeight);
            Rect[] uv = new Rect[px.Length];
            for (int i = 0; i < px.Length; i++)
            {
                uv[i] = new Rect(px[i].x / width, px[i].y / height, px[i].width / width, px[i].height / height);
            }
            return uv;
        }

        private static int NextPow2(int n)
        {
            int p = 1;
            while (p < n)
            {
                p *= 2;
            }
            return p;
        }

        // Reads the size from PNG or JPEG data; other data gives Unity's 8x8 "missing" texture.
        internal static Texture2D FromImage(byte[] data)
        {
            // Only the size is read; unlike Unity, the pixels are never decoded.
            Texture2D t = new Texture2D(8, 8);
            if (data == null)
            {
                return t;
            }
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == (byte)'P')
            {
                t.width = BigEndian(data, 16, 4);
                t.height = BigEndian(data, 20, 4);
            }
            else if (data.Length > 4 && data[0] == 0xFF && data[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < data.Length && data[i] == 0xFF)
                {
                    byte marker = data[i + 1];
                    if (marker >= 0xC0 && marker <= 0xC3)
                    {
                        t.height = BigEndian(data, i + 5, 2);
                        t.width = BigEndian(data, i + 7, 2);
                        break;
                    }
                    i += 2 + BigEndian(data, i + 2, 2);
                }
            }
            return t;
        }

        private static int BigEndian(byte[] d, int at, int count)
        {
            int v = 0;
            for (int i = 0; i < count; i++)
            {
                v = (v << 8) | d[at + i];
            }
            return v;
        }
    }

    public class Shader : Object
    {
        private static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();

        // A named placeholder, the same object for the same name.
        public static Shader Find(string name)
        {
            Shader s;
            // Unity gives null for a shader name it cannot find, but here any name yields a
            // shader, so a misspelt name goes unnoticed.
            if (!shaders.TryGetValue(name, out s))
            {
                s = new Shader();
                s.name = name;
                shaders[name] = s;
            }
            return s;
        }
    }

    public class Material : Object
    {
        public Shader shader;
        private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

        private Material()
        {
        }

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader == null ? "" : shader.name;
        }

        public Texture mainTexture { get => GetTexture("_MainTex"); set => SetTexture("_MainTex", value); }
        public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }

        public Texture GetTexture(string propertyName)
        {
            Texture t;
            return textures.TryGetValue(propertyName, out t) ? t : null;
        }
    }

    public class Mesh : Object
    {
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    /// <summary>
    /// Empty here; Unity's Ray carries an origin and a direction.
    /// </summary>
    public struct Ray
    {
    }

    /// <summary>
    /// Empty here; Unity's RaycastHit carries the hit point, normal, distance and collider.
    /// </summary>
    public struct RaycastHit
    {
    }

    public struct LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

        // Built-in layer names only; a name the project's layer settings would add gives -1.
        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(builtIn, layerName);
    }
}
