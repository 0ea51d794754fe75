/*
 * Survives scene loads and, on each successful Google Play login, opens the saved game "SavedGame"
 * through CustomPlayerPrefs.
 */
using UnityEngine;

public class CloudSaveHandler : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (gameObject);
		FoCGooglePlayHandler.OnSuccessfulLogin += FoCGooglePlayHandler_OnSuccessfulLogin;
	}

	void OnDestroy () {
		FoCGooglePlayHandler.OnSuccessfulLogin -= FoCGooglePlayHandler_OnSuccessfulLogin;
	}

	void FoCGooglePlayHandler_OnSuccessfulLogin ()
	{
		CustomPlayerPrefs.OpenSavedGame ("SavedGame");
	}
}
