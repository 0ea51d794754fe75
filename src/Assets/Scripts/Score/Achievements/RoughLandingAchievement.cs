using System.Collections;
using UnityEngine;

public class RoughLandingAchievement : AchievementHandler 
{
	private void Start () 
	{
		StartCoroutine (SubscribeToLanding ());
	}
	
	private void OnDestroy()
	{
		LandingDetector landing = FindObjectOfType<LandingDetector> ();
		if (landing != null) 
			landing.OnRoughLanding -= landing_OnRoughLanding;
	}
	
	#region IEnumerators
	private IEnumerator SubscribeToLanding()
	{
		LandingDetector landing = null;
		while (landing == null)
		{
			landing = FindObjectOfType<LandingDetector>();
			yield return new WaitForSeconds(1.0f);
		}
		landing.OnRoughLanding += landing_OnRoughLanding;
	}
	#endregion

	private void landing_OnRoughLanding ()
	{
		UnlockAchievement ();
	}
}
