using System.Collections;
using UnityEngine;

public class MillionPointsBabyAchievement : AchievementHandler 
{
	#region Variables
	[SerializeField]
	private ScoreTracker _ScoreTrackerRef;
	#endregion

	
	#region MonoBehaviour methods
	private void Start () 
	{
		StartCoroutine(CheckScore ());
	}
	#endregion
	
	
	#region Private methods
	private IEnumerator CheckScore()
	{
		bool unlocked = false;
		while (!unlocked) 
		{
			// Check score
			// If score is above just use Unlock
			if(_ScoreTrackerRef.CurrentScore > 1000000)
			{
				unlocked = true;
				UnlockAchievement();
			}

			yield return new WaitForSeconds(0.5f);
		}
	}
	#endregion
}
