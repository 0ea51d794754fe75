using UnityEngine;

public class AnimalFilterGUI : MonoBehaviour
{
	/// <summary>
	/// The animal the highscore list is filtered by, or null for all animals.
	/// </summary>
	public static string LastFilter;

	/// <summary>
	/// Called by the filter buttons with an animal name, or with an empty name for all animals.
	/// </summary>
	public void SetFilter(string AnimalName)
	{
		LastFilter = string.IsNullOrEmpty(AnimalName) ? null : AnimalName.ToLower();
		GetComponentInParent<HighscoreListGUI>().OnAnimalFilterChanged();
	}
}
