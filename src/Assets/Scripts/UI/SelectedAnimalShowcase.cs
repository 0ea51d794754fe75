using UnityEngine;
using UnityEngine.UI;

public class SelectedAnimalShowcase : MonoBehaviour
{
	private AnimalSelectorGUI _AnimalSelectorRef;

	private Image _NameTextRef;

	void Start()
	{
		_AnimalSelectorRef = FindObjectOfType<AnimalSelectorGUI>();
		_AnimalSelectorRef.OnAnimalSelectionChanged += new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);

		_NameTextRef = GetComponent<Image>();
	}

	void OnDestroy()
	{
		_AnimalSelectorRef.OnAnimalSelectionChanged -= new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);
	}

	private void _AnimalSelectorRef_OnAnimalSelectionChanged(AnimalSelectorGUI animalSlectorGUIRef)
	{
		if (!string.IsNullOrEmpty(animalSlectorGUIRef.LastAvailableAnimal.Name))
		{
			_NameTextRef.sprite = animalSlectorGUIRef.LastAvailableAnimal.Image;
		}
	}
}
