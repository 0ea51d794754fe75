/*
 * Activates the generator object named LevelGenerator_ plus the stored selected level, using the
 * last unlocked level when the stored one is not owned.
 */
using UnityEngine;

public class LevelGeneratorHandler : MonoBehaviour
{
    public GameObject[] LevelGenerators;

    public LevelGenerator SelectedGenerator
    {
        get;
        set;
    }

    private void Start()
    {
        string selectedLevel = CustomPlayerPrefs.GetString("SelectedLevel", string.Empty);

        if (!LevelOwner.IsLevelOwned(selectedLevel))
        {
            selectedLevel = LevelOwner.LastUnlockedLevel;
        }

        foreach (GameObject levelObj in LevelGenerators)
        {
            if (levelObj.name == "LevelGenerator_" + selectedLevel)
            {
                levelObj.SetActive(true);
                // If no name matches, SelectedGenerator stays null.
                SelectedGenerator = levelObj.GetComponent<LevelGenerator>();
            }
        }
    }
}
