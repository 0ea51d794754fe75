/*
 * An asset holding one language's name, ID and strings, where a string's list index is its lookup
 * key.
 */
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("Scripts/Localization/Locale")]
[CreateAssetMenu(menuName = "Localization/Locale", fileName = "Locale")]
public class Locale : ScriptableObject
{
    public string Name;
    public int DatabaseID;

    [SerializeField]
    [HideInInspector]
    List<string> _Localization = new List<string>();

    public void AddLocalization(string Text)
    {
        _Localization.Add(Text);
    }

    public List<string> Localization
    {
        // Returns the list itself, not a copy.
        get { return _Localization; }
    }
}
