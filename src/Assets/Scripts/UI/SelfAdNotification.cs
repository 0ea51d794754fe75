/*
 * Opens the serialized GooglePlayURL when the try button is pressed.
 */
using UnityEngine;

public class SelfAdNotification : MonoBehaviour {
	[SerializeField]
	private string GooglePlayURL;
	[SerializeField]
	private string AppleAppstoreURL;

    public void TryButtonClicked()
    {
		Application.OpenURL(GooglePlayURL);
    }
}
