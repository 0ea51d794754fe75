using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class AnimalOwner : MonoBehaviour
{
    static AnimalOwner _Instance;
    public static AnimalOwner Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<AnimalOwner>();
            }
            return _Instance;
        }
    }

    public delegate void AnimalOwnershipChangedHandler();
    public static event AnimalOwnershipChangedHandler OnAnimalOwnershipChanged;

    List<string> _OwnedAnimals;

    /// <summary>
    /// Returns a readonly accessor to the owned animals list. The starter animal is always first.
    /// </summary>
    public static ReadOnlyCollection<string> OwnedAnimals
    {
        get { return Instance._OwnedAnimals.AsReadOnly(); }
    }

    void Awake()
    {
        LoadAnimalList();
    }

    public static bool IsAnimalOwned(string animal)
    {
        if (string.IsNullOrEmpty(animal))
        {
            return false;
        }
        return Instance._OwnedAnimals.Contains(animal.ToLower());
    }

    /// <summary>
    /// Adds the animal to the owned animals and notifies the listeners.
    /// </summary>
    /// <param name="animal">The name of the animal as in the PlayableAnimalList</param>
    public static void UnlockAnimal(string animal)
    {
        if (!IsAnimalOwned(animal))
        {
            Instance._OwnedAnimals.Add(animal.ToLower());
            Instance.SaveAnimalList();
            TriggerAnimalOwnershipChange();
        }
    }

    public static int NumberOfOwnedAnimals()
    {
        int owned = 0;
        foreach (PlayableAnimalList.Animal animal in FindObjectOfType<PlayableAnimalList>().GetAllAnimals())
        {
            if (!animal.Unobtainable && IsAnimalOwned(animal.Name))
            {
                owned++;
            }
        }
        return owned;
    }

    public static int NumberOfUnlockableAnimals()
    {
        int unlockable = 0;
        foreach (PlayableAnimalList.Animal animal in FindObjectOfType<PlayableAnimalList>().GetAllAnimals())
        {
            if (!animal.Unobtainable)
            {
                unlockable++;
            }
        }
        return unlockable;
    }

    public static void TriggerAnimalOwnershipChange()
    {
        if (OnAnimalOwnershipChanged != null)
        {
            OnAnimalOwnershipChanged();
        }
    }

    private void SaveAnimalList()
    {
        CustomPlayerPrefs.SetEntry("OwnedAnimals", string.Join(",", _OwnedAnimals.ToArray()));
    }

    private void LoadAnimalList()
    {
        string unparsedOwnedAnimals = CustomPlayerPrefs.GetString("OwnedAnimals", string.Empty);

        if (!string.IsNullOrEmpty(unparsedOwnedAnimals))
        {
            _OwnedAnimals = new List<string>(unparsedOwnedAnimals.Split(','));
        }
        else
        {
            //The fox is the starter. Always owned
            _OwnedAnimals = new List<string>();
            _OwnedAnimals.Add("fox");
            SaveAnimalList();
        }
    }
}
