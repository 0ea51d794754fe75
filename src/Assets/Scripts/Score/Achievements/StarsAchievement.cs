using UnityEngine;

public class StarsAchievement : AchievementHandler 
{
	#region Variables
	[SerializeField]
	private ScoreTracker _ScoreTrackerRef;

	private int _StarsCollected;
	[SerializeField]
	private int _StarGoal = 3;
	#endregion
	
	#region MonoBehaviour methods
	private void Start () 
	{
		_StarsCollected = 0;
		if(_ScoreTrackerRef == null)
		{
			_ScoreTrackerRef = FindObjectOfType<ScoreTracker>();
		}
		_ScoreTrackerRef.OnStarcomboChanged += _ScoreTrackerRef_OnStarComboChanged;
		Bonuswheel.Bonuses currentBonus = (Bonuswheel.Bonuses)CustomPlayerPrefs.GetInt("RolledBonus", (int)Bonuswheel.Bonuses.NONE);
		if(currentBonus == Bonuswheel.Bonuses.STAR)
		{
			_StarGoal += 1;
		}
	}
	
	private void OnDestroy()
	{
		_ScoreTrackerRef.OnStarcomboChanged -= _ScoreTrackerRef_OnStarComboChanged;
	}
	
	private void _ScoreTrackerRef_OnStarComboChanged ()
	{
		_StarsCollected++;
		if(_StarsCollected >= _StarGoal)
		{
			UnlockAchievement();
		}
	}
	#endregion
}
