/*
 * Runs a horizontally scrolling carousel of selectable animal avatars on a Canvas and keeps the
 * selection in CustomPlayerPrefs. InitAnimalRows builds one representation per sorted animal, one
 * third of the screen width apart, and records each one's offset. OnScrollRectMoved then places,
 * scales and fades every child relative to a helper transform and picks the child nearest the
 * centre as the selection. Soomla store events, ownership changes and focus changes trigger either
 * a rebuild or a lighter refresh, each followed by a scroll back to the remembered animal. On the
 * first store start it grants the starter animal and starting coins. It also posts pending social
 * actions to a web service, and an action confirmed there unlocks the animal whose
 * SpecialCondition names it.
 */
using System.Collections;
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class AnimalSelectorGUI : MonoBehaviour
{
	[SerializeField]
	private AnimalSortingData SortBy;

	[SerializeField]
	private bool _SubscribeToStoreEvents = true;

	[SerializeField]
	private bool _HideOwnedAndSpecial;

	[SerializeField]
	private SettingsUI _SettingsUI;

	[SerializeField]
	private GameObject _AnimalRepresentationPrefab;

	/// <summary>
	/// Maps each carousel child to its horizontal offset (index × Screen.width / 3).
	/// OnScrollRectMoved looks up every child of _AnimalHolder here, so each child must get an
	/// entry when it is created.
	/// </summary>
	private Dictionary<GameObject, float> _InstantiatedButtons = new Dictionary<GameObject, float>();

	/// <summary>
	/// Collider object hit when the current touch began; CheckInput compares it with the object hit
	/// when the touch ends.
	/// </summary>
	private GameObject _TouchObject;

	private Canvas _Canvas;

	private AvatarController _Controller;

	private static bool _AlreadyHasAnimalSelector = false;

	/// <summary>
	/// Stops a second ownership-change subscription when Start runs again through OnLevelWasLoaded.
	/// </summary>
	private bool _AlreadySubscribed = false;

	/// <summary>
	/// Animals in carousel order, matching the first children of _AnimalHolder; future
	/// representations come after them and have no entry here.
	/// </summary>
	[SerializeField]
	private List<PlayableAnimalList.Animal> _AnimalsRepresented;

	/// <summary>
	/// Its x position anchors the carousel: each child is placed at this x plus its offset from
	/// _InstantiatedButtons.
	/// </summary>
	[SerializeField]
	private RectTransform _ScrollRectHelper;

	[SerializeField]
	private RectTransform _AnimalHolder;

	[SerializeField]
	private Text _CoinText;

	[SerializeField]
	private Image _LoadCloak;

	[SerializeField]
	private int _SelectedAnimalIndex = 1;

	/// <summary>
	/// Placeholder prefabs appended after the real animals unless owned and special animals are
	/// hidden.
	/// </summary>
	[SerializeField]
	private GameObject[] _FutureRepresentations;

	/// <summary>
	/// Cache only; the LastAvailableAnimalIndex getter reloads it from preferences on every read.
	/// </summary>
	public int _LastAvailableAnimalIndex = 1;

	[SerializeField]
	private Button _CloseButton;

	[SerializeField]
	private Canvas _IntroHelp;

	[SerializeField]
	private Text _OwnedProgress;

	[SerializeField]
	private AnimalOwner _AnimalOwnerRef;

	/// <summary>
	/// One-shot flag: OnEnable clears it and starts LateInit.
	/// </summary>
	public bool RefreshOnEnable;

	/// <summary>
	/// When 0 or more, LateInit scrolls to this index instead of to the animal selected before the
	/// rebuild.
	/// </summary>
	public int AnimalIndex = -1;

	private Vector3 _LastHelperPos;

	public delegate void AnimalSelectionChangedEventHandler(AnimalSelectorGUI animalSlectorGUIRef);

	public bool HideOwnedAndSpecial
	{
		get
		{
			return this._HideOwnedAndSpecial;
		}
	}

	public event AnimalSelectionChangedEventHandler OnAnimalSelectionChanged;

	public int SelectedAnimalIndex
	{
		get
		{
			return this._SelectedAnimalIndex;
		}
		set
		{
			// Work happens only on a real change. The clamp's upper bound is Count, not Count - 1,
			// which is why SelectedAnimal checks the range. For example, with 5 animals a value of
			// 7 becomes 5, and SelectedAnimal then returns default.
			if (this._SelectedAnimalIndex != value)
			{
				this._SelectedAnimalIndex = Mathf.Clamp(value, 0, this._AnimalsRepresented.Count);
				CustomPlayerPrefs.SetEntry("AnimalSelection", this._SelectedAnimalIndex);
				// Offers the new index as the last available avatar; that setter keeps it only if
				// the selected animal qualifies.
				this.LastAvailableAnimalIndex = this._SelectedAnimalIndex;
				if (this.OnAnimalSelectionChanged != null)
				{
					this.OnAnimalSelectionChanged(this);
				}
			}
		}
	}

	public int LastAvailableAnimalIndex
	{
		get
		{
			// Reloads from preferences each time, defaulting to 1, and never returns less than 1.
			// A stored 0 therefore reads back as 1.
			this._LastAvailableAnimalIndex = CustomPlayerPrefs.GetInt("LastAvatarIndex", 1);
			return Mathf.Clamp(this._LastAvailableAnimalIndex, 1, int.MaxValue);
		}
		set
		{
			// Stores the index only if the currently selected animal is owned, or if its SoomlaID
			// contains "marco" and at least 10 games have been played. The check reads
			// SelectedAnimal, not the animal at value.
			if (AnimalIAPHandler.IsAnimalOwned(this.SelectedAnimal.SoomlaID) || (!string.IsNullOrEmpty(this.SelectedAnimal.SoomlaID) && this.SelectedAnimal.SoomlaID.Contains("marco") && CustomPlayerPrefs.GetInt("GamesPlayed", 0) >= 10))
			{
				this._LastAvailableAnimalIndex = value;
				CustomPlayerPrefs.SetEntry("LastAvatarIndex", this._LastAvailableAnimalIndex);
				CustomPlayerPrefs.SetEntry("LastAvatar", this.SelectedAnimal.Name);
			}
		}
	}

	public PlayableAnimalList.Animal LastAvailableAnimal
	{
		get
		{
			if (this.LastAvailableAnimalIndex < this._AnimalsRepresented.Count)
			{
				return this._AnimalsRepresented[this.LastAvailableAnimalIndex];
			}
			// Out-of-range indexes return the default Animal instead of throwing.
			return default(PlayableAnimalList.Animal);
		}
	}

	public PlayableAnimalList.Animal SelectedAnimal
	{
		get
		{
			if (this.SelectedAnimalIndex < this._AnimalsRepresented.Count)
			{
				return this._AnimalsRepresented[this.SelectedAnimalIndex];
			}
			return default(PlayableAnimalList.Animal);
		}
	}

	private IEnumerator LateInit()
	{
		// Captured before the rebuild because a complete redraw clears _AnimalsRepresented.
		PlayableAnimalList.Animal lastAnimal = this.SelectedAnimal;
		// Rebuilds at the end of the frame in which the component was enabled, then scrolls at the
		// end of the next frame.
		yield return new WaitForEndOfFrame();
		this.InitAnimalRows(true, true);
		yield return new WaitForEndOfFrame();
		if (this.AnimalIndex >= 0)
		{
			this.ScrollToAnimal(this.AnimalIndex);
		}
		else
		{
			this.ScrollToAnimal(lastAnimal);
		}
	}

	public void onSoomlaStoreInitialized()
	{
		// A missing starter item is treated as a first run. OnFoxAdded is subscribed before the
		// grant so the rows are built once the balance change arrives.
		if (StoreInventory.GetItemBalance("fox_animal_id") < 1)
		{
			StoreEvents.OnGoodBalanceChanged += this.OnFoxAdded;
			StoreInventory.GiveItem("fox_animal_id", 1);
			// Tops coins up only when below 500, so 120 becomes 620 while 600 stays 600.
			if (CoinOwner.Coins < 500)
			{
				Debug.Log("Givin starting funds: " + CoinOwner.Coins);
				CoinOwner.Coins += 500;
				Debug.Log("Given starting funds: " + CoinOwner.Coins);
			}
			if (!CustomPlayerPrefs.HasKey("FirstStart"))
			{
				CustomPlayerPrefs.SetEntry("FirstStart", true);
			}
		}
		else
		{
			this.InitAnimalRows(true, false);
		}
		// While FirstStart is set, the settings and bonus buttons anywhere under the root are made
		// non-interactable.
		if (CustomPlayerPrefs.GetBool("FirstStart", false))
		{
			Transform settingsButton = MiscUtils.GetChild(transform.root, "SettingsButton");
			if (settingsButton != null)
			{
				Button settingsButtonComponent = settingsButton.GetComponent<Button>();
				if (settingsButtonComponent != null)
				{
					settingsButtonComponent.interactable = false;
				}
			}
			Transform bonusButton = MiscUtils.GetChild(transform.root, "BonusButton");
			if (bonusButton != null)
			{
				Button bonusButtonComponent = bonusButton.GetComponent<Button>();
				if (bonusButtonComponent != null)
				{
					bonusButtonComponent.interactable = false;
				}
			}
		}
	}

	/// <summary>
	/// One-shot handler: it removes itself on the first balance change for the starter item and
	/// then builds the rows.
	/// </summary>
	private void OnFoxAdded(VirtualGood Vg, int Balance, int Change)
	{
		if (Vg.ItemId == "fox_animal_id")
		{
			StoreEvents.OnGoodBalanceChanged -= this.OnFoxAdded;
			this.InitAnimalRows(true, false);
		}
	}

	private void Start()
	{
		if (this._AnimalsRepresented == null)
		{
			this._AnimalsRepresented = new List<PlayableAnimalList.Animal>();
		}
		this._Canvas = GetComponent<Canvas>();
		this._Controller = FindObjectOfType<AvatarController>();
		// If the store is not ready yet, building is deferred to onSoomlaStoreInitialized.
		// Otherwise the rows are built now and the init handler runs immediately, which may
		// refresh them a second time.
		if (!SoomlaStore.Initialized && !this._AlreadySubscribed && this._SubscribeToStoreEvents)
		{
			StoreEvents.OnSoomlaStoreInitialized += this.onSoomlaStoreInitialized;
			StoreEvents.OnMarketPurchase += this.onMarketPurchase;
			StoreEvents.OnItemPurchased += this.onItemPurchased;
		}
		else
		{
			if (this._SubscribeToStoreEvents)
			{
				StoreEvents.OnMarketPurchase += this.onMarketPurchase;
				StoreEvents.OnItemPurchased += this.onItemPurchased;
			}
			this.InitAnimalRows(true, false);
			this.onSoomlaStoreInitialized();
		}
		// ShowSettings deactivates this Source object while settings are shown.
		SettingsUI.Source = gameObject;
		if (!this._AlreadySubscribed)
		{
			AnimalOwner.OnAnimalOwnershipChanged += this.owner_OnAnimalOwnershipChanged;
			this._AlreadySubscribed = true;
		}
		// Fills the coin label once with the formatted coin total.
		this.OnCoinAmountChanged();
		BlurOptimized blurOptimized = FindObjectOfType<BlurOptimized>();
		blurOptimized.enabled = true;
		TutorialHandler tutorialHandler = FindObjectOfType<TutorialHandler>();
		if (tutorialHandler != null)
		{
			// The intro help is the first Canvas, inactive ones included, under the tutorial's
			// slingshot gizmo; Update and OnCloseButtonPressed toggle it.
			Canvas[] introCanvases = tutorialHandler.StartSlingshotRefGizmo.GetComponentsInChildren<Canvas>(true);
			if (introCanvases.Length != 0)
			{
				this._IntroHelp = introCanvases[0];
			}
		}
		// Replaces the serialized _SettingsUI with the first SettingsUI found under the object
		// tagged "SettingsUI".
		GameObject settingsObject = GameObject.FindGameObjectWithTag("SettingsUI");
		SettingsUI[] settingsUIs = settingsObject.GetComponentsInChildren<SettingsUI>(true);
		if (settingsUIs.Length != 0)
		{
			this._SettingsUI = settingsUIs[0];
		}
		// A pending social action flag is cleared in both preference stores before checking. Here
		// the three checks start in parallel, unlike OnApplicationFocus, which waits for each one.
		if (CustomPlayerPrefs.GetInt("SocialActionActive", 0) == 1)
		{
			PlayerPrefs.DeleteKey("SocialActionActive");
			CustomPlayerPrefs.DeleteKey("SocialActionActive");
			string[] services = new string[]
			{
				"FacebookLike",
				"GooglePlusOne",
				"TwitterFollow"
			};
			foreach (string service in services)
			{
				StartCoroutine(this.Webcall(service));
			}
		}
	}

	private void OnDestroy()
	{
		// Store and ownership events are static, so any handler left attached would still be
		// invoked after this component is destroyed.
		AnimalOwner.OnAnimalOwnershipChanged -= this.owner_OnAnimalOwnershipChanged;
		Debug.Log("unsubscribed from animal ownership change evenet");
		StoreEvents.OnSoomlaStoreInitialized -= this.onSoomlaStoreInitialized;
		StoreEvents.OnMarketPurchase -= this.onMarketPurchase;
		StoreEvents.OnItemPurchased -= this.onItemPurchased;
		StoreEvents.OnGoodBalanceChanged -= this.OnFoxAdded;
	}

	/// <summary>
	/// Unity runs this focus message as a coroutine. On refocus with a pending action, the three
	/// checks run one after another before the rows are refreshed.
	/// </summary>
	private IEnumerator OnApplicationFocus(bool Focused)
	{
		if (Focused && CustomPlayerPrefs.GetInt("SocialActionActive", 0) == 1)
		{
			PlayerPrefs.DeleteKey("SocialActionActive");
			CustomPlayerPrefs.DeleteKey("SocialActionActive");
			// Clearing AvatarBeforeMarco stops AfterAnimalRepresentationsDone from overriding the
			// scroll target.
			CustomPlayerPrefs.DeleteKey("AvatarBeforeMarco");
			PlayableAnimalList.Animal lastAnimal = this.SelectedAnimal;
			string[] services = new string[]
			{
				"FacebookLike",
				"GooglePlusOne",
				"TwitterFollow"
			};
			foreach (string service in services)
			{
				Debug.LogError("Get service " + service);
				yield return StartCoroutine(this.Webcall(service));
			}
			yield return new WaitForEndOfFrame();
			this.InitAnimalRows(true, false);
			this.ScrollToAnimal(lastAnimal);
			Debug.LogError("All done");
		}
	}

	public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
	{
		// The purchase canvas is shown even when this selector is destroyed or disabled. The "this
		// != null" test uses Unity's destroyed-object equality.
		PurchaseCanvas.DisplayCanvas();
		if (this != null && enabled)
		{
			PlayableAnimalList.Animal lastAnimal = this.SelectedAnimal;
			Debug.LogError("onItemPurchased event on : " + gameObject.name + " [item: " + pvi.Name + "]");
			this.InitAnimalRows(true, false);
			this.ScrollToAnimal(lastAnimal);
		}
	}

	public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra)
	{
		// Runs before the liveness check and expects a CatchEmAllAchievement to exist in the
		// scene.
		FindObjectOfType<CatchEmAllAchievement>().CheckProgress();
		if (this != null)
		{
			PlayableAnimalList.Animal lastAnimal = this.SelectedAnimal;
			Debug.LogError("OnMarketPurchase event on : " + gameObject.name + " [item: " + pvi.Name + "]");
			this.InitAnimalRows(true, false);
			this.ScrollToAnimal(lastAnimal);
		}
	}

	private void owner_OnAnimalOwnershipChanged()
	{
		Debug.LogWarning("Re-init animal rows, ignoring current avatar state.");
		this.InitAnimalRows(true, false);
	}

	/// <summary>
	/// Posts the service name and device id. The reply is cut from the last occurrence of the
	/// service name and split on ':'. For example, "...TwitterFollow:1" gives ["TwitterFollow",
	/// "1"]. The second part must be exactly "1", with nothing after it, to unlock.
	/// </summary>
	private IEnumerator Webcall(string Service)
	{
		WWWForm form = new WWWForm();
		form.AddField("CheckSocialAction", Service);
		form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
		WWW www = new WWW("http://social-service.example/focweb/Social.php", form);
		yield return www;
		int indexOfService = www.text.LastIndexOf(Service);
		// If the service name is missing, the result is an empty array and the raw reply is
		// logged.
		string[] result = indexOfService >= 0 ? www.text.Remove(0, indexOfService).Split(':') : new string[0];
		if (result.Length > 1)
		{
			Debug.LogWarning("Result of check for " + result[0] + " was " + result[1]);
			if (result[1] == "1")
			{
				PlayableAnimalList playableAnimalList = FindObjectOfType<PlayableAnimalList>();
				if (playableAnimalList != null)
				{
					string[] animalNames = playableAnimalList.GetAnimalNames();
					foreach (string name in animalNames)
					{
						PlayableAnimalList.Animal animalByName = playableAnimalList.GetAnimalByName(name);
						// Unlocks only the first animal whose SpecialCondition equals the service
						// name, both in AnimalOwner and as a store item.
						if (animalByName.SpecialCondition == result[0])
						{
							AnimalOwner.UnlockAnimal(name);
							StoreInventory.GiveItem(animalByName.SoomlaID, 1);
							break;
						}
					}
				}
			}
		}
		else
		{
			Debug.LogWarning("Result: " + www.text);
		}
	}

	private void Update()
	{
		// Hides the intro help while the selector canvas is shown and the avatar has not jumped.
		// Needs _Canvas, which Start assigns.
		if (this._Controller != null && !this._Controller.Jumped && this._IntroHelp != null && this._Canvas.enabled)
		{
			this._IntroHelp.enabled = false;
		}
	}

	/// <summary>
	/// Takes one unit of every animal item the player holds, gives the starter animal back and
	/// raises the ownership change. Any live selector then refreshes through
	/// owner_OnAnimalOwnershipChanged.
	/// </summary>
	public static void ResetAnimals()
	{
		PlayableAnimalList playableAnimalList = FindObjectOfType<PlayableAnimalList>();
		foreach (PlayableAnimalList.Animal animal in playableAnimalList.GetAllAnimals())
		{
			if (StoreInventory.GetItemBalance(animal.SoomlaID) > 0)
			{
				StoreInventory.TakeItem(animal.SoomlaID, 1);
				Debug.LogWarning("Removed animal: " + animal.Name + "(" + animal.SoomlaID + ")");
			}
		}
		StoreInventory.GiveItem(playableAnimalList.GetAnimalByName("fox").SoomlaID, 1);
		AnimalOwner.TriggerAnimalOwnershipChange();
	}

	private void Awake()
	{
	}

	private void OnLevelWasLoaded(int level)
	{
		// Shows the canvas again and reruns Start so scene objects such as the controller, blur,
		// tutorial and settings are looked up again in the new level.
		GetComponent<Canvas>().enabled = true;
		this.Start();
	}

	private void OnEnable()
	{
		if (this.RefreshOnEnable)
		{
			this.RefreshOnEnable = false;
			StartCoroutine(this.LateInit());
		}
	}

	public void ShowSettings()
	{
		// Marks the settings as opened from the selector. Deactivating Source, which Start set to
		// this GameObject, hides the selector too.
		this._SettingsUI.FromAnimalselector = true;
		this._SettingsUI.gameObject.SetActive(true);
		this._SettingsUI.GetComponent<Canvas>().enabled = true;
		SettingsUI.Source.SetActive(false);
		SettingsUI.AlwaysVisible.SetActive(false);
		BlurOptimized blurOptimized = FindObjectOfType<BlurOptimized>();
		blurOptimized.enabled = true;
	}

	public void DisplaySelector()
	{
		GetComponent<Canvas>().enabled = true;
		this.InitAnimalRows(true, false);
		// Hides the score UI, found by tag, while the selector is shown.
		GameObject.FindWithTag("ScoreUI").GetComponent<Canvas>().enabled = false;
		BlurOptimized blurOptimized = FindObjectOfType<BlurOptimized>();
		blurOptimized.enabled = true;
	}

	private List<PlayableAnimalList.Animal> GetSortedAnimals()
	{
		PlayableAnimalList playableAnimalList = FindObjectOfType<PlayableAnimalList>();
		List<string> animalNames = new List<string>(playableAnimalList.GetAnimalNames());
		// Walks backwards so RemoveAt does not skip the next name. It removes owned animals,
		// "marko" and any animal with a SpecialCondition.
		if (this._HideOwnedAndSpecial)
		{
			for (int i = animalNames.Count - 1; i >= 0; i--)
			{
				PlayableAnimalList.Animal animalByName = playableAnimalList.GetAnimalByName(animalNames[i]);
				if (AnimalOwner.IsAnimalOwned(animalNames[i]) || animalNames[i].ToLower() == "marko" || !string.IsNullOrEmpty(animalByName.SpecialCondition))
				{
					animalNames.RemoveAt(i);
				}
			}
		}
		// sortMode is fixed at 2, so the switch always uses SortByUnlockedAndUnlockOrder.
		int sortMode = 2;
		switch (sortMode)
		{
		case 0:
			this.SortByPrice(ref animalNames, playableAnimalList);
			break;
		case 1:
			this.SortByUnlockAndPrice(ref animalNames, playableAnimalList);
			break;
		case 2:
			this.SortByUnlockedAndUnlockOrder(ref animalNames, playableAnimalList);
			break;
		}
		List<PlayableAnimalList.Animal> sortedAnimals = new List<PlayableAnimalList.Animal>();
		foreach (string animalName in animalNames)
		{
			sortedAnimals.Add(playableAnimalList.GetAnimalByName(animalName));
		}
		return sortedAnimals;
	}

	/// <summary>
	/// In-place selection sort by ascending price. Animals with equal prices may swap their
	/// relative order.
	/// </summary>
	private void SortByPrice(ref List<string> animalNames, PlayableAnimalList animalList)
	{
		for (int i = 0; i < animalNames.Count; i++)
		{
			int minIndex = i;
			for (int j = i + 1; j < animalNames.Count; j++)
			{
				if (animalList.GetAnimalByName(animalNames[j]).Price < animalList.GetAnimalByName(animalNames[minIndex]).Price)
				{
					minIndex = j;
				}
			}
			string temp = animalNames[i];
			animalNames[i] = animalNames[minIndex];
			animalNames[minIndex] = temp;
		}
	}

	/// <summary>
	/// Owned animals, plus "marko", come first sorted by price, followed by the rest sorted by
	/// price.
	/// </summary>
	private void SortByUnlockAndPrice(ref List<string> animalNames, PlayableAnimalList animalList)
	{
		List<string> unlocked = new List<string>();
		foreach (string animalName in animalNames)
		{
			if (AnimalOwner.IsAnimalOwned(animalName) || animalName.ToLower() == "marko")
			{
				unlocked.Add(animalName);
			}
		}
		for (int i = 0; i < unlocked.Count; i++)
		{
			int minIndex = i;
			for (int j = i + 1; j < unlocked.Count; j++)
			{
				if (animalList.GetAnimalByName(unlocked[j]).Price < animalList.GetAnimalByName(unlocked[minIndex]).Price)
				{
					minIndex = j;
				}
			}
			string temp = unlocked[i];
			unlocked[i] = unlocked[minIndex];
			unlocked[minIndex] = temp;
		}
		List<string> locked = new List<string>();
		foreach (string item in animalNames)
		{
			if (!unlocked.Contains(item))
			{
				locked.Add(item);
			}
		}
		for (int k = 0; k < locked.Count; k++)
		{
			int minIndex = k;
			for (int l = k + 1; l < locked.Count; l++)
			{
				if (animalList.GetAnimalByName(locked[l]).Price < animalList.GetAnimalByName(locked[minIndex]).Price)
				{
					minIndex = l;
				}
			}
			string temp = locked[k];
			locked[k] = locked[minIndex];
			locked[minIndex] = temp;
		}
		animalNames.Clear();
		animalNames.AddRange(unlocked);
		animalNames.AddRange(locked);
	}

	/// <summary>
	/// Puts "marko" first if present, then owned animals in AnimalOwner.OwnedAnimals order, then
	/// the rest by price. For example, names a(30), b(10), marko, c(20) with c owned give marko, c,
	/// b, a.
	/// </summary>
	private void SortByUnlockedAndUnlockOrder(ref List<string> animalNames, PlayableAnimalList animalList)
	{
		List<string> unlocked = new List<string>();
		if (animalNames.Contains("marko"))
		{
			unlocked.Add("marko");
		}
		foreach (string animalName in AnimalOwner.OwnedAnimals)
		{
			if (animalNames.Contains(animalName))
			{
				unlocked.Add(animalName);
			}
		}
		List<string> locked = new List<string>();
		foreach (string item in animalNames)
		{
			if (!unlocked.Contains(item))
			{
				locked.Add(item);
			}
		}
		for (int k = 0; k < locked.Count; k++)
		{
			int minIndex = k;
			for (int l = k + 1; l < locked.Count; l++)
			{
				if (animalList.GetAnimalByName(locked[l]).Price < animalList.GetAnimalByName(locked[minIndex]).Price)
				{
					minIndex = l;
				}
			}
			string temp = locked[k];
			locked[k] = locked[minIndex];
			locked[minIndex] = temp;
		}
		animalNames.Clear();
		animalNames.AddRange(unlocked);
		animalNames.AddRange(locked);
	}

	public void InitAnimalRows(bool IgnoreAvatarState, bool CompleteRedraw = false)
	{
		if (this == null)
		{
			Debug.LogError("Object already destroyed, do not call it!!!");
		}
		else
		{
			if (this._AnimalHolder == null)
			{
				// Falls back to the ScrollRect's own RectTransform. OnScrollRectMoved reads the
				// ScrollRect from _AnimalHolder, so the holder must carry it.
				ScrollRect scrollRect = GetComponentInChildren<ScrollRect>();
				if (scrollRect != null)
				{
					this._AnimalHolder = scrollRect.GetComponent<RectTransform>();
				}
			}
			if (this._AnimalHolder.childCount > 0)
			{
				// Destroy is deferred to the end of the frame. DetachChildren empties the holder
				// at once, so childCount is 0 for the new build.
				if (CompleteRedraw)
				{
					for (int i = 0; i < this._AnimalHolder.childCount; i++)
					{
						Destroy(this._AnimalHolder.GetChild(i).gameObject);
					}
					this._AnimalHolder.DetachChildren();
					this._AnimalsRepresented.Clear();
				}
				else
				{
					// Light refresh: the existing carousel and _AnimalsRepresented are kept, and
					// buttons are only re-enabled, recoloured and relaid out.
					Button[] buttons = this._AnimalHolder.GetComponentsInChildren<Button>();
					foreach (Button button in buttons)
					{
						button.interactable = true;
						button.GetComponent<AnimalRepresentationGUI>().Invoke("UpdateColors", 0f);
					}
					this.AfterAnimalRepresentationsDone();
					return;
				}
			}
			List<PlayableAnimalList.Animal> sortedAnimals = this.GetSortedAnimals();
			int index = 0;
			foreach (PlayableAnimalList.Animal animal in sortedAnimals)
			{
				// Integer spacing: with a screen 1080 wide, index 2 gets an offset of 720.
				this.CreateButtonForIndex(animal, index, index * Screen.width / 3);
				this._AnimalsRepresented.Add(animal);
				index++;
			}
			if (!this._HideOwnedAndSpecial)
			{
				foreach (GameObject prefab in this._FutureRepresentations)
				{
					GameObject futureRepresentation = Instantiate(prefab);
					futureRepresentation.name = "Representation_future";
					futureRepresentation.transform.SetParent(this._AnimalHolder, false);
					futureRepresentation.transform.Translate(Vector3.right * index * Screen.width / 3f);
					this._InstantiatedButtons[futureRepresentation] = index * Screen.width / 3;
					index++;
				}
			}
			this.AfterAnimalRepresentationsDone();
		}
	}

	private void AfterAnimalRepresentationsDone()
	{
		// The scroll target starts at the last available index, which is at least 1. A stored
		// AvatarBeforeMarco instead selects the first child whose name, "Representation_<Name>",
		// contains it.
		int animalIndex = this.LastAvailableAnimalIndex;
		string avatarBeforeMarco = CustomPlayerPrefs.GetString("AvatarBeforeMarco", string.Empty);
		if (!string.IsNullOrEmpty(avatarBeforeMarco))
		{
			for (int i = 0; i < this._AnimalHolder.childCount; i++)
			{
				if (this._AnimalHolder.GetChild(i).name.Contains(avatarBeforeMarco))
				{
					animalIndex = i;
					break;
				}
			}
		}
		this.ScrollToAnimal(animalIndex);
		// Fills the owned/total progress label from AnimalOwner's counts.
		this._OwnedProgress.GetComponent<LocalizedLabelGUI>().SetVariables(new LocalizationVariablePair[]
		{
			new LocalizationVariablePair("owned", AnimalOwner.NumberOfOwnedAnimals().ToString()),
			new LocalizationVariablePair("total", AnimalOwner.NumberOfUnlockableAnimals().ToString())
		});
		FindObjectOfType<CatchEmAllAchievement>().CheckProgress();
		this.OnScrollRectMoved(Vector2.zero);
	}

	private void GenerateAnimalrepresentations(IEnumerable sortedAnimals)
	{
	}

	private GameObject CreateButtonForIndex(PlayableAnimalList.Animal Animal, int Index, float Offset)
	{
		GameObject representation = Instantiate(this._AnimalRepresentationPrefab);
		representation.name = "Representation_" + Animal.Name;
		AnimalRepresentationGUI representationGUI = representation.GetComponent<AnimalRepresentationGUI>();
		// Parenting with worldPositionStays false keeps the prefab's local layout; the shift by
		// Offset then places it in the row.
		representation.transform.SetParent(this._AnimalHolder, false);
		representation.transform.Translate(Vector3.right * Offset);
		// Records the offset that OnScrollRectMoved adds to the helper's x.
		this._InstantiatedButtons[representation] = Offset;
		representationGUI.InitAnimalRepresentation(Animal, this._SettingsUI);
		return representation;
	}

	/// <summary>
	/// Counts a tap only when the touch begins and ends on the same 2D collider, tested as a point
	/// with a zero-direction raycast. A tap on the avatar before it has jumped opens the selector.
	/// </summary>
	private void CheckInput()
	{
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if (touch.phase == TouchPhase.Began)
			{
				RaycastHit2D beginHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
				if (beginHit.collider != null)
				{
					this._TouchObject = beginHit.collider.gameObject;
				}
			}
			if (touch.phase == TouchPhase.Ended)
			{
				RaycastHit2D endHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(touch.position), Vector2.zero);
				if (endHit.collider != null)
				{
					if (this._TouchObject == endHit.collider.gameObject)
					{
						AvatarController avatarController = FindObjectOfType<AvatarController>();
						if (this._TouchObject == avatarController.gameObject && !avatarController.Jumped)
						{
							GetComponent<Canvas>().enabled = true;
							this.InitAnimalRows(true, false);
						}
					}
				}
			}
		}
	}

	private void OnCoinAmountChanged()
	{
		this._CoinText.text = CoinOwner.FormattedCoins;
	}

	/// <summary>
	/// Linear search by SoomlaID. With no match it returns 1, not -1, so an unknown animal scrolls
	/// to index 1.
	/// </summary>
	public int GetAnimalIndexBySoomlaID(string soomlaID)
	{
		for (int i = 0; i < this._AnimalsRepresented.Count; i++)
		{
			if (this._AnimalsRepresented[i].SoomlaID == soomlaID)
			{
				return i;
			}
		}
		return 1;
	}

	public void ScrollToAnimal(PlayableAnimalList.Animal animal)
	{
		this.ScrollToAnimal(this.GetAnimalIndexBySoomlaID(animal.SoomlaID));
	}

	public void ScrollToAnimal(int animalIndex)
	{
		// Clamps to the child range, future representations included; for example, 12 becomes 7
		// with 8 children. SelectedAnimalIndex may clamp again against the animal count.
		animalIndex = Mathf.Clamp(animalIndex, 0, Mathf.Max(0, this._AnimalHolder.childCount - 1));
		this.SelectedAnimalIndex = animalIndex;
		// Moves the helper so the chosen child lands at screen centre. With a width of 1080 and
		// index 2, x = -720 + 540 = -180, and the child's offset of 720 puts it at 540.
		this._ScrollRectHelper.position = new Vector3(-animalIndex * (Screen.width / 3) + Screen.width / 2, Screen.height / 2, 0f);
		this.OnScrollRectMoved(Vector2.zero);
		if (this.OnAnimalSelectionChanged != null)
		{
			this.OnAnimalSelectionChanged(this);
		}
	}

	public void OnScrollRectMoved(Vector2 Value)
	{
		if (this._AnimalHolder.childCount == 0)
		{
			SelectedAnimalName selectedAnimalName = GetComponentInChildren<SelectedAnimalName>();
			if (selectedAnimalName != null)
			{
				selectedAnimalName.gameObject.SetActive(false);
			}
			AnimalIAPHandler animalIAPHandler = GetComponentInChildren<AnimalIAPHandler>();
			if (animalIAPHandler != null)
			{
				animalIAPHandler.gameObject.SetActive(false);
			}
		}
		else
		{
			// Any nonzero scroll value turns off SelectionSound.CanvasActivation.
			if (Value.magnitude > 0f)
			{
				SelectionSound.CanvasActivation = false;
			}
			float velocityX = this._AnimalHolder.GetComponent<ScrollRect>().velocity.x;
			Vector3 position = this._ScrollRectHelper.position;
			// Keeps the helper between the positions that centre the last child and the first
			// child. With a width of 1080 and 5 children, x stays between -900 and 540.
			position.x = Mathf.Clamp(position.x, -(Screen.width / 3) * (this._AnimalHolder.childCount - 1) + Screen.width / 2, Screen.width / 2);
			this._ScrollRectHelper.position = position;
			this._LastHelperPos = this._ScrollRectHelper.position;
			float previousDistance = float.MinValue;
			int closestIndex = 0;
			// Scans children in order and assumes distances shrink toward the centre and grow
			// after it. A child closer than the one before takes the highlight, and the one before
			// drops to 0.6. For example, distances 500, 140 and 220 give scales 0.6, about 1.04
			// and 0.5, and index 1 is chosen.
			for (int i = 0; i < this._AnimalHolder.childCount; i++)
			{
				Transform child = this._AnimalHolder.GetChild(i);
				child.position = new Vector3(this._ScrollRectHelper.position.x + this._InstantiatedButtons[child.gameObject], child.position.y);
				float scale = 1f;
				float distance = Mathf.Abs(child.localPosition.x);
				if (i != 0)
				{
					if (distance < previousDistance)
					{
						Transform previousChild = this._AnimalHolder.GetChild(i - 1);
						previousChild.localScale = Vector3.one * 0.6f;
						// Scale goes from 1.2 at the centre to 0.6 at half a screen width away,
						// and the CanvasGroup alpha is set to the same value.
						scale = Mathf.Lerp(1.2f, 0.6f, Mathf.Abs(child.localPosition.x / (Screen.width / 2)));
						closestIndex = i;
					}
					else
					{
						scale = 0.5f;
					}
				}
				previousDistance = distance;
				child.localScale = Vector3.one * scale;
				child.GetComponent<CanvasGroup>().alpha = scale;
			}
			// The chosen child is then snapped to the horizontal screen centre.
			this.SelectedAnimalIndex = closestIndex;
			this._AnimalHolder.GetChild(this.SelectedAnimalIndex).transform.position = new Vector3(Screen.width / 2, this._AnimalHolder.GetChild(this.SelectedAnimalIndex).transform.position.y);
		}
	}

	public void OnCloseButtonPressed()
	{
		GetComponent<Canvas>().enabled = false;
		// Buttons stay non-interactable until InitAnimalRows re-enables them.
		Button[] buttons = this._AnimalHolder.GetComponentsInChildren<Button>();
		foreach (Button button in buttons)
		{
			button.interactable = false;
		}
		FindObjectOfType<PreGameUI>().GetComponent<Canvas>().enabled = true;
		BlurOptimized blurOptimized = FindObjectOfType<BlurOptimized>();
		blurOptimized.enabled = false;
		// Restores the intro help that Update hid while the selector was open.
		if (this._IntroHelp != null)
		{
			Debug.LogWarning("Enable intro halp");
			this._IntroHelp.enabled = true;
		}
	}

	private enum AnimalSortingData
	{
		WEIGHT,
		PRICE
	}
}
