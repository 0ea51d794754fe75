using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AccuracyHandler : MonoBehaviour 
{
	public enum AccuracyLevels {PERFECT, COOL, NICE, OK, BARELY, MISS}

	#region Structs
	[System.Serializable]
	public struct AccuracySettings
	{
		public AccuracyLevels Level;
		public GameObject NotificationPrefab;
		public float Multiplier;
		public float DistanceCap;
	};
	#endregion

	#region Variables
	[SerializeField]
	private AccuracySettings[] _AccuracySettings;
	[SerializeField]
	private RectTransform _InfoHolder;

	private static AccuracyHandler _Handler;

	private SortedDictionary<AccuracyLevels, int> _AccuracyStats = new SortedDictionary<AccuracyLevels, int>();
	#endregion


	#region Private methods
	private void RegisterHit(AccuracyLevels Accuracy)
	{
		if (_AccuracyStats.ContainsKey(Accuracy))
			_AccuracyStats[Accuracy]++;
		else
			_AccuracyStats[Accuracy] = 1;

		for(int i = 0; i < _InfoHolder.childCount; i++)
		{
			Text text = _InfoHolder.GetChild(i).GetComponent<Text>();
			if(_AccuracyStats.ContainsKey((AccuracyLevels)i))
			{
				text.text = _AccuracyStats[(AccuracyLevels)i].ToString();
			}
			else
			{
				text.text = "0";
			}
		}
	}
	#endregion


	#region Public methods
	public static GameObject GetAccuracyNotificationPrefab(AccuracyLevels Accuracy)
	{
		foreach(AccuracySettings accSettings in Handler._AccuracySettings)
		{
			if(accSettings.Level == Accuracy)
			{
				Handler.RegisterHit(Accuracy);
				return accSettings.NotificationPrefab;
			}
		}
		return null;
	}

	public static float GetAccuracyMultiplier(AccuracyLevels Accuracy)
	{
		foreach(AccuracySettings accSettings in Handler._AccuracySettings)
		{
			if(accSettings.Level == Accuracy)
			{
				return accSettings.Multiplier;
			}
		}
		return 1.0f;
	}

	public static int GetAccuracyCount(AccuracyLevels level)
	{
		if (Handler._AccuracyStats.ContainsKey (level))
			return Handler._AccuracyStats [level];
		else
			return 0;
	}

	public static AccuracyLevels GetAccuracyForDistance(float Distance, float MaxDistance)
	{
		foreach(AccuracySettings accSettings in Handler._AccuracySettings)
		{
			float currentDistanceCap = (accSettings.DistanceCap / 100.0f) * MaxDistance;
			if(Distance < currentDistanceCap)
				return accSettings.Level;
		}
		return AccuracyLevels.MISS;
	}
	#endregion


	#region Properties
	private static AccuracyHandler Handler
	{
		get
		{
			if(_Handler == null)
				_Handler = FindObjectOfType<AccuracyHandler>();
			return _Handler;
		}
	}
	#endregion
}
