/*
 * Scores a single pickup on its first trigger contact with a "Player"-tagged collider. It updates
 * the shared combo state on the scene's ScoreTracker, then either credits currency to the
 * CoinOwner or counts a star. A static cache records whether the store inventory holds the
 * double-gold item. When it does, coins show the double sprite and send the double-collection
 * message.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	public event CoinPickupEventHandler OnCoinPickup;

	private bool _Enabled;
	public int ScoreValue = 10;
	public int CoinIndex;
	public PickupType Pickup;
	private static ScoreTracker _ScoreTracker;

	public GameObject CollectIndicatorPrefab;
	public AudioClip EnteredAudio;
	public Sprite DoubleCoinSprite;
	[SerializeField]
	private UnityEngine.UI.Image CoinSpriteRef;

	/// <summary>
	/// Stays false until the store is initialized, so DoubleCoin re-queries on each access until
	/// then; clearing it forces a fresh inventory check.
	/// </summary>
	public static bool DoubleChecked;
	private static bool _DoubleCoin;
	private static bool DoubleCoin {
		get {
			if (!DoubleChecked && Soomla.Store.SoomlaStore.Initialized)
			{
				if (Soomla.Store.StoreInventory.GetItemBalance ("double_gold_id") > 0)
				{
					_DoubleCoin = true;
				}
				else
				{
					_DoubleCoin = false;
				}

				DoubleChecked = true;
			}

			return _DoubleCoin;
		}
	}

	void Start ()
	{
		if (_ScoreTracker == null)
		{
			_ScoreTracker = FindObjectOfType<ScoreTracker> ();
		}

		_Enabled = true;
		Animator anim = GetComponent<Animator> ();
		if (anim != null)
		{
			Destroy (anim, 0.35f);
		}

		if (DoubleCoin && CoinSpriteRef != null)
		{
			CoinSpriteRef.sprite = DoubleCoinSprite;
		}
	}

	void OnTriggerEnter2D (Collider2D coll)
	{
		if (_ScoreTracker != null && coll.gameObject.tag == "Player")
		{
			if (_Enabled)
			{
				_Enabled = false;

				if (EnteredAudio)
				{
					AudioSource source = GetComponent<AudioSource> ();
					// Consecutive or backward indices keep the combo: LastCoinIndex 3 and
					// CoinIndex 4 give 1 and extend it, while CoinIndex 6 gives 3 and resets it.
					if (CoinIndex - _ScoreTracker.LastCoinIndex <= 1)
					{
						_ScoreTracker.CoinCombo += 1;
						// Combo 5 adds 5^1.4 × 0.01 ≈ 0.095 to this coin's pitch.
						source.pitch += Mathf.Pow (_ScoreTracker.CoinCombo, 1.4f) * 0.01f;

						if (OnCoinPickup != null)
						{
							OnCoinPickup ();
						}
					}
					else
					{
						_ScoreTracker.CoinCombo = 0;
					}

					if (Pickup == PickupType.STAR)
					{
						_ScoreTracker.StarCombo += 1;
					}
					else
					{
						CoinOwner owner = FindObjectOfType<CoinOwner> ();

						if (owner != null)
						{
							if (DoubleCoin)
							{
								owner.SendMessage ("OnDoubleCoinCollected", SendMessageOptions.DontRequireReceiver);
							}
							else
							{
								owner.SendMessage ("OnCoinCollected", SendMessageOptions.DontRequireReceiver);
							}
						}
					}

					_ScoreTracker.LastCoinIndex = CoinIndex;

					source.PlayOneShot (EnteredAudio);

					this.GetComponentInChildren<Canvas> ().enabled = false;
					_ScoreTracker.AddSpecialPoints (ScoreValue * _ScoreTracker.CurrentCombo);

					// The delay lets the one-shot sound finish on this object's AudioSource before
					// it is destroyed.
					Destroy (this.gameObject, 1f);

					this.enabled = false;
				}
				else
				{
					// Without an entry sound the coin skips combo, currency and multiplier
					// handling and gives only its base value.
					_ScoreTracker.AddSpecialPoints (ScoreValue);
					Destroy (this.gameObject);
				}
			}
		}
	}
}
