/*
 * Keeps a name label in sync with an AnimalSelectorGUI. At start it shows the last available
 * animal's name; on each selection change it shows the selected animal's localized name and greys
 * the label when that animal is not owned.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedAnimalName : MonoBehaviour
{
	[SerializeField]
	private AnimalSelectorGUI _AnimalSelectorRef;
	private Text _NameTextRef;

	void Start()
	{
		_NameTextRef = GetComponentInChildren<Text>();
		_NameTextRef.GetComponent<LocalizedLabelGUI>().SetLocalization(_AnimalSelectorRef.LastAvailableAnimal.LocalizedName);

		_AnimalSelectorRef.OnAnimalSelectionChanged += new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);
	}

	void OnDestroy()
	{
		_AnimalSelectorRef.OnAnimalSelectionChanged -= new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);
	}

	private void _AnimalSelectorRef_OnAnimalSelectionChanged(AnimalSelectorGUI animalSlectorGUIRef)
	{
		if (string.IsNullOrEmpty(animalSlectorGUIRef.SelectedAnimal.Name))
		{
			// An empty animal name falls back to the fixed localization entry 26.
			_NameTextRef.GetComponent<LocalizedLabelGUI>().SetLocalization(26);
		}
		else
			_NameTextRef.GetComponent<LocalizedLabelGUI>().SetLocalization(_AnimalSelectorRef.SelectedAnimal.LocalizedName);


		string name = animalSlectorGUIRef.SelectedAnimal.Name;
		bool cheatingJalralio = name == "marko";
		bool enoughGamesAlready = CustomPlayerPrefs.GetInt("GamesPlayed", 0) >= 10;
		// An animal named "marko" also counts as owned once GamesPlayed is at least 10.
		bool isOwned = AnimalOwner.IsAnimalOwned(name) || (cheatingJalralio && enoughGamesAlready);
		// The grey, translucent tint applies only when the animal is not owned and the selector
		// does not set HideOwnedAndSpecial; otherwise the label stays white.
		_NameTextRef.color = !isOwned && !_AnimalSelectorRef.HideOwnedAndSpecial ? new Color(0.7f, 0.7f, 0.7f, 0.7f) : Color.white;
	}
}
