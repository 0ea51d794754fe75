using UnityEngine;

public class HideAfterJump : MonoBehaviour
{
    void Start()
    {
        FindObjectOfType<AvatarController>().OnJump += HideAfterJump_OnJump;
    }

    void OnDestroy()
    {
        UnsubscribeFromJump();
    }

    void HideAfterJump_OnJump(Vector2 jumpForce)
    { gameObject.SetActive(false);
        UnsubscribeFromJump();
    }

    void UnsubscribeFromJump()
    {
        AvatarController AvatarRef = FindObjectOfType<AvatarController>();
        if (AvatarRef != null)
        {
            AvatarRef.OnJump -= HideAfterJump_OnJump;
        }
    }
}
