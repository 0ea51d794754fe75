/*
 * Shows the sprite of the selector's last available animal on this Image, updating on every
 * selection change of the first AnimalSelectorGUI found in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectedAnimalShowcase : MonoBehaviour
{
	private AnimalSelectorGUI _AnimalSelectorRef;

	private Image _AnimalImageRef;

	void Start()
	{
		_AnimalSelectorRef = FindObjectOfType<AnimalSelectorGUI>();
		_AnimalSelectorRef.OnAnimalSelectionChanged += new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);

		_AnimalImageRef = GetComponent<Image>();
	}

	void OnDestroy()
	{
		_AnimalSelectorRef.OnAnimalSelectionChanged -= new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(_AnimalSelectorRef_OnAnimalSelectionChanged);
	}

	private void _AnimalSelectorRef_OnAnimalSelectionChanged(AnimalSelectorGUI animalSlectorGUIRef)
	{
		// When that animal has an empty name, the previous sprite is kept.
		if (!string.IsNullOrEmpty(animalSlectorGUIRef.LastAvailableAnimal.Name))
		{
			_AnimalImageRef.sprite = animalSlectorGUIRef.LastAvailableAnimal.Image;
		}
	}
}
