/*
 * Keeps the player's currency count in one scene instance reached through static members. Every
 * write through Coins clamps at zero, notifies OnCoinAmountChanged listeners and saves the value
 * under "Coins". Awake loads the saved amount, and pickups arrive by SendMessage. Once the store
 * is initialized, balance changes of its coin currency add their amountAdded.
 */
using UnityEngine;
using Soomla.Store;

public class CoinOwner : MonoBehaviour {

	public delegate void CoinAmountChangedHandler (int newAmount, CoinOwner owner);

	private static CoinOwner _Istance;

	public static event CoinAmountChangedHandler OnCoinAmountChanged;

	private static CoinOwner Instance {
		get {
			if (_Istance == null)
			{
				// Falls back to a scene search when Start has not yet stored an instance, as when
				// Awake writes Coins.
				_Istance = GameObject.FindObjectOfType<CoinOwner> ();
			}
			return _Istance;
		}
		set {
			_Istance = value;
		}
	}
	
	private int _Coins;
	
	public static int Coins {
		get {
			return Instance._Coins;
		}
		set {
			Instance._Coins = Mathf.Clamp (value, 0, int.MaxValue);
			if (OnCoinAmountChanged != null)
			{
				OnCoinAmountChanged (Instance._Coins, Instance);
			}

			CustomPlayerPrefs.SetEntry ("Coins", Instance._Coins);
		}
	}

	public static string FormattedCoins {
		get {
			// 1234567 becomes "1 234 567" under a culture that groups digits with commas.
			return string.Format ("{0:n0}", Coins).Replace(",", " ");
		}
	}

	void Start () {
		if (_Istance == null)
		{
			_Istance = this;
		}

		if (SoomlaStore.Initialized)
		{
			InitSoomla ();
		}
		else
		{
			StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		}
	}

	void OnDestroy () {
		StoreEvents.OnSoomlaStoreInitialized -= onSoomlaStoreInitialized;
		StoreEvents.OnCurrencyBalanceChanged -= onCurrencyBalanceChanged;
	}

	void Awake ()
	{
		Coins = CustomPlayerPrefs.GetInt ("Coins", 0);
	}

	void onSoomlaStoreInitialized ()
	{
		InitSoomla ();
	}

	void InitSoomla ()
	{
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;
	}

	void onCurrencyBalanceChanged (VirtualCurrency virtualCurrency, int balance, int amountAdded) {
		if (virtualCurrency.ID == "coin_currency_id")
		{
			Coins += amountAdded;
		}
	}

	void OnCoinCollected ()
	{
		Coins += 1;
	}

	void OnDoubleCoinCollected ()
	{
		Coins += 2;
	}
}
