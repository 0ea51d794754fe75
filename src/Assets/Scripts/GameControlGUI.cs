/*
 * Runs the pre-jump and post-game controls. The avatar's jump hides this panel and marks the score
 * tracker as started, Escape returns to the menu, and buttons restart, open the highscore list or
 * share on Facebook. Each scene change first asks a BannerAdHandler, if present, to destroy its
 * banner. Sharing is a callback chain: it initializes if needed and logs in if needed. It then
 * posts a feed entry with the current score and an image chosen by the saved avatar name.
 */
using UnityEngine;
using System.Collections;

public class GameControlGUI : MonoBehaviour {
	
	[SerializeField]
	private ScoreTracker _ScoreTrackerRef;
	public Collider2D JumpPlatform;
	public AdSupport AdSupportRef;

	public UnityEngine.UI.Text ScoreText;
	public UnityEngine.UI.Text InternetConnectionText;
	[SerializeField]
	private HighscoreListGUI HighscoreWindowPrefab;
	[SerializeField]
	private UnityEngine.UI.Text _CurrentHighScoreTextRef;

	void Start () {
		AdSupportRef = FindObjectOfType<AdSupport> ();
		AvatarController avatar = FindObjectOfType<AvatarController> ();
		avatar.OnJump += (v) => {
			StartGame ();
		};

		EscapeKeyHandler handler = GetComponent<EscapeKeyHandler> ();
		handler.DismissBaseHandling ();
		handler.OnEscapePressed += GameControlGUI_OnEscapePressed;
	}

	void GameControlGUI_OnEscapePressed ()
	{
		BackToMenu ();
	}

	public void OnPlayerLanded ()
	{
		if (ScoreText != null)
		{
			ScoreText.text = _ScoreTrackerRef.GetFormattedScoreString ();
		}
	}

	public void StartGame () {
		// Jump events without a chosen avatar or after landing leave the panel and score
		// untouched.
		if (!AvatarController.HasAvatar || FindObjectOfType<LandingDetector>().PlayerLanded)
		{
			return;
		}
		_ScoreTrackerRef.JumpStarted = true;
		gameObject.SetActive (false);
	}
	
	public void RestartGame ()
	{
		AvatarController avatar = FindObjectOfType<AvatarController> ();

		// For one particular saved avatar, a restart after jumping returns to the menu instead of
		// reloading Play.
		if (avatar != null && avatar.Jumped && CustomPlayerPrefs.GetString("LastAvatar", "") == "marko")
		{
			Application.LoadLevel ("Menu");
			return;
		}
		
		InitiateBannerDestruction ();

		Application.LoadLevel ("Play");
	}

	void InitiateBannerDestruction ()
	{
		BannerAdHandler h = FindObjectOfType<BannerAdHandler> ();
		if (h != null)
		{
			h.DestroyBannerAd ();
		}
	}

	public void BackToMenu () {
		InitiateBannerDestruction ();

		Application.LoadLevel ("Menu");
	}

	public void ShowCurrentHighsore (int score) {
		if (_CurrentHighScoreTextRef != null)
		{
			_CurrentHighScoreTextRef.gameObject.SetActive (true);
			_CurrentHighScoreTextRef.text = "HIGH SCORE: " + ScoreTracker.FormatScoreString (score);
		}
	}
	
	public void OnHighscoreButtonPressed (UnityEngine.UI.Button HighscoreButton) {
		InitiateBannerDestruction ();
		// Only one highscore window is created at a time.
		if (FindObjectOfType<HighscoreListGUI> () == null)
		{
			HighscoreListGUI.Source = gameObject;
			HighscoreListGUI window = Instantiate (HighscoreWindowPrefab);
			window.InitializeWindow (window.gameObject, gameObject);
		}
		Welsato.Tracking.SendEvent ("Settings", "ButtonPress - Highscore");
	}

	public void OnFacebookPostButtonPressed () {
		if (!FB.IsInitialized) {
			FB.Init (FBInitialzed);
		} else {
			FBInitialzed ();
		}
	}

	private void FBInitialzed () {
		Debug.LogWarning ("Init callback");
		if (!FB.IsLoggedIn) {
			FB.Login (string.Empty, FacebookLoginCallback);
		} else {
			FBLoggedIn ();
		}
	}

	void FacebookLoginCallback (FBResult result) {
		Debug.LogWarning (result.Text);
		
		// An empty Error counts as a successful login; any error leads to the connection check
		// below.
		if (string.IsNullOrEmpty (result.Error)) {
			FBLoggedIn ();
		} else {
			StartCoroutine (NoInternetConnectionTextDisplay ());
		}
	}

	void FBLoggedIn () {

		if (FB.IsLoggedIn) {
			ScoreTracker tracker = FindObjectOfType<ScoreTracker> ();
			string imageUrl = "http://game-images.example/facebook_images/face_" + CustomPlayerPrefs.GetString ("LastAvatar", "") + ".png";
			FB.Feed (string.Empty,
			         string.Empty,
			         "Fall of Cutie",
			         "I just finished a round in Fall of Cutie.",
			         "I got " + tracker.CurrentScore + " score with the " + CustomPlayerPrefs.GetString ("LastAvatar", "") + ".",
			         imageUrl);
		}
	}

	System.Collections.IEnumerator NoInternetConnectionTextDisplay () {
		// The message appears only when MiscUtils reports no connection, and hides after five
		// seconds.
		if (MiscUtils.HasConnection ()) {
			yield break;
		}

		InternetConnectionText.gameObject.SetActive (true);

		yield return new WaitForSeconds (5f);

		InternetConnectionText.gameObject.SetActive (false);
	}
}
