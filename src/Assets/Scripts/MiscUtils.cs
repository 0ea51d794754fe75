using UnityEngine;

public static class MiscUtils
{
	/// <summary>
	/// Searches the hierarchy below Parent for a transform with the given name.
	/// </summary>
	public static Transform GetChild(Transform Parent, string Name)
	{
		foreach (Transform child in Parent)
		{
			if (child.name == Name)
			{
				return child;
			}
			Transform found = GetChild(child, Name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public static bool HasConnection()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
