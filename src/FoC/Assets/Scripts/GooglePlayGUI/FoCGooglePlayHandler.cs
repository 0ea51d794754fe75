using UnityEngine;

public class FoCGooglePlayHandler : MonoBehaviour
{
	public delegate void LoginHandler();
	public static event LoginHandler OnSuccessfulLogin;

	void Start()
	{
		if (!Social.localUser.authenticated)
		{
			Social.localUser.Authenticate(success =>
			{
				if (success && OnSuccessfulLogin != null)
				{
					OnSuccessfulLogin();
				}
			});
		}
	}
}
