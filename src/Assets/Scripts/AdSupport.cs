using UnityEngine;

public class AdSupport : MonoBehaviour
{
	[SerializeField]
	private float _PriceMultiplier = 1f;

	/// <summary>
	/// The multiplier of the coin prices shown in the game, set on the scene's AdSupport; 1 without one.
	/// </summary>
	public static float PriceMultiplier()
	{
		AdSupport adSupport = FindObjectOfType<AdSupport>();
		if (adSupport == null)
		{
			return 1f;
		}
		return adSupport._PriceMultiplier;
	}
}
