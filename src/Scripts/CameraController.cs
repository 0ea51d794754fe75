/*
 * Moves the camera vertically through a state machine. After the level generator reports the level
 * is built, the camera glides to the target in TRACK and then holds in JUMP. The avatar's OnJump
 * switches it to FOLLOW, and once it sinks to the level floor it locks in STAY. Both event
 * subscriptions remove themselves after firing once. Start also sets the global audio volume from
 * the Mute pref and places the side borders for the screen shape, and camera shake applies only
 * while following.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{

    public Transform Target;
    public float FollowSpeed;
    public Vector3 FollowOffset;
    public float WaitingOffset;
    public float TrackSpeed = 2f;
    public CameraState State = CameraState.FOLLOW;

    private AvatarController _AvatarController;
    public LevelGenerator LevelGenerator;
    float yStart;
    public float TranslateSpeed;

    public Collider2D LeftBorder, RightBorder;
    public UnityEngine.UI.Text LoadingIndicatorRef;


    void Start()
    {
        // Mute 1 gives volume 0; Mute 0 gives full volume.
        AudioListener.volume = 1 - CustomPlayerPrefs.GetInt("Mute", 0);
        _AvatarController = FindObjectOfType<AvatarController>();
        _AvatarController.OnJump += OnJump;
        AdjustBorders();
        InitLevelGenerator();
    }

    void OnDestroy()
    {
        if (_AvatarController != null) _AvatarController.OnJump -= OnJump;
        LevelGenerator.OnLevelGenerated -= LevelGenerator_OnLevelGenerated;
    }

    private void InitLevelGenerator()
    {
        LevelGenerator = FindObjectOfType<LevelGenerator>();
        LevelGenerator.OnLevelGenerated += LevelGenerator_OnLevelGenerated;
    }

    void LevelGenerator_OnLevelGenerated(LevelGenerator source)
    {
        State = CameraState.TRACK;
        LevelGenerator.OnLevelGenerated -= LevelGenerator_OnLevelGenerated;
    }

    private void AdjustBorders()
    {
        float ratio = 1f * Screen.width / Screen.height;
        // Screens within 0.05 of a 0.75 width-to-height ratio, such as 1536 by 2048, get borders
        // at ±42; others get ±35.
        if (Mathf.Abs(ratio - .75f) < 0.05f)
        {
            LeftBorder.transform.position = new Vector3(42, 0, 0);
            RightBorder.transform.position = new Vector3(-42, 0, 0);
        }
        else
        {
            LeftBorder.transform.position = new Vector3(35, 0, 0);
            RightBorder.transform.position = new Vector3(-35, 0, 0);
        }
    }

    private void OnJump(Vector2 jumpForce)
    {
        State = CameraState.FOLLOW;
        if (LoadingIndicatorRef != null)
        {
            Destroy(LoadingIndicatorRef.gameObject);
        }
        _AvatarController.OnJump -= OnJump;
    }


    void LateUpdate()
    {
        HandleState();

    }

    void HandleState()
    {
        if (LevelGenerator == null) return;
        switch (State)
        {
            case CameraState.LOAD:
                transform.position = new Vector3(transform.position.x, Target.position.y + WaitingOffset,
                    transform.position.z);
                break;
            // Lerping by Time.deltaTime × TrackSpeed closes a share of the gap each frame: at 60
            // fps and speed 2, about 3.3%.
            case CameraState.TRACK:
                transform.position = new Vector3(transform.position.x,
                    Mathf.Lerp(transform.position.y, Target.position.y + FollowOffset.y, Time.deltaTime * TrackSpeed),
                    transform.position.z);
                // d is signed, so the switch to JUMP also happens whenever the camera is anywhere
                // below the aim point.
                float d = transform.position.y - (Target.position.y + FollowOffset.y);
                if (d < .5f)
                {
                    State = CameraState.JUMP;
                    if (LoadingIndicatorRef != null)
                    {
                        Destroy(LoadingIndicatorRef.gameObject);
                    }
                }
                break;
            case CameraState.JUMP:
                break;
            case CameraState.FOLLOW:
                transform.position = new Vector3(transform.position.x,
                    Mathf.Lerp(transform.position.y, Target.position.y + FollowOffset.y, Time.deltaTime * FollowSpeed),
                    transform.position.z);
                // The floor is LevelHeight × -100.5 + 45: with LevelHeight 3 that is -256.5, where
                // the camera snaps, centres at x 0 and stops moving.
                if (transform.position.y < LevelGenerator.LevelHeight * -100.5f + 45f)
                {
                    transform.position = new Vector3(0, LevelGenerator.LevelHeight * -100.5f + 45f, -10f);
                    State = CameraState.STAY;
                }
                HandleCameraShake();
                break;
            case CameraState.STAY:
                break;
        }
    }

    private float _ShakeAmplitude;
    private Vector3 _ShakeVector;
    void HandleCameraShake()
    {
        // Each frame adds a fresh random offset of up to the amplitude; offsets build up until
        // StopCameraShake re-centres x.
        if (_ShakeAmplitude > 0.01)
        {
            _ShakeVector = Random.insideUnitSphere;
            transform.Translate(_ShakeVector * _ShakeAmplitude);
        }
    }

    public void ShakeCamera(float amplitude, float time)
    {
        _ShakeAmplitude = amplitude;
        _ShakeVector = Random.insideUnitSphere;
        // Shaking ends after time seconds, when StopCameraShake sets x back to 0 and z to -10.
        Invoke("StopCameraShake", time);
    }

    public void StopCameraShake()
    {
        _ShakeAmplitude = 0f;
        transform.position = new Vector3(0f, transform.position.y, -10f);
    }
}
