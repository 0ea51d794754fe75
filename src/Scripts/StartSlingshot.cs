using UnityEngine;

[RequireComponent(typeof(AvatarController))]
public class StartSlingshot : MonoBehaviour
{
    /// <summary>
    /// Jump force per world unit of pull. Negative, so the avatar flies away from where it was pulled to.
    /// </summary>
    public float SlingshotPower;
    public bool Active;

    private AvatarController _AvatarController;
    private Collider2D _Collider;
    private bool _Pulling;

    void Start()
    {
        _AvatarController = GetComponent<AvatarController>();
        _Collider = GetComponent<Collider2D>();
    }

    void Update()
    {
        if (!Active || _AvatarController.Jumped || Input.touchCount == 0)
        {
            return;
        }

        Touch touch = Input.GetTouch(0);
        Vector2 touchPosition = Camera.main.ScreenToWorldPoint(touch.position);

        switch (touch.phase)
        {
            case TouchPhase.Began:
                _Pulling = IsOnAvatar(touchPosition);
                break;
            case TouchPhase.Ended:
                // Released on the avatar itself: nothing was pulled
                if (_Pulling && !IsOnAvatar(touchPosition))
                {
                    Vector2 pull = touchPosition - (Vector2)transform.position;
                    _AvatarController.Jump(pull * SlingshotPower);
                }
                _Pulling = false;
                break;
            case TouchPhase.Canceled:
                _Pulling = false;
                break;
        }
    }

    private bool IsOnAvatar(Vector2 worldPosition)
    {
        return _Collider.OverlapPoint(worldPosition);
    }
}
