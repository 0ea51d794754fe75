using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Welsato.CopyProtection
{
	public class CopyProtectionCheckGUI : MonoBehaviour 
	{
		#region Enums
		public enum OfflineActions {AllowApplication, BlockApplication}
		#endregion

		#region Variables
		[SerializeField]
		private OfflineActions _OfflineAction;
		#endregion


		#region MonoBehaviour methods
		private void Start () 
		{
			// Keep this object across scene loads
			DontDestroyOnLoad (this.gameObject);

			// Check if this device has a copy of the game
			StartCoroutine (CheckDevice ());
		}
		#endregion
		
		
		#region Private methods
		private IEnumerator CheckDevice()
		{
			// Send to server
			WWWForm form = new WWWForm();
			form.AddField("Service", "CheckDevice");
			form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
			form.AddField("GameName", CopyProtectionHandler.GameName);
			WWW www = new WWW(CopyProtectionHandler.COPY_PROTECTION_API, form);
			yield return www;

			// Check if there is a connection
			if (!string.IsNullOrEmpty (www.error) && www.error.ToLower ().Contains ("host")) 
			{
				switch(_OfflineAction)
				{
				case OfflineActions.BlockApplication: 
					// Show the canvas with the error text
					GetComponent<Canvas>().enabled = true;
					Text errorText = GetComponentInChildren<Text>();
					errorText.text = "Error! Please make sure you have internet connection, and restart the game.";
					
					// Pause the game
					Time.timeScale = 0;
					break;
				case OfflineActions.AllowApplication:
					// Discard the object, and let the game run.
					Destroy (this.gameObject);
					break;
				}
				yield break;
			} 


			// Evalute the outcome.
			if (www.text.ToLower ().Contains ("error!")) 
			{
				// Show the canvas
				GetComponentInChildren<Canvas> ().enabled = true;

				// Pause the game
				Time.timeScale = 0;
			} 
			else 
			{
				// Discard the object, and let the game run.
				Destroy (this.gameObject);
			}
		}
		#endregion
	}
}
