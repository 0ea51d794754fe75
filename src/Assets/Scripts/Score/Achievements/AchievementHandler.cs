using UnityEngine;

public class AchievementHandler : MonoBehaviour 
{
	public delegate void AchievementUnlockedHandler(AchievementHandler source);
	public event AchievementUnlockedHandler OnAchievementUnlocked;

	public string DisplayName;
	public Sprite AchievementSprite;
	public string AchievementID;

	public void UnlockAchievement(float progress = 100.0f)
	{
		if(Social.localUser.authenticated)
		{
			Social.ReportProgress(AchievementID, progress, 
			                      success => 
			                      {
				if(success && progress >= 100.0f && OnAchievementUnlocked != null)
					OnAchievementUnlocked(this);
			});
		}
	}
}
