/*
 * Opens a reward box: it picks a random animal, counts the opening in CustomPlayerPrefs, plays the
 * open animation and reveals the animal. The animal is granted through the store inventory and
 * AnimalOwner only if it was not owned yet. A granted animal also makes any AnimalSelectorGUI in
 * the scene rebuild after a short delay and scroll to it. ClostPackage later removes the box and
 * lets the NotificationHandler show notifications again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PackageOpen : MonoBehaviour
{
	public bool DebugDoNotGive;
	[SerializeField]
	private Sprite _BoxOpenSprite;

	[SerializeField]
	private Image _BoxImageRef;

	[SerializeField]
	private GameObject _PopOutAnimalRef;
	[SerializeField]
	private GameObject _NewAnimalFlash;
	[SerializeField]
	private GameObject _AlreadyOwnedAnimal;

	[SerializeField]
	private Text BottomText;

	void Start()
	{
		AudioHandler audioHandler = GetComponent<AudioHandler>();
		if (audioHandler != null)
			audioHandler.FadeOut();
	}

	public void OpenPackage()
	{
		PlayableAnimalList.Animal randomAnimal = PlayableAnimalList.GetRandomAnimal();
		// Pre-increment stores the new count, and that same count goes to the birthday
		// achievement; a stored 4 becomes 5 for both.
		int openedPackages = CustomPlayerPrefs.GetInt("OpenedPackages", 0);
		CustomPlayerPrefs.SetEntry("OpenedPackages", ++openedPackages);

		// update the actual box
		_BoxImageRef.GetComponent<Animator>().SetBool("Opened", true);
		// Disabling the button keeps the box from being opened a second time.
		_BoxImageRef.GetComponent<Button>().interactable = false;

		_PopOutAnimalRef.GetComponent<Image>().sprite = randomAnimal.Image;
		_PopOutAnimalRef.gameObject.SetActive(true);

		Debug.Log("Random animal: " + randomAnimal.Name + " image: " + randomAnimal.Image);

		if (!AnimalIAPHandler.IsAnimalOwned(randomAnimal.SoomlaID))
		{
			_NewAnimalFlash.SetActive(true);
			Soomla.Store.StoreInventory.GiveItem(randomAnimal.SoomlaID, 1);

			AnimalOwner.UnlockAnimal(randomAnimal.Name);

			StartCoroutine(DelayedEffect(randomAnimal));
		}
		else
		{
			_AlreadyOwnedAnimal.SetActive(true);
		}

		HandleOpenAchievement(openedPackages);

		BottomText.text = Localization.GetLocalization(randomAnimal.LocalizedName);

		// google log
		try
		{
			// Analytics errors are caught and logged, so opening the box is never interrupted by
			// them.
			Debug.LogWarning("LogEvent: PackageOpen");
			GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder()
				.SetEventCategory("Menu")
				.SetEventAction("PackageOpen")
				.SetEventLabel(AnimalOwner.NumberOfOwnedAnimals().ToString()));
		}
		catch
		{
			Debug.LogWarning("Missing Google Analytics - Event log failed: PackageOpen");
		}
	}

	private void HandleOpenAchievement(int opened)
	{
		LikeMyBirthdayAchievement birthday = GameObject.FindObjectOfType<LikeMyBirthdayAchievement>();
		birthday.OnPackageOpened(opened);
	}
	private IEnumerator DelayedEffect(PlayableAnimalList.Animal animal)
	{
		yield return new WaitForSeconds(0.5f);
		AnimalOwner.TriggerAnimalOwnershipChange();
		AnimalSelectorGUI animalSelector = GameObject.FindObjectOfType<AnimalSelectorGUI>();
		if (animalSelector != null)
		{
			animalSelector.InitAnimalRows(true, true);
			// Waiting for the end of the frame gives the rebuilt rows a frame before scrolling to
			// the new animal.
			yield return new WaitForEndOfFrame();

			animalSelector.ScrollToAnimal(animal);
		}
	}

	public void ClostPackage()
	{
		// Destruction is delayed by 0.2 seconds; the rest of this method still runs this frame.
		Destroy(this.gameObject, 0.2f);

		NotificationHandler notificationHandler = GameObject.FindObjectOfType<NotificationHandler>();
		if (notificationHandler != null)
		{
			PackageNotification notification = notificationHandler.GetComponentInChildren<PackageNotification>();
			if (notification != null)
			{
				notification.gameObject.SetActive(false);
			}

			notificationHandler.LockNotifications = false;

			notificationHandler.CheckForEvents();
		}
	}
}
