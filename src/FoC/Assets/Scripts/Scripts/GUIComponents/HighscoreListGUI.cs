/*
 * Drives a paged online highscore window. InitializeWindow restores the stored name, then
 * GetPlayerList posts a form request, parses the reply into _HighscoreList, and SetupRows rebuilds
 * up to ROW_PER_PAGE row objects. ResizeClientArea runs at frame end to size the holder, set the
 * page buttons and scroll to a row matching the input field. Name edits drive autocomplete and
 * highlighting. Submitting stores the score locally, keyed by name plus last avatar, and
 * SubmitScore posts it and refetches the list. _LastName is static, so it is shared by every
 * instance.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class HighscoreListGUI : MonoBehaviour {

	#region Private members

	/// <summary>
	/// Immutable record of one parsed server entry: name, score and animal name, taken from one
	/// comma-separated record.
	/// </summary>
	private struct HighscoreElement
	{
		internal readonly string UserName;
		internal readonly int UserScore;
		internal readonly string Animal;

		public HighscoreElement(string UserName, int UserScore, string Animal)
		{
			this.UserName = UserName;
			this.UserScore = UserScore;
			this.Animal = Animal;
		}
	}
	/// <summary>
	/// Requests ask for one entry more than this, so a list Count above it means a further page
	/// exists.
	/// </summary>
	private const int			ROW_PER_PAGE = 50;
	// For coloring highlighted username row
	[SerializeField]
	private GameObject			PlayerRowPrefab;
	[SerializeField]
	private Color				_HighlightedRowColor;

	[SerializeField]
	private Color				_NormalRowColor;
	// Current offset for leaderboard rows per page
	private int					_PlayerRowOffset = 0;
	// Saving last input field text for usability
	private string				_LatestText = "";
	// Lockin submitButton
	private bool				_AlreadySubmitted = false;
	// Variables for nicer layout
	[SerializeField]
	private Button				_SubmitButton;
	[SerializeField]
	private RectTransform		_LeaderboardHolder;
	[SerializeField]
	private GameObject			_AutoCompleteButton;
	[SerializeField]
	private Button				_PrevPageButton;
	[SerializeField]
	private Button				_NextPageButton;
	[SerializeField]
	private Text				_AutoCompleteSuggestion;
	// Highscore list
	private List<HighscoreElement>	_HighscoreList;
	// Last name input
	private static string		_LastName;

	#endregion
	
	#region Public members

	/// <summary>
	/// Window that InitializeWindow hides and OnCloseButtonPressed shows again; it may be null, in
	/// which case nothing is hidden.
	/// </summary>
	public static GameObject Source;

	#endregion

	#region Public functions

	public void InitializeWindow (GameObject parent = null, GameObject fromParent = null)
	{
		GUIWindowHandler comp = GetComponent<GUIWindowHandler>();
		if (comp != null) {
			// A null argument keeps the handler's existing value through ??.
			comp.Parent = parent?? comp.Parent;
			comp.FromParent = fromParent?? comp.FromParent;
		}

		_LastName = CustomPlayerPrefs.GetString( "LastName", string.Empty );
		// Submit is enabled only when nothing was submitted yet, a ScoreTracker reports a positive
		// score and a name is stored.
		_SubmitButton.interactable = !_AlreadySubmitted && GetScore () > 0 && _LastName.Length > 0;
		if(!string.IsNullOrEmpty( _LastName ))
		{
			var inp = GetComponentInChildren<InputField>();
			if(inp != null)
			{
				_AutoCompleteSuggestion.text = _LastName;
				// Puts the stored name into the suggestion so the autocomplete handler copies it
				// into the input field and saves it again.
				OnAutoCompleteButtonPressed();
			}
		}

		StartCoroutine(GetPlayerList( AnimalFilterGUI.LastFilter ));

		FindObjectOfType<UnityStandardAssets.ImageEffects.BlurOptimized>().enabled = false;

		if ( Source == null )
			return;

		// Deactivate source 
		Source.SetActive(false);
	}

	/// <summary>
	/// Escape behaves exactly like the close button: it restores Source and destroys this window.
	/// </summary>
	void HighscoreListGUI_OnEscapePressed ()
	{
		OnCloseButtonPressed();
	}

	/// <summary>
	/// Rebuilds the visible rows from _HighscoreList. Destroy takes effect at frame end, so old
	/// children still count until then, and ResizeClientArea waits for that before measuring.
	/// </summary>
	void SetupRows()
	{
		// Get rid of old rows
		for(var i = 0; i < _LeaderboardHolder.childCount; i++)
			Destroy(_LeaderboardHolder.GetChild(i).gameObject );

		// The holder parent's second child serves as the empty or status message. It is shown, and
		// rows are skipped, when the list is null or empty.
		var groupTitle = _LeaderboardHolder.parent.GetChild(1) as RectTransform;
		groupTitle.gameObject.SetActive( _HighscoreList == null || _HighscoreList.Count == 0 );
		// Return if highscore is not found.
		if(groupTitle.gameObject.activeSelf)
			return;
		
		// Setup new rows
		var count = 0;
		// Only the first ROW_PER_PAGE entries are drawn; the extra fetched entry only signals that
		// a next page exists.
		foreach(var user in _HighscoreList.GetRange(0, System.Math.Min(ROW_PER_PAGE, _HighscoreList.Count)))
		{
			count++;
			// Create instance
			var row = Instantiate( PlayerRowPrefab );
			// Parent
			row.transform.SetParent( _LeaderboardHolder );
			// Assign rankings
			var texts = new List<Text>();
			row.GetComponentsInChildren<Text>(texts);
			// Rank is the 1-based position plus the page offset: with offset 50, the third row
			// shows 53.
			texts[0].text = (count+_PlayerRowOffset).ToString();// Ranking Number
			texts[1].text = user.UserName;// User name
			// Formats with group separators, then replaces commas with spaces: 1234567 becomes "1
			// 234 567" where the culture's separator is a comma.
			texts[2].text = string.Format("{0:n0}",user.UserScore).Replace(",", " ");// User score
			
			// The row's third child holds the animal image. It keeps the prefab sprite when the
			// matched animal has no image.
			var image = row.transform.GetChild(2).GetComponent<Image>();
			var playableAnimalList = FindObjectOfType<PlayableAnimalList>();
			
			var playableAnimal = playableAnimalList.GetAnimalByName(user.Animal);
			
			if(playableAnimal.Image != null)
				image.sprite = playableAnimal.Image;

		}
		StartCoroutine(ResizeClientArea());
	}

	/// <summary>
	/// Colors every row, highlighting each row whose name text exactly equals the input
	/// (case-sensitive), and scrolls to it. Returns whether any row matched.
	/// </summary>
	bool HighlightSelectedPlayerRow()
	{
		InputField inputField = GetComponentInChildren<InputField>();

		var retBool = false;
		for(int i = 0; i < _LeaderboardHolder.childCount; i++)
		{
			var texts = new List<Text>();

			Transform rowTrans = _LeaderboardHolder.GetChild(i);
			rowTrans.GetComponentsInChildren<Text>(texts);
			if( texts[1].text == inputField.text )
			{
				rowTrans.GetComponent<Image>().color = _HighlightedRowColor;
				
				// Maps the row index to 0..1 and scrolls to it. With 50 rows, row 10 gives 10/49 ≈
				// 0.2, so the position is about 0.8 from the top. Max(1, …) avoids dividing by
				// zero with a single row.
				var rowPosition = Mathf.Clamp01(i/(float)Mathf.Max(1, _LeaderboardHolder.childCount-1));
				_LeaderboardHolder.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1-rowPosition;
				retBool = true;
			}
			else
			{
				rowTrans.GetComponent<Image>().color = _NormalRowColor;
			}	
		}
		return retBool;
	}

	/// <summary>
	/// Returns 0 when the scene has no ScoreTracker, which keeps submit disabled.
	/// </summary>
	int GetScore()
	{
		ScoreTracker scoreTracker = FindObjectOfType< ScoreTracker >();
		if( scoreTracker != null )
		{
			return scoreTracker.CurrentScore;
		}

		return 0;
	}

	/// <summary>
	/// Goes back to the first page before refetching, so the filtered list starts at rank 1.
	/// </summary>
	public void OnAnimalFilterChanged()
	{
		// Get player list based on selectedAnimal
		_PlayerRowOffset = 0;
		StartCoroutine(GetPlayerList(AnimalFilterGUI.LastFilter));
	}


	IEnumerator	ResizeClientArea()
	{
		yield return new WaitForEndOfFrame();
		// Page Button Check
		_PrevPageButton.gameObject.SetActive( _PlayerRowOffset > 0 || _HighscoreList.Count > ROW_PER_PAGE );
		_NextPageButton.gameObject.SetActive( _PlayerRowOffset > 0 || _HighscoreList.Count > ROW_PER_PAGE );

		// Leaderboard row check and view
		// Return if no rows available
		if(_LeaderboardHolder.childCount == 0 )
			yield break;
		// Resize row container
		var rowHeight = 0f;
		if(_LeaderboardHolder.GetChild(0) as RectTransform != null )
		{
			rowHeight = (_LeaderboardHolder.GetChild(0) as RectTransform).rect.height;
		}
		// Assumes every row has the first row's height: 20 rows of 40 units make the holder 800
		// tall.
		_LeaderboardHolder.SetSizeWithCurrentAnchors( RectTransform.Axis.Vertical, rowHeight * _LeaderboardHolder.childCount );

		// If rowholder height is larger than parent, then vertical scrolling allowed
		if( _LeaderboardHolder.rect.height > (_LeaderboardHolder.parent as RectTransform).rect.height)
		{
			_LeaderboardHolder.GetComponentInParent<ScrollRect>().vertical = true;

		}

		// Next/Previous page graphics set
		_PrevPageButton.interactable = _PlayerRowOffset > 0;
		// Next is usable only when the server returned more than ROW_PER_PAGE entries.
		_NextPageButton.interactable = _HighscoreList.Count > ROW_PER_PAGE;

		// Name row highlighting
		var inp = GetComponentInChildren<InputField>();
		// Highlighting runs only for non-empty input. When it finds no match, the view jumps to
		// the top.
		if( inp == null || string.IsNullOrEmpty(inp.text) || !HighlightSelectedPlayerRow() )
		{
			_LeaderboardHolder.GetComponentInParent<ScrollRect>().verticalNormalizedPosition = 1;
		}
	}

	IEnumerator SubmitScore(int PreviousBest)
	{
		WWWForm postSubmitScoreForm = new WWWForm();
		postSubmitScoreForm.AddField("Service", "SubmitScore");
		postSubmitScoreForm.AddField("PlayerName", _LastName);
		// Sends the local best for name plus avatar, which OnSubmitButtonPressed has just raised
		// to the current score.
		postSubmitScoreForm.AddField("PlayerScore", CustomPlayerPrefs.GetInt(_LastName + CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ) + "Score", 0));
		postSubmitScoreForm.AddField("AnimalName", CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ));
		WWW postSubmitScore = new WWW("http://highscores.example/focweb/foc_highscore.php", postSubmitScoreForm);
		
		yield return postSubmitScore;

		// On a request error, restores the previous best so a later press sees the score as new
		// again, and re-enables submit.
		if(!string.IsNullOrEmpty(postSubmitScore.error))
		{
			// Not sent: the score stays to be submitted again
			CustomPlayerPrefs.SetEntry( _LastName + CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ) + "Score", PreviousBest );
			_AlreadySubmitted = false;
			_SubmitButton.interactable = true;
		}

		// Refetches the list whether or not the post succeeded.
		StartCoroutine(GetPlayerList(AnimalFilterGUI.LastFilter));
	}

	IEnumerator GetPlayerList (string ForAnimal = null)
	{
		// Set score - get post
		WWWForm postGetScoreForm = new WWWForm();
		postGetScoreForm.AddField("Service", "GetHighscores");
		// One entry past the page size lets ResizeClientArea tell whether a next page exists.
		postGetScoreForm.AddField("PlayerPerPage", ROW_PER_PAGE + 1);
		postGetScoreForm.AddField("PageOffset", _PlayerRowOffset);
		if( !string.IsNullOrEmpty( ForAnimal ) )
			postGetScoreForm.AddField("AnimalName", ForAnimal);
		WWW postGetScore = new WWW("http://highscores.example/focweb/foc_highscore.php", postGetScoreForm);
		
		yield return postGetScore;

		// Only errors that mention "host" show the offline message and leave the rows untouched.
		// Other errors fall through to parsing the response text.
		if(!string.IsNullOrEmpty(postGetScore.error) && postGetScore.error.ToLower().Contains("host"))
		{
			var holderSibling = _LeaderboardHolder.parent.GetChild(1) as RectTransform;
			holderSibling.GetComponent<Text>().text = "No internet connection.";
			yield break;
		}

		// A "no data" reply, in any letter case, yields an empty list, so SetupRows shows the
		// empty message.
		if(postGetScore.text.ToLower() == "no data")
		{
			_HighscoreList = new List<HighscoreElement>();
			SetupRows();
			yield break;
		}
		_HighscoreList = new List<HighscoreElement>();
		// Example: "OK!ann,120,fox;bob,90,cat;" gives two entries; the empty piece after the last
		// ';' is skipped.
		string[] datas = postGetScore.text.Replace("OK!", string.Empty).Split(';');
		foreach(var data in datas)
		{
			if(string.IsNullOrEmpty(data))
				continue;
			string[] values = data.Split(',');
			_HighscoreList.Add(new HighscoreElement(values[0], int.Parse(values[1]), values[2]));
			// Each fetched score overwrites the local best stored under name plus animal, which
			// submitting later compares against.
			CustomPlayerPrefs.SetEntry( values[0] + values[2] + "Score", int.Parse(values[1]) );
		}

		SetupRows();
	}


	public void OnNameInputValueChanged(string Value)
	{
		var inputField = GetComponentInChildren<InputField>();
		if(inputField != null)
		{
			// Check for empty or longer text (for autocomplete feature)
			if( string.IsNullOrEmpty( Value ) && _LatestText.Length > 1 )
			{
				// Clearing the field after text of two or more characters puts that text back
				// instead of leaving it empty.
				inputField.text = _LatestText;
				return;
			}

			// Unlike InitializeWindow, this check ignores _AlreadySubmitted; OnSubmitButtonPressed
			// still returns early once a submit is in progress.
			_SubmitButton.interactable = Value.Length > 0 && GetScore() > 0;
			
			var inputTrans = inputField.GetComponent<RectTransform>();
			if(inputTrans != null)
			{
				var emptyMatch = true;
				// Check if any of the player names start with inputfield value
				if( Value.Length > 0 && Value != _AutoCompleteSuggestion.text && _HighscoreList != null )
				{
					foreach( var user in _HighscoreList )
					{
						// Case-insensitive prefix match; the first match in list order wins, so
						// "jo" suggests "John" if John comes before "Joan".
						if( user.UserName.Length >= Value.Length && user.UserName.ToLower().Substring(0, Value.Length) == Value.ToLower() )
						{
							
							_AutoCompleteSuggestion.text = user.UserName;
							emptyMatch = false;
							break;
						}
					}
				}
				
				// Is the autocomplete hidden or not
				var hideAutoComplete = emptyMatch || Value == _AutoCompleteSuggestion.text || string.IsNullOrEmpty(_AutoCompleteSuggestion.text);
				
				// The button is hidden when nothing matched, when the input already equals the
				// suggestion, or when there is no suggestion.
				_AutoCompleteButton.SetActive(!hideAutoComplete);
				if(emptyMatch)
					_AutoCompleteSuggestion.text = string.Empty;
			}

			HighlightSelectedPlayerRow();
			// Remembered for the restore-on-clear check above.
			_LatestText = Value;
		}
	}

	public void OnNameEditEnd(string Value)
	{
		CustomPlayerPrefs.SetEntry("LastName", _LastName = Value );
		TrackingHandler.UpdateUser();
	}

	public void OnSubmitButtonPressed()
	{
		if( _AlreadySubmitted )
			return;

		string userName = GetComponentInChildren<InputField>().text;
		_LastName = userName;
		CustomPlayerPrefs.SetEntry("LastName", _LastName);
		TrackingHandler.UpdateUser();

		ScoreTracker scoreTracker = FindObjectOfType< ScoreTracker >();
		if( scoreTracker != null )
		{
			int userScore = scoreTracker.CurrentScore;
			int previousBest = CustomPlayerPrefs.GetInt(_LastName + CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ) + "Score", 0);
			// Only a score above the local best for this name and avatar is posted; in every case,
			// submit ends up disabled.
			if( userScore > previousBest )
			{
				_AlreadySubmitted = true;
				// Writes the new best before the request; SubmitScore sends this value and
				// restores previousBest if the request fails.
				CustomPlayerPrefs.SetEntry( _LastName + CustomPlayerPrefs.GetString( "LastAvatar", string.Empty ) + "Score", userScore );
				StartCoroutine(SubmitScore(previousBest));
			}
		}

		_SubmitButton.interactable = false;
	}

	public void OnCloseButtonPressed()
	{
		// Activate source
		if( Source != null )
			Source.SetActive(true);
		else
			Debug.LogError("Source is missing");

		// Destroying the object also stops this component's running coroutines.
		Destroy(gameObject);
	}

	public void OnAutoCompleteButtonPressed()
	{
		var inputField = GetComponentInChildren<InputField>();
		if(inputField != null)
		{
			var inputTrans = inputField.GetComponent<RectTransform>();
			if(inputTrans != null)
			{
				inputField.text = _AutoCompleteSuggestion.text;
				CustomPlayerPrefs.SetEntry("LastName", _LastName = inputField.text );
				TrackingHandler.UpdateUser();
			}
		}
	}

	public void OnNextPageButtonPressed()
	{
		_PlayerRowOffset += ROW_PER_PAGE;
		
		_PrevPageButton.interactable = _PlayerRowOffset > 0;
		// These states use the current page's list. ResizeClientArea sets them again after the
		// refetch.
		_NextPageButton.interactable = _PlayerRowOffset + ROW_PER_PAGE < _HighscoreList.Count;
		
		StartCoroutine(GetPlayerList(AnimalFilterGUI.LastFilter));
	}

	public void OnPrevPageButtonPressed()
	{
		_PlayerRowOffset -= ROW_PER_PAGE;

		_PrevPageButton.interactable = _PlayerRowOffset > 0;
		_NextPageButton.interactable = _PlayerRowOffset + ROW_PER_PAGE < _HighscoreList.Count;

		StartCoroutine(GetPlayerList(AnimalFilterGUI.LastFilter));
	}

	public void OnGooglePlayButtonPressed()
	{
		Debug.LogWarning("Open the google play gui.");
	}

	/// <summary>
	/// Lets other code read the last entered name without an instance.
	/// </summary>
	public static string LastName 		{ get { return _LastName; } }
	#endregion
}
