// Stand-in for Unity's rendering and sound: records of what the scripts set (sprites, colours, animator states, sounds), no output.
namespace UnityEngine
{
    public class Texture2D : Object
    {
        public Texture2D(int width, int height)
        {
        }
    }

    public class Sprite : Object
    {
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { name = texture.name };
        }
    }

    public class Shader : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material(Shader shader)
        {
        }

        public void SetColor(string name, Color value)
        {
            color = value;
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material((Shader)null);

        public Material[] materials
        {
            get { return new[] { material }; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class TrailRenderer : Renderer
    {
        public float time = 1f;
    }

    public class LineRenderer : Renderer
    {
        public Vector3[] Positions = new Vector3[2];
        public bool useWorldSpace = true;

        public void SetVertexCount(int count)
        {
            System.Array.Resize(ref Positions, count);
        }

        public void SetPosition(int index, Vector3 position)
        {
            Positions[index] = position;
        }

        public void SetWidth(float start, float end)
        {
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public Color backgroundColor = Color.black;

        public static Camera main
        {
            get
            {
                GameObject tagged = GameObject.FindGameObjectWithTag("MainCamera");
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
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
    }

    public class RuntimeAnimatorController : Object
    {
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

        public void SetTrigger(string name)
        {
            CurrentState = name;
        }

        public void SetBool(string name, bool value)
        {
        }

        public void Play(string stateName)
        {
            CurrentState = stateName;
        }

        public void CrossFade(string stateName, float transitionDuration)
        {
            CurrentState = stateName;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return new[] { new AnimatorClipInfo { clip = new AnimationClip { name = CurrentState } } };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { Name = CurrentState };
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public int PlayCount;

        public void Play()
        {
            PlayCount++;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayCount++;
        }

        public void Stop()
        {
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
    }

    public class Canvas : Behaviour
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
