/*
 * Switches between UI windows: CloseParent shows an optional next window and hides Parent. Escape,
 * whose base handling is turned off here, triggers the same switch to FromParent. Opening a
 * webpage and closing a window also send events to the tracking service and Google Analytics. Any
 * exception from that reporting is caught and logged as a warning.
 */
using UnityEngine;

public class GUIWindowHandler : MonoBehaviour {

	public GameObject Parent;

	public GameObject FromParent;

	void Start () {
		if (GetComponent<EscapeKeyHandler>() != null)
		{
			GetComponent<EscapeKeyHandler>().DismissBaseHandling();
			GetComponent<EscapeKeyHandler>().OnEscapePressed += GUIWindowHandler_OnEscapePressed;
		}
	}

	void OnDestroy () {
		if (GetComponent<EscapeKeyHandler>() != null)
			GetComponent<EscapeKeyHandler>().OnEscapePressed -= GUIWindowHandler_OnEscapePressed;
	}

	void GUIWindowHandler_OnEscapePressed ()
	{
		CloseParent (FromParent);
	}

	// Update is called once per frame
	void Update () {
	}

	public void OpenWebpage (string url) {
		Application.OpenURL (url);

		try {
			Debug.LogWarning ("LogEvent: OpenWebpage");
			Welsato.Tracking.SendEvent ("WindowHandler", "OpenWebpage - " + url);
			GoogleAnalyticsHandler.GoogleAnalytics.LogEvent (new EventHitBuilder()
			                          .SetEventCategory ("Windowhandler")
			                          .SetEventAction ("OpenWebpage")
			                          .SetEventLabel (url));
		} catch {
			Debug.LogWarning ("No Google Analytics found");
		}
	}

	/// <summary>
	/// The new window is shown before Parent is hidden; a null newWindow just closes Parent.
	/// </summary>
	public void CloseParent (GameObject newWindow) {
		if (newWindow != null) {
			newWindow.SetActive (true);
			newWindow.GetComponent<Canvas> ().enabled = true;
		}

		if (Parent != null) {
			// Both Canvas and GameObject are switched off, mirroring how the new window has both
			// switched on.
			Parent.GetComponent<Canvas> ().enabled = false;
			Parent.SetActive (false);

			try {
				Welsato.Tracking.SendEvent ("Windowhandler", "CloseParent - " + Parent.name);
				GoogleAnalyticsHandler.GoogleAnalytics.LogEvent (new EventHitBuilder()
			                          .SetEventCategory ("Windowhandler")
			                          .SetEventAction ("CloseParent")
			                          .SetEventLabel (Parent.name));
			} catch {
				Debug.LogWarning ("No Google Analytics");
			}
		}
	}
}
