/*
 * Tracks level ownership with a ticket count per level name. A level counts as owned once its
 * count reaches UnlockTickets, and its lowercase name then also joins an owned list. All public
 * members are static and go through a lazily found scene instance. Changes are saved to
 * CustomPlayerPrefs as two comma-separated entries. Both Awake and Start load, and a load keeps
 * counts already in memory, so the second load only fills gaps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

public class LevelOwner : MonoBehaviour
{
    static LevelOwner _Instance;
    /// <summary>
    /// Uses FindObjectOfType on first access; with no LevelOwner in the scene this returns null.
    /// </summary>
    public static LevelOwner Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<LevelOwner>();
            }
            return _Instance;
        }
        set { _Instance = value; }
    }

    List<string> _OwnedLevels;
    Dictionary<string, int> _UnlockStatus;

    /// <summary>
    /// The order here sets the unlock sequence and maps saved counts back to names by position.
    /// </summary>
    [SerializeField]
    List<string> Levels;
    public int UnlockTickets = 25;
    /// <summary>
    /// The first level in Levels order that is not owned, or an empty string when all are owned.
    /// </summary>
    public static string NextLevelToUnlock
    {
        get
        {
            foreach (string level in Instance.Levels)
            {
                if (!IsLevelOwned(level))
                {
                    return level;
                }
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// The last owned level in Levels order, or mountains when none of them is owned.
    /// </summary>
    public static string LastUnlockedLevel
    {
        get
        {
            string level = "mountains";
            foreach (string l in Instance.Levels)
            {
                if (IsLevelOwned(l))
                {
                    level = l;
                }
            }
            return level;
        }
    }

    /// <summary>
    /// Returns a readonly accessor to the ownedlevels list
    /// </summary>
    public static ReadOnlyCollection<string> OwnedLevels
    {
        get { return Instance._OwnedLevels.AsReadOnly(); }
    }

    void Start()
    {
        LoadLevelList();
    }

    void Update()
    {
        //For test purpose
        if (Input.GetKeyUp(KeyCode.T))
        {
            // The logged count is worked out before the change, so it shows the expected value
            // after it.
            Debug.Log("Add unlock ticket: " + NextLevelToUnlock + ": " + (LevelUnlockStatus(NextLevelToUnlock) + 1));
            AddUnlockTicket(NextLevelToUnlock);
        }
        if (Input.GetKeyUp(KeyCode.Z))
        {
            Debug.Log("Add unlock ticket: " + NextLevelToUnlock + ": " + (LevelUnlockStatus(NextLevelToUnlock) - 1));
            RemoveUnlockTicket(NextLevelToUnlock);
        }
    }

    void Awake()
    {
        LoadLevelList();
    }

    /// <summary>
    /// Gets the unlock status of the level in increments until it's unlocked.
    /// </summary>
    /// <param name="levelName">The name of the level to check status of</param>
    /// <returns>The state of unlocking </returns>
    public static int LevelUnlockStatus(string levelName)
    {
        // A level with no entry counts as zero tickets; the key lookup is case-sensitive.
        if (Instance._UnlockStatus.ContainsKey(levelName))
        {
            return Instance._UnlockStatus[levelName];
        }
        return 0;
    }

    /// <summary>
    /// Gives one level a ticket
    /// </summary>
    public static void AddUnlockTicket()
    {
        // Gives the ticket to the level NextLevelToUnlock would name; does nothing when all levels
        // are owned.
        foreach (string level in Instance.Levels)
        {
            if (!IsLevelOwned(level))
            {
                AddUnlockTicket(level);
                break;
            }
        }
    }
    /// <summary>
    /// Gives one level a ticket
    /// </summary>
    /// <param name="levelName">The name of the level to give points to.</param>
    public static void AddUnlockTicket(string levelName)
    {
        if (Instance._UnlockStatus.ContainsKey(levelName))
        {
            // E.g. with 25 needed, 24 becomes 25 and the level unlocks; counts on owned levels
            // keep rising, because UnlockLevel then does nothing.
            Instance._UnlockStatus[levelName]++;

            if (Instance._UnlockStatus[levelName] >= Instance.UnlockTickets)
            {
                UnlockLevel(levelName);
            }
        }
        else
        {
            // A first ticket creates the entry at 1 without checking the threshold.
            Instance._UnlockStatus.Add(levelName, 1);
        }
        
        Instance.SaveLevelList();
    }
    /// <summary>
    /// Removes one level a ticket
    /// </summary>
    /// <param name="levelName">The name of the level to remove a ticket on.</param>
    public static void RemoveUnlockTicket(string levelName)
    {
        if (Instance._UnlockStatus.ContainsKey(levelName))
        {
            Instance._UnlockStatus[levelName]--;

            // The level unlocks here only if it is still at or above the threshold after the
            // decrement; a level with no entry is left untouched and nothing is saved.
            if (Instance._UnlockStatus[levelName] >= Instance.UnlockTickets)
            {
                UnlockLevel(levelName);
            }

            Instance.SaveLevelList();
        }
    }

    public static bool IsLevelOwned(string level)
    {
        if (Instance._UnlockStatus.ContainsKey(level))
        {
            return Instance._UnlockStatus[level] >= Instance.UnlockTickets;
        }
        return false;
    }
    /// <summary>
    /// Ensures that the specified level/scene is unlocked. The levelname set on the levelrepresentationgui determines the scene name.
    /// </summary>
    /// <param name="levelName">The name of the scene</param>
    public static void UnlockLevel(string level)
    {
        
        // The owned list holds lowercase names while count keys keep the given casing; setting the
        // count to exactly UnlockTickets makes IsLevelOwned agree with the list.
        if(!Instance._OwnedLevels.Contains(level.ToLower()))
        {
            Instance._UnlockStatus[level] = Instance.UnlockTickets;
            Instance._OwnedLevels.Add(level.ToLower());
            Instance.SaveLevelList();
        }
    }
    public static void RemoveLevel(string level)
    {
        if(Instance._OwnedLevels.Contains(level.ToLower()))
        {
            Instance._OwnedLevels.Remove(level.ToLower());
        }
        if(Instance._UnlockStatus.ContainsKey(level))
        {
            // The entry is zeroed rather than removed, so it is still written on save.
            Instance._UnlockStatus[level] = 0;
        }
        Instance.SaveLevelList();
    }
    public static void RemoveAllLevels()
    {
        // Iterates over a copy because assigning counts while enumerating the dictionary itself
        // can throw; mountains is matched case-insensitively and kept.
        foreach(KeyValuePair<string, int> kvp in new List<KeyValuePair<string, int>>(Instance._UnlockStatus))
        {
            if (kvp.Key.ToLower() == "mountains")
                continue;//Ignore mountains

            if (Instance._OwnedLevels.Contains(kvp.Key.ToLower()))
            {
                Instance._OwnedLevels.Remove(kvp.Key.ToLower());
            }
            if (Instance._UnlockStatus.ContainsKey(kvp.Key))
            {
                Instance._UnlockStatus[kvp.Key] = 0;
            }

            //Ensure na matter what, the level ownership is sent back to soomla
            string itemId = kvp.Key.ToLower() + "_level_id";
            // Also takes the whole balance of the store item whose id is the lowercase name plus
            // _level_id.
            if (Soomla.Store.StoreInventory.GetItemBalance(itemId) > 0)
            {
                Soomla.Store.StoreInventory.TakeItem(itemId, Soomla.Store.StoreInventory.GetItemBalance(itemId));
                Debug.LogError("TakeItem: " + itemId + " - " + Soomla.Store.StoreInventory.GetItemBalance(itemId));
            }
        }
        Instance.SaveLevelList();
    }

    private void SaveLevelList()
    {
        string[] unparsedLevels = new string[_OwnedLevels.Count];

        string[] unlockStatus = new string[_UnlockStatus.Count];

        for (int i = 0; i < _OwnedLevels.Count; i++)
        {
            unparsedLevels[i] = _OwnedLevels[i];
        }

        // Only count values are written, in dictionary enumeration order and without keys;
        // LoadLevelList gives them back to Levels by position.
        int unlockIndex = 0;
        foreach (KeyValuePair<string, int> kvp in _UnlockStatus)
        {
            unlockStatus[unlockIndex++] = kvp.Value.ToString();
        }

        CustomPlayerPrefs.SetEntry("OwnedLevels", string.Join(",", unparsedLevels));
        CustomPlayerPrefs.SetEntry("LevelUnlock", string.Join(",", unlockStatus));
    }
    private void LoadLevelList()
    {
        string unparsedOwnedLevels = CustomPlayerPrefs.GetString("OwnedLevels", string.Empty);

        if (!string.IsNullOrEmpty(unparsedOwnedLevels))
        {
            string[] level = unparsedOwnedLevels.Split(',');
            // The owned list is replaced on every load, unlike the counts.
            _OwnedLevels = new List<string>(level);
        }
        else
        {
            _OwnedLevels = new List<string>();
            _OwnedLevels.Add("mountains");
        }

        if (_UnlockStatus == null)
        {
            _UnlockStatus = new Dictionary<string, int>();
        }

        string unparsedUnlocks = CustomPlayerPrefs.GetString("LevelUnlock", string.Empty);

        if (!string.IsNullOrEmpty(unparsedUnlocks))
        {
            string[] level = unparsedUnlocks.Split(',');
            int i = 0;
            // Values map to Levels by position, e.g. Levels A, B, C with stored 100,3 give A 100
            // and B 3, and C gets no entry (status 0). Existing keys are not overwritten, and
            // int.Parse throws on a non-number.
            foreach (string l in Levels)
            {
                if (!_UnlockStatus.ContainsKey(l) && i < level.Length)
                {
                    _UnlockStatus.Add(l, int.Parse(level[i]));
                }
                i++;
            }
        }
        else
        {
            //Mountains are free. Always owned
            if (!_UnlockStatus.ContainsKey("mountains"))
            {
                // With no saved counts, mountains starts at 100, past the default UnlockTickets of
                // 25, and this state is saved at once.
                _UnlockStatus.Add("mountains", 100);
            }
            SaveLevelList();
        }
    }
}
