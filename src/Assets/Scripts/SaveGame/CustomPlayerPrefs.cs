using System.Collections.Generic;
using System.Text;
using GooglePlayGames;
using UnityEngine;

public static class CustomPlayerPrefs
{
	#region Private Variables
	private const string KEY_LIST = "CustomPlayerPrefs.Keys";
	private const string TYPE_INT = "int";
	private const string TYPE_STRING = "string";

	private static SavedGameMetadata _SavedGame;
	#endregion

	#region Public Methods
	public static int GetInt(string Key, int DefaultValue)
	{
		return PlayerPrefs.GetInt(Key, DefaultValue);
	}

	public static string GetString(string Key, string DefaultValue)
	{
		return PlayerPrefs.GetString(Key, DefaultValue);
	}

	public static bool GetBool(string Key, bool DefaultValue)
	{
		return PlayerPrefs.GetInt(Key, DefaultValue ? 1 : 0) != 0;
	}

	public static void SetEntry(string Key, int Value)
	{
		PlayerPrefs.SetInt(Key, Value);
		OnEntryChanged(Key, TYPE_INT);
	}

	public static void SetEntry(string Key, string Value)
	{
		PlayerPrefs.SetString(Key, Value);
		OnEntryChanged(Key, TYPE_STRING);
	}

	public static void SetEntry(string Key, bool Value)
	{
		PlayerPrefs.SetInt(Key, Value ? 1 : 0);
		OnEntryChanged(Key, TYPE_INT);
	}

	public static bool HasKey(string Key)
	{
		return LoadKeys().ContainsKey(Key);
	}

	public static void DeleteKey(string Key)
	{
		Dictionary<string, string> keys = LoadKeys();
		keys.Remove(Key);
		PlayerPrefs.DeleteKey(Key);
		SaveKeys(keys);
		PlayerPrefs.Save();
		WriteSavedGame();
	}

	public static void DeleteAll()
	{
		foreach (string key in LoadKeys().Keys)
		{
			PlayerPrefs.DeleteKey(key);
		}
		PlayerPrefs.DeleteKey(KEY_LIST);
		PlayerPrefs.Save();
		WriteSavedGame();
	}

	/// <summary>
	/// Opens the cloud saved game, applies its entries and from then on writes every change to it.
	/// </summary>
	public static void OpenSavedGame(string Name)
	{
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(Name, OnSavedGameOpened);
	}
	#endregion

	#region Saved Game
	private static void OnSavedGameOpened(SavedGameRequestStatus Status, SavedGameMetadata Game)
	{
		if (Status == SavedGameRequestStatus.Success)
		{
			PlayGamesPlatform.Instance.SavedGame.ReadBinaryData(Game, (readStatus, data) =>
			{
				if (readStatus == SavedGameRequestStatus.Success)
				{
					ApplySavedGame(data);
					_SavedGame = Game;
					WriteSavedGame();
				}
			});
		}
	}

	private static void ApplySavedGame(byte[] Data)
	{
		Dictionary<string, string> keys = LoadKeys();
		foreach (string line in Encoding.UTF8.GetString(Data).Split('\n'))
		{
			string[] fields = line.Split('\t');
			if (fields.Length != 3)
			{
				continue;
			}

			string key = Unescape(fields[0]);
			if (fields[1] == TYPE_INT)
			{
				PlayerPrefs.SetInt(key, int.Parse(fields[2]));
			}
			else
			{
				PlayerPrefs.SetString(key, Unescape(fields[2]));
			}
			keys[key] = fields[1];
		}
		SaveKeys(keys);
		PlayerPrefs.Save();
		// The owners read their entries in Awake; they read the restored ones again.
		foreach (MonoBehaviour owner in new MonoBehaviour[] { Object.FindObjectOfType<CoinOwner>(), Object.FindObjectOfType<AnimalOwner>(), Object.FindObjectOfType<LevelOwner>() })
		{
			owner.GetType().GetMethod("Awake", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(owner, null);
		}
	}

	private static void WriteSavedGame()
	{
		if (_SavedGame == null)
		{
			return;
		}

		StringBuilder data = new StringBuilder();
		foreach (KeyValuePair<string, string> entry in LoadKeys())
		{
			string value = entry.Value == TYPE_INT ? PlayerPrefs.GetInt(entry.Key, 0).ToString() : Escape(PlayerPrefs.GetString(entry.Key, string.Empty));
			data.Append(Escape(entry.Key)).Append('\t').Append(entry.Value).Append('\t').Append(value).Append('\n');
		}

		// A commit closes the saved game, so each write opens it again.
		PlayGamesPlatform.Instance.SavedGame.OpenWithAutomaticConflictResolution(_SavedGame.Filename, (openStatus, game) =>
		{
			if (openStatus == SavedGameRequestStatus.Success)
			{
				PlayGamesPlatform.Instance.SavedGame.CommitUpdate(game, Encoding.UTF8.GetBytes(data.ToString()), (status, committed) =>
				{
					if (status != SavedGameRequestStatus.Success)
					{
						Debug.LogWarning("Saved game not written: " + status);
					}
				});
			}
		});
	}
	#endregion

	#region Key List
	private static void OnEntryChanged(string Key, string Type)
	{
		Dictionary<string, string> keys = LoadKeys();
		keys[Key] = Type;
		SaveKeys(keys);
		PlayerPrefs.Save();
		WriteSavedGame();
	}

	/// <summary>
	/// The keys set through CustomPlayerPrefs with their types, kept as one PlayerPrefs entry of "key\ttype" lines.
	/// </summary>
	private static Dictionary<string, string> LoadKeys()
	{
		Dictionary<string, string> keys = new Dictionary<string, string>();
		foreach (string line in PlayerPrefs.GetString(KEY_LIST, string.Empty).Split('\n'))
		{
			string[] fields = line.Split('\t');
			if (fields.Length == 2)
			{
				keys[Unescape(fields[0])] = fields[1];
			}
		}
		return keys;
	}

	private static void SaveKeys(Dictionary<string, string> Keys)
	{
		StringBuilder list = new StringBuilder();
		foreach (KeyValuePair<string, string> entry in Keys)
		{
			list.Append(Escape(entry.Key)).Append('\t').Append(entry.Value).Append('\n');
		}
		PlayerPrefs.SetString(KEY_LIST, list.ToString());
	}

	private static string Escape(string Text)
	{
		return Text.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
	}

	private static string Unescape(string Text)
	{
		StringBuilder result = new StringBuilder();
		for (int i = 0; i < Text.Length; i++)
		{
			if (Text[i] == '\\' && i + 1 < Text.Length)
			{
				i++;
				switch (Text[i])
				{
					case 't':
						result.Append('\t');
						break;
					case 'n':
						result.Append('\n');
						break;
					case 'r':
						result.Append('\r');
						break;
					default:
						result.Append(Text[i]);
						break;
				}
			}
			else
			{
				result.Append(Text[i]);
			}
		}
		return result.ToString();
	}
	#endregion
}
