/*
 * Pulls coins toward the avatar once a jump has started. The parent AvatarController's jump event
 * calls InitializeMagnet. That call keeps this object active only for a rolled magnet bonus or one
 * particular saved avatar, then sizes the trigger and resets the tracked-coin list. Each coin
 * entering the trigger afterwards gets one coroutine that moves it toward this object until the
 * coin is destroyed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent (typeof (CircleCollider2D))]
public class CoinMagnet : MonoBehaviour {

	[SerializeField]
	private float _MagnetRadius = 1;
	[SerializeField]
	private float _MagnetStrength = 5;
	[SerializeField]
	private float _MagnetAcceleration = 1;
	private CircleCollider2D _Collider;
	private AvatarController _Controller;

	private List<int> _CoinHashes;

	// Use this for initialization
	void Start () {
		GetComponentInParent<AvatarController> ().OnJump += CoinMagnet_OnJump;
	}

	void OnDestroy ()
	{
		if (GetComponentInParent<AvatarController> () != null)
		{
			GetComponentInParent<AvatarController> ().OnJump -= CoinMagnet_OnJump;
		}
	}

	void CoinMagnet_OnJump (Vector2 jumpForce)
	{
		InitializeMagnet ();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other != null && _Controller != null && _Controller.Jumped)
		{
			Coin coin = other.GetComponent<Coin> ();
			if (coin != null)
			{
				int coinHash = coin.GetHashCode ();
				// The hash list stops a coin that re-enters the trigger from getting a second
				// coroutine.
				if (!_CoinHashes.Contains (coinHash))
				{
					_CoinHashes.Add (coinHash);
					StartCoroutine (MoveCoinToAvatar (coin.transform));
				}
			}
		}
	}

	public void InitializeMagnet () {
		Bonuswheel.Bonuses bonus = (Bonuswheel.Bonuses)CustomPlayerPrefs.GetInt("RolledBonus", (int)Bonuswheel.Bonuses.NONE);

		if (bonus == Bonuswheel.Bonuses.MAGNET)
		{
			this.gameObject.SetActive(true);
			Bonuswheel.ResetBonus();
		}
		else
		{
			if (CustomPlayerPrefs.GetString("LastAvatar", "") != "marko")
			{
				this.gameObject.SetActive (false);
				return;
			}

			this.gameObject.SetActive (true);
		}

		_Controller = GetComponentInParent<AvatarController> ();
		_Collider = GetComponent<CircleCollider2D>();
		// A _MagnetRadius of 1 gives a trigger radius of 8.5.
		_Collider.radius = 8.5f * _MagnetRadius;
		_CoinHashes = new List<int> ();
	}

	IEnumerator MoveCoinToAvatar (Transform CoinTrans) {
		float speed = _MagnetStrength;
		while (CoinTrans != null) {
			CoinTrans.Translate ((transform.position - CoinTrans.position).normalized * speed * Time.deltaTime);
			// Speed grows linearly: with strength 5 and acceleration 1 a coin moves at about 6
			// units per second after one second.
			speed += _MagnetAcceleration * Time.deltaTime;
			yield return new WaitForEndOfFrame ();
		}
	}
}
