using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Ends a run when the player touches this object: scores the landing, shows the post-game canvas,
/// then checks the high score.
/// </summary>
public class LandingDetector : MonoBehaviour {

	#region events and delegates
	// Landing delegate
	public delegate void LandingHandler();
	// Handler for when player lands
	public event LandingHandler OnLanding;
	public event LandingHandler OnRoughLanding;
	public event LandingHandler OnSmoothLanding;
	#endregion

	#region public attributes
	public bool		_Active;
	// Reference to score tracker script
	private ScoreTracker _ScoreTracker;
	// Reference to PostGameCanvasRef
	public GameObject PostGameCanvasRef;
	// Menu Prefab
	public GameObject HighscorePrefab;
	// BackgroundLight Prefab
	public GameObject BackgroundLightPrefab;
	// Velocity under witch the landing is considered soft
	public float	SoftLandingVelocity;
	// Confetti Prefab
	public GameObject ConfettiPrefab;
	// Main Camera
	public Camera MainCameraReference;
	// Coins at start of avatarJump, used for landing bonus.
	public static int JumpCoins;

	public float zoompan = 1f;

	public bool PlayerLanded
	{
		get; private set;
	}
	#endregion

	#region Initialization functions
	// Use this for initialization
	void Start () {
		_Active = true;
		// Get score tracker component
		_ScoreTracker = FindObjectOfType< ScoreTracker >();
		// Find the postgamecanvas reference from the levelgenerator
		PostGameCanvasRef = FindObjectOfType< LevelGenerator >().PostGameCanvasRef;
		// deactivate the postgame canvas
		if( PostGameCanvasRef != null )
		{
			PostGameCanvasRef.SetActive( false );
		}
	}
	#endregion
	// Update is called once per frame
	void Update () {
		if( Input.GetKeyUp(KeyCode.L) )
		{
			// The L key lands without a collision, so no landing bonus or confetti.
			StartCoroutine( HandlePlayerLanding(null) );
		}
	}

	#region Public functions
	void OnCollisionEnter2D( Collision2D coll )
	{
		if(_Active && coll.gameObject.tag == "Player" )
		{
			StartCoroutine( HandlePlayerLanding( coll ) );
		}
	}
	#endregion

	#region Private functions
	IEnumerator HandlePlayerLanding ( Collision2D coll )
	{
		if (OnLanding != null)
			OnLanding();

		// Cleared so further player collisions do not start the sequence again.
		_Active = false;
		PlayerLanded = true;
		if(coll != null)
		{
			// Check for landing performance
			AddLandingBonus ( coll.gameObject.GetComponent<Rigidbody2D>() );
			// play celebration
			Celebration(coll);
		}

		try{
			// With a null collision this throws and the catch logs a warning instead; the
			// warning's own check allows null.
			GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Play").SetEventAction("Landing").SetEventLabel("CoinsCollected: " + (CoinOwner.Coins - JumpCoins) + " Quality: " + (coll.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < 21 ) ) );
		} catch {
			Debug.LogWarning("Missing Google Analytics - Event log failed: Landing " + "CoinsCollected: " + (CoinOwner.Coins - JumpCoins) + " Quality: " + (coll != null && coll.gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < 21 ) );
		}

		// Save game played
		RegisterPlayedGame();

		// The canvas appears 2 seconds after landing and the high score check 2 seconds after
		// that.
		yield return new WaitForSeconds(2f);

		// Show PostGameCanvas
		ShowPostGameCanvas();

		yield return new WaitForSeconds(2f);
		HighscoreCheck();
	}

	/// <summary>
	/// Adds the landing bonus based on the landing velocity.
	/// </summary>
	void AddLandingBonus ( Rigidbody2D avatarBody )
	{
		if( avatarBody != null )
		{
			var softLand = avatarBody.velocity.magnitude < SoftLandingVelocity;
			// Ratio of soft speed to landing speed, capped at 2: soft 10 and speed 5 gives 2,
			// speed 20 gives 0.5. Speed 0 divides to infinity and clamps to 2. A rough landing
			// always has speed ≥ soft, so its ratio is at most 1.
			var velocityMultiplier = Mathf.Clamp( SoftLandingVelocity / avatarBody.velocity.magnitude, 0, 2 );
			if(softLand)
			{
				var pointPopUp = _ScoreTracker.AddSpecialLandingPoints( Mathf.RoundToInt( _ScoreTracker.CurrentScore * velocityMultiplier ), Localization.GetLocalization(102), true );
				pointPopUp.GetComponentInChildren<Outline>().effectDistance = new Vector2(3,-3);
				
				if (OnSmoothLanding != null)
					OnSmoothLanding();
			}
			else
			{
				// A rough landing subtracts that fraction of the score, e.g. speed 20 against soft
				// 10 loses half.
				var pointPopUp = _ScoreTracker.AddSpecialLandingPoints( -1 * Mathf.RoundToInt( _ScoreTracker.CurrentScore * velocityMultiplier ), Localization.GetLocalization(103), true );
				pointPopUp.GetComponentInChildren<Outline>().effectDistance = new Vector2(3,-3);

				if (OnRoughLanding != null)
					OnRoughLanding();
					
				// Shake grows with speed: speed 30 gives 0.6.
				Camera.main.GetComponent<CameraController>().ShakeCamera( 0.02f * avatarBody.velocity.magnitude, 0.2f );
			}

			_ScoreTracker.JumpStarted = false;	
		}
	}

	/// <summary>
	/// Shows the postgame canvas with its animation
	/// </summary>
	void ShowPostGameCanvas()
	{
		if( PostGameCanvasRef != null )
		{
			PostGameCanvasRef.SetActive( true );
			PostGameCanvasRef.GetComponent< Canvas >().enabled = true;
			PostGameCanvasRef.GetComponent< GameControlGUI >().OnPlayerLanded();
		}
	}

	/// <summary>
	/// Registers the played game.
	/// </summary>
	void RegisterPlayedGame()
	{
		var gamesPlayed = CustomPlayerPrefs.GetInt( "GamesPlayed", 0 );
		CustomPlayerPrefs.SetEntry( "GamesPlayed", gamesPlayed + 1 );

		if( CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ) == "marko" )
		{
			// For the "marko" avatar the count is reset to zero after every game.
			CustomPlayerPrefs.SetEntry( "GamesPlayed", 0 );
		}
	}
		
	/// <summary>
	/// Check for new highscores and notify player.
	/// </summary>
	void HighscoreCheck()
	{
		var currentHighscore = CustomPlayerPrefs.GetInt("HighScore", 0);
		if( _ScoreTracker.CurrentScore > currentHighscore )
		{
			CustomPlayerPrefs.SetEntry( "HighScore", _ScoreTracker.CurrentScore );
			GameObject highScoreText = Instantiate(HighscorePrefab);
			highScoreText.transform.SetParent(GameObject.FindWithTag("PostGameCanvas").transform, false);
			// Index 3 places the popup at a fixed spot in the canvas order.
			highScoreText.transform.SetSiblingIndex(3);

			if(BackgroundLightPrefab != null)
			{
				GameObject bgLight = Instantiate(BackgroundLightPrefab);
				bgLight.transform.SetParent(GameObject.FindWithTag("PostGameCanvas").transform, false);
				// Inserted at 3 after the highscore text, so it sits before it and draws behind
				// it.
				bgLight.transform.SetSiblingIndex(3);
			}
		} else {

			Debug.Log ("Request Banner ad branch");

			// Load the banner
			BannerAdHandler adHandler = FindObjectOfType<BannerAdHandler>();
			if(adHandler != null)
			{
				Debug.Log ("Request Banner ad");
				adHandler.RequestBannerAd();
			}
		}

		SubmitToGooglePlayLeaderboard();

		GameObject scoreUI = GameObject.FindWithTag( "ScoreUI" );
		if( scoreUI != null )
		{
			scoreUI.SetActive( false );
		}
	}

	void SubmitToGooglePlayLeaderboard()
	{
		if(Social.localUser.authenticated)
		{
			// Reports the stored all-time high score, not this run's score.
			var highscore = CustomPlayerPrefs.GetInt("HighScore", 0);
			Social.ReportScore(highscore, "YOUR_LEADERBOARD_ID", (bool success) => {
				Debug.LogError("Score submission success = " + success);
			});
		}
	}
	/// <summary>
	/// Celebrate with confetti
	/// </summary>
	private void Celebration ( Collision2D coll )
	{
		// Spawn confetti
		if(ConfettiPrefab != null)
		{
			Instantiate(ConfettiPrefab, 
				            new Vector3(0, coll.contacts[0].point.y + 25 ), 
				            Quaternion.identity);

			// play applause, player only when celebration occurs
			GetComponent<AudioSource>().Play();
		}
	}
	#endregion
}
