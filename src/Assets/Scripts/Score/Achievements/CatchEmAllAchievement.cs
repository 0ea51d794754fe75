using UnityEngine;

public class CatchEmAllAchievement : AchievementHandler 
{
	#region Variables
	[SerializeField]
	private AnimalOwner _AnimalOwnerRef;
	#endregion
	
	private void Start () 
	{

	}
	
	private void Update () 
	{
	
	}

	#region Public methods
	public void CheckProgress()
	{
		UnlockAchievement(((float)AnimalOwner.NumberOfOwnedAnimals() / (float)AnimalOwner.NumberOfUnlockableAnimals()) * 100.0f);
	}
	#endregion
}
