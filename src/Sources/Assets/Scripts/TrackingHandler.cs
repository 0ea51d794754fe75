/*
 * Sends the saved user once on start and starts a session only after the server returns a tracker
 * ID, then ends the session when the application quits.
 */
using UnityEngine;
using Welsato;

public class TrackingHandler : MonoBehaviour {

	void Start () {
      Tracking.SendUpdateUser(CustomPlayerPrefs.GetString("SavedOtterUser", string.Empty), CustomPlayerPrefs.GetString("LastName", string.Empty), delegate() {
         Tracking.SendStartSessionEvent();
      });
	}

   private void OnApplicationQuit() {
      Tracking.SendEndSessionEvent(true);
   }

   public static void UpdateUser() {
      Tracking.SendUpdateUser(CustomPlayerPrefs.GetString("SavedOtterUser", string.Empty), CustomPlayerPrefs.GetString("LastName", string.Empty));
   }
}
