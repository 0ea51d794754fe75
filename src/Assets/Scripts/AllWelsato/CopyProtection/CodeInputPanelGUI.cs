using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Welsato.CopyProtection
{
	public class CodeInputPanelGUI : MonoBehaviour 
	{
		#region Variables
		[SerializeField]
		private int _RequiredCodeLength;
		[SerializeField]
		private float _CountdownOnSuccess;

		private string _LatestText;
		
		[SerializeField]
		private InputField _CodeInput;
		[SerializeField]
		private Button _SubmitButton;
		[SerializeField]
		private Text _StatusText;
		#endregion


		#region MonoBehaviour methods
		private	void Start () 
		{
			// Pause
			Time.timeScale = 0.0f;
			// Set code input character limit
			_CodeInput.characterLimit = _RequiredCodeLength;
			// Disable submit button
			_SubmitButton.interactable = false;
		}
		#endregion
		

		#region Private methods
		private void AddStatusText(string Text) 
		{
			_StatusText.text += "* " + Text + "\n";

			// Adjust scrolldown as needed
			RectTransform scrollArea = _StatusText.transform.parent as RectTransform;
			if(_StatusText.preferredHeight > scrollArea.rect.height)
			{
				_StatusText.transform.localPosition = Vector3.zero;
				_StatusText.transform.Translate(Vector3.up * (_StatusText.preferredHeight - scrollArea.rect.height));
			}
		}

		private IEnumerator SubmitCode()
		{
			// Send to server
			WWWForm form = new WWWForm();
			form.AddField("Service", "RegisterDevice");
			form.AddField("Code", _CodeInput.text);
			form.AddField("DeviceUID", SystemInfo.deviceUniqueIdentifier);
			form.AddField("GameName", CopyProtectionHandler.GameName);
			form.AddField("GameVersion", CopyProtectionHandler.GameVersion);
			WWW www = new WWW(CopyProtectionHandler.COPY_PROTECTION_API, form);
			
			AddStatusText("Info sent, waiting for response.");
			// Wait until www is done
			yield return www;
			AddStatusText("Response arrived.");
			
			if (!string.IsNullOrEmpty (www.error)) 
			{
				if(!string.IsNullOrEmpty (www.error) && www.error.ToLower ().Contains ("host"))
					AddStatusText("Error! The activation of the code requires internet connection. Please make sure your are connected to the internet before trying to submit again.\n");
				else
					AddStatusText(www.error + "\n");
			} 
			else 
			{
				AddStatusText(www.text + "\n");
			}
			_CodeInput.interactable = true;
			_SubmitButton.interactable = true;

			// If the device is registered, store it and destroy this object
			if (www.text.ToLower().Contains("success!")) 
			{
				// Set player pref to device registed
				PlayerPrefs.SetInt("Welsato.CopyProtection.DeviceRegistered", 1);
				AddStatusText("The product is now ready to use. This window will close automatically in " + _CountdownOnSuccess + " seconds.");
				
				// Actvate game again. 
				Time.timeScale = 1.0f;
				
				// Count down on succes before destroying the panel.
				yield return new WaitForSeconds(_CountdownOnSuccess);
				Destroy (this.gameObject);
			}
		}
		#endregion


		#region Public methods
		public void OnInputFieldValueChanged (string Value) 
		{
			if (_CodeInput != null) 
			{
				if (string.IsNullOrEmpty (Value) && _LatestText.Length > 1) 
				{
					_CodeInput.text = _LatestText;
				} 
				else 
				{
					_SubmitButton.interactable = (Value.Length == _RequiredCodeLength) ? true : false;
					_LatestText = Value;
				}
			}
		}

		public void OnSubmitButtonPressed()
		{
			_CodeInput.interactable = false;
			_SubmitButton.interactable = false;
			AddStatusText ("Submitting.");
			StartCoroutine (SubmitCode ());
		}
		#endregion
	}
}
