/*
 * Holds the inspector-configured table of playable animals and answers lookups on it by name, by
 * store ID or by index, plus a static random pick. Lookups scan the array in order and return the
 * first match; a miss yields a default Animal (null strings, zero numbers) or -1, so callers have
 * to check for that.
 */
using UnityEngine;

public class PlayableAnimalList : MonoBehaviour
{

    [System.Serializable]
    public struct Animal
    {
        public string Name;
        public int LocalizedName;
        public string SoomlaID;
        public Sprite Image;
        public int Price;
        public string SpecialCondition;
        public float GravityScale;
        public float WeightInKg;
        public float ControlForce;
        public float SlingshotForce;
        public int Shield;
        public bool Unobtainable;
    }

    [SerializeField]
    Animal[] _AnimalList;

    public int AnimalCount {
        get { return _AnimalList.Length; }
    }

    public Animal[] GetAllAnimals() {
        return _AnimalList;
    }

    public string[] GetAnimalNames() {
        string[] names = new string[_AnimalList.Length];

        for (int i = 0; i < _AnimalList.Length; i++) {
            names[i] = _AnimalList[i].Name;
        }

        return names;
    }

    public Animal GetAnimalByName(string AnimalName) {
        for (int i = 0; i < _AnimalList.Length; i++) {
            if (AnimalName == null)
                continue;

            // Only the query is lowercased, so a stored name must already be lowercase to match; a
            // null query skips every entry and ends in the default value.
            if (_AnimalList[i].Name == AnimalName.ToLower()) {
                return _AnimalList[i];
            }
        }

        return default(Animal);
    }

    public Animal GetAnimalBySoomlaID(string SoomlaID) {
        for (int i = 0; i < _AnimalList.Length; i++) {
            if (SoomlaID == null)
                continue;

            // Same rule as the name lookup: the stored ID is compared against the lowercased
            // query.
            if (_AnimalList[i].SoomlaID == SoomlaID.ToLower()) {
                return _AnimalList[i];
            }
        }

        return default(Animal);
    }

    public int GetAnimalIndexBySoomlaID(string SoomlaID) {
        for (int i = 0; i < _AnimalList.Length; i++) {
            if (SoomlaID == null)
                continue;

            if (_AnimalList[i].SoomlaID == SoomlaID.ToLower()) {
                return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Finds the list in the scene and makes up to 20 uniform random draws, returning the first
    /// entry with no SpecialCondition, so animals with a condition are never returned here.
    /// </summary>
    public static Animal GetRandomAnimal() {
        PlayableAnimalList list = FindObjectOfType<PlayableAnimalList>();

        int tries = 20;

        while (tries > 0) {
            Animal animal = list._AnimalList[Random.Range(0, list._AnimalList.Length)];

            if (string.IsNullOrEmpty(animal.SpecialCondition))
                return animal;

            tries--;
        }

        // Reached when all 20 draws hit entries with a SpecialCondition, which is certain if every
        // entry has one.
        throw new System.Exception("Could not roll a valid animal in 20 - the chance for this is 1:" + Mathf.Pow(list._AnimalList.Length, 25) + " which means this is highly unlikely - check something!");
    }
}
