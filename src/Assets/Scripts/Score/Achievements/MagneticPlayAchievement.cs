using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MagneticPlayAchievement : AchievementHandler 
{
	#region Variables
	[SerializeField]
	private AvatarController _AvatarRef;
	#endregion


	#region MonoBehaviour methods
	private void Start () 
	{
		_AvatarRef.OnJump += _AvatarRef_OnJump;
	}

	private void OnDestroy()
	{
		_AvatarRef.OnJump -= _AvatarRef_OnJump;
	}

	private void _AvatarRef_OnJump (Vector2 jumpForce)
	{
		StartCoroutine(MagneticPlayAchievement_OnJump());
	}
	#endregion
	
	#region IEnumerators
	private IEnumerator MagneticPlayAchievement_OnJump()
	{
		yield return new WaitForSeconds(1.0f);
		if(_AvatarRef.GetComponentInChildren<CoinMagnet>() != null && _AvatarRef.GetComponentInChildren<CoinMagnet>().enabled)
		{
			UnlockAchievement();
		}
	}
	#endregion
}
