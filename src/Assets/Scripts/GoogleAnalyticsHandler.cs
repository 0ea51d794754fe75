/*
 * Starts a Google Analytics session, looking up the GoogleAnalyticsV3 object anew on each access.
 */
using UnityEngine;

public class GoogleAnalyticsHandler : MonoBehaviour {

	public static GoogleAnalyticsV3 GoogleAnalytics {
		get {
			return FindObjectOfType<GoogleAnalyticsV3> ();
		}
	}

	void Start () {
		GoogleAnalytics.StartSession ();
	}

}
