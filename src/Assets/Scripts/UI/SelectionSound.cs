/*
 * Plays this object's AudioSource when a selector on the same GameObject changes selection, but
 * stays silent right after activation. The static CanvasActivation flag is set by every Start and
 * cleared by ScrollSelector once a nonzero scroll value arrives, so sounds begin with the first
 * user scroll. PlayOnActivation makes an instance play regardless of the flag.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SelectionSound : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; any instance's Start turns it back on.
	/// </summary>
	public static bool CanvasActivation = false;

	public bool PlayOnActivation = false;

	private AudioSource _AudioSourceRef;

	void Start()
	{
		CanvasActivation = true;
		_AudioSourceRef = GetComponent<AudioSource>();

		// Hooks into whichever of AnimalSelectorGUI and ScrollSelector is present on this
		// GameObject; both, one or neither may be.
		if (GetComponent<AnimalSelectorGUI>() != null)
		{
			GetComponent<AnimalSelectorGUI>().OnAnimalSelectionChanged += new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(SelectionSound_OnAnimalSelectionChanged);
		}
		if (GetComponent<ScrollSelector>() != null)
		{
			GetComponent<ScrollSelector>().OnSelectionChanged += new ScrollSelector.ScrollSelectionChangedEventHandler(SelectionSound_OnSelectionChanged);
		}
	}

	void OnDestroy()
	{
		if (GetComponent<AnimalSelectorGUI>() != null)
		{
			GetComponent<AnimalSelectorGUI>().OnAnimalSelectionChanged -= new AnimalSelectorGUI.AnimalSelectionChangedEventHandler(SelectionSound_OnAnimalSelectionChanged);
		}
		if (GetComponent<ScrollSelector>() != null)
		{
			GetComponent<ScrollSelector>().OnSelectionChanged -= new ScrollSelector.ScrollSelectionChangedEventHandler(SelectionSound_OnSelectionChanged);
		}
	}

	private void SelectionSound_OnSelectionChanged(ScrollSelector SlectorGUIRef)
	{
		if (!CanvasActivation || PlayOnActivation)
		{
			_AudioSourceRef.Play();
		}
	}

	private void SelectionSound_OnAnimalSelectionChanged(AnimalSelectorGUI animalSlectorGUIRef)
	{
		if (!CanvasActivation || PlayOnActivation)
		{
			_AudioSourceRef.Play();
		}
	}
}
