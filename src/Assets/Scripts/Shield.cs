using UnityEngine;

[RequireComponent(typeof(AvatarController))]
public class Shield : MonoBehaviour
{
	private int _ShieldHits;

	void Start()
	{
		GetComponent<AvatarController>().OnJump += Shield_OnJump;
	}

	void OnDestroy()
	{
		AvatarController avatar = GetComponent<AvatarController>();
		if (avatar != null)
		{
			avatar.OnJump -= Shield_OnJump;
		}
	}

	void Shield_OnJump(Vector2 jumpForce)
	{
		PlayableAnimalList.Animal animal = FindObjectOfType<PlayableAnimalList>().GetAnimalByName(CustomPlayerPrefs.GetString("LastAvatar", string.Empty));
		_ShieldHits = animal.Shield;
	}

	/// <summary>
	/// Whether the hit is taken by the shield. Every shielded hit uses up one of the animal's shield hits.
	/// </summary>
	public bool IsDamageShielded()
	{
		if (_ShieldHits > 0)
		{
			_ShieldHits--;
			return true;
		}
		return false;
	}
}
