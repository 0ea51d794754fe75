/*
 * Holds the inspector-configured list of levels and looks them up by name; an unmatched name
 * yields a default Level whose fields are null or zero.
 */
using UnityEngine;

public class PlayableLevelList : MonoBehaviour {

    [System.Serializable]
    public struct Level {
        public string Name;
        public int LocalizedName;
        public Sprite Image;
        public int Price;
        public GameObject SpecialAccessory;
        public LevelGenerator LevelGenerator;
        public GameObject[] Additional;
        public bool Available;
    }

    [SerializeField]
    Level[] _LevelList;

    public string[] GetLevelNames() {
        string[] names = new string[_LevelList.Length];

        for (int i = 0; i < _LevelList.Length; i++) {
            names[i] = _LevelList[i].Name;
        }

        return names;
    }

    public Level GetLevelByName(string LevelName) {
        for (int i = 0; i < _LevelList.Length; i++) {
            // Both sides are lowercased here, unlike the animal lookups, so a query in any case
            // matches; a null entry name or null query throws.
            if (_LevelList[i].Name.ToLower() == LevelName.ToLower()) {
                return _LevelList[i];
            }
        }

        return default(Level);
    }

    public int LevelCount {
        get { return _LevelList.Length; }
    }

}
