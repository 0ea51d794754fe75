using UnityEngine;
using UnityEngine.SocialPlatforms;

public class FanFavouriteAchievement : AchievementHandler
{
	[SerializeField]
	private bool IsMissed;

	public void LevelGeneratorDone ()
	{
		FindObjectOfType<LandingDetector>().OnLanding += FanFavouriteAchievement_OnLanding;

		Checkpoints[] checkpoints = FindObjectsOfType<Checkpoints> ();
		foreach (Checkpoints checkpoint in checkpoints) {
			checkpoint.OnMissed += checkpoint_OnMissed;
		}
	}

	private void OnDestroy()
	{
		UnsubscribefFromLanding ();

		Checkpoints[] checkpoints = FindObjectsOfType<Checkpoints> ();
		foreach (Checkpoints checkpoint in checkpoints) {
			if(checkpoint != null)
				checkpoint.OnMissed -= checkpoint_OnMissed;
		}
	}

	private void checkpoint_OnMissed() 
	{
		IsMissed = true;
		UnsubscribefFromLanding ();
	}

	private void FanFavouriteAchievement_OnLanding()
	{
		// Unlock
		if (!IsMissed)
			UnlockAchievement ();
		UnsubscribefFromLanding ();
	}

	private void UnsubscribefFromLanding()
	{
		LandingDetector landing = FindObjectOfType<LandingDetector> ();
		if (landing != null)
			landing.OnLanding -= FanFavouriteAchievement_OnLanding;
	}
}
