using UnityEngine;

public class LikeMyBirthdayAchievement : AchievementHandler 
{
	public int UnlockNumber = 50;

	public void OnPackageOpened(int opened)
	{
		Debug.Log ("Birthday achievement check: " + opened);
		if (opened >= UnlockNumber)
			UnlockAchievement ();
	}
}
