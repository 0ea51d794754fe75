using UnityEngine;
using UnityEngine.UI;

public class CuteCannonballAchievement : AchievementHandler 
{
	private AvatarController _AvatarRef;

	private void Start () 
	{
		FindObjectOfType<AvatarController>().OnJump += CuteCannonballAchievement_OnJump;
	}

	private void OnDestroy ()
	{
		AvatarController avatar = FindObjectOfType<AvatarController>();
		if(avatar != null)
			avatar.OnJump -= CuteCannonballAchievement_OnJump;
	}

	private void CuteCannonballAchievement_OnJump (Vector2 jumpForce)
	{
		if (jumpForce.y < -4000.0f) {
			UnlockAchievement ();
		}
	}
}
