using UnityEngine;
using UnityEngine.SceneManagement;

public class PerfectStreakAchievement : AchievementHandler
{
	[SerializeField]
	private int _PerfectStreak;
	[SerializeField]
	private int _StreakLimit = 5;

	private void Start ()
	{
		LevelGenerator.OnLevelGenerated += LevelGeneratorDone;
	}
	
	private void OnDestroy()
	{
		LevelGenerator.OnLevelGenerated -= LevelGeneratorDone;

		Checkpoints[] checkpoints = FindObjectsOfType<Checkpoints> ();
		foreach (Checkpoints checkpoint in checkpoints) 
			checkpoint.OnChecked -= checkpoint_OnChecked;
	}
	
	public void LevelGeneratorDone (LevelGenerator source)
	{
		Checkpoints[] checkpoints = FindObjectsOfType<Checkpoints> ();
		foreach (Checkpoints checkpoint in checkpoints) 
			checkpoint.OnChecked += checkpoint_OnChecked;
	}
	
	private void checkpoint_OnChecked(AccuracyHandler.AccuracyLevels accuracy) 
	{
		if (accuracy == AccuracyHandler.AccuracyLevels.PERFECT)
			_PerfectStreak++;
		else
			_PerfectStreak = 0;

		if (_PerfectStreak >= _StreakLimit)
		{
			// Unlock
			UnlockAchievement();
		}
	}
}
