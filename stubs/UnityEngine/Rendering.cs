// Stand-in for Unity's rendering and sound: records of what the scripts set (sprites, colours, animator states, sounds), no output.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width = 1;
        public int height = 1;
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
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public Bounds bounds
        {
            get { return new Bounds(Vector3.zero, new Vector3(rect.width, rect.height, 0f)); }
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot);
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name)
        {
            return new Shader { name = name };
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Shader shader;
        public Texture mainTexture;

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            color = source.color;
            shader = source.shader;
        }

        public void SetColor(string name, Color value)
        {
            color = value;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material((Shader)null);
        public int sortingOrder;
        public string sortingLayerName = "Default";

        public Material[] materials
        {
            get { return new[] { material }; }
        }

        public Material sharedMaterial
        {
            get { return material; }
            set { material = value; }
        }

        public Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.one); }
        }

        public bool isVisible
        {
            get { return true; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public bool flipY;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1f;
        public float startWidth = 1f;
        public float endWidth;
        public Color startColor = Color.white;
        public Color endColor = Color.white;

        public void Clear()
        {
        }
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] Positions = new Vector3[2];
        public bool useWorldSpace = true;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public float startWidth = 1f;
        public float endWidth = 1f;

        public int positionCount
        {
            get { return Positions.Length; }
            set { System.Array.Resize(ref Positions, value); }
        }

        public void SetVertexCount(int count)
        {
            positionCount = count;
        }

        public void SetPosition(int index, Vector3 position)
        {
            Positions[index] = position;
        }

        public void SetPositions(Vector3[] positions)
        {
            Positions = (Vector3[])positions.Clone();
        }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public enum CameraClearFlags
    {
        Skybox = 1,
        SolidColor = 2,
        Depth = 3,
        Nothing = 4
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic = true;
        public Color backgroundColor = Color.black;
        public float fieldOfView = 60f;
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.SolidColor;

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public int pixelWidth
        {
            get { return Screen.width; }
        }

        public int pixelHeight
        {
            get { return Screen.height; }
        }

        float UnitsPerPixel
        {
            get { return orthographicSize * 2f / Screen.height; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width / 2f) * UnitsPerPixel, p.y + (position.y - Screen.height / 2f) * UnitsPerPixel, p.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3((position.x - p.x) / UnitsPerPixel + Screen.width / 2f, (position.y - p.y) / UnitsPerPixel + Screen.height / 2f, position.z - p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ScreenToViewportPoint(Vector3 position)
        {
            return new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);
        }
    }

    public class RuntimeAnimatorController : Object
    {
        public AnimationClip[] animationClips = new AnimationClip[0];
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public struct AnimatorStateInfo
    {
        internal string Name;
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }

        public bool IsName(string name)
        {
            return Name == name;
        }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        public string CurrentState = "";
        public List<string> Triggers = new List<string>();
        public Dictionary<string, bool> Bools = new Dictionary<string, bool>();
        public Dictionary<string, float> Floats = new Dictionary<string, float>();
        public Dictionary<string, int> Ints = new Dictionary<string, int>();

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
            CurrentState = name;
        }

        public void ResetTrigger(string name)
        {
            Triggers.Remove(name);
        }

        public void SetBool(string name, bool value)
        {
            Bools[name] = value;
        }

        public bool GetBool(string name)
        {
            bool value;
            return Bools.TryGetValue(name, out value) && value;
        }

        public void SetFloat(string name, float value)
        {
            Floats[name] = value;
        }

        public void SetInteger(string name, int value)
        {
            Ints[name] = value;
        }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }

        public void Play(string stateName, int layer, float normalizedTime)
        {
            CurrentState = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            CurrentState = stateName;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            AnimationClip clip = runtimeAnimatorController == null ? null : System.Array.Find(runtimeAnimatorController.animationClips, c => c.name == CurrentState);
            return new[] { new AnimatorClipInfo { clip = clip ?? new AnimationClip { name = CurrentState } } };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { Name = CurrentState, length = 1f, normalizedTime = 1f };
        }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public int PlayCount;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            PlayCount++;
            isPlaying = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayCount++;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            PlayCount++;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
        public int sortingOrder;
        public float scaleFactor = 1f;
        public bool overrideSorting;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
