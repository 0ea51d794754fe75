/*
 * Shows one of two sprites on the attached Image depending on whether the Social local user is
 * authenticated. It checks once at Start and again on each login success event, and unsubscribes
 * from that static event in OnDestroy.
 */
using UnityEngine;

using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class GooglePlayStatusIcon : MonoBehaviour {

	private Image _ImageComponentRef;

	[SerializeField]
	private Sprite AuthenticatedIcon;

	[SerializeField]
	private Sprite NotAuthenticatedIcon;

	void Start () {
		_ImageComponentRef = GetComponent<Image>();

		FoCGooglePlayHandler.OnSuccessfulLogin += FoCGooglePlayHandler_OnSuccessfulLogin;
		FoCGooglePlayHandler_OnSuccessfulLogin();
	}

	void OnDestroy() {
		FoCGooglePlayHandler.OnSuccessfulLogin -= FoCGooglePlayHandler_OnSuccessfulLogin;
	}

	void FoCGooglePlayHandler_OnSuccessfulLogin ()
	{
		if (Social.localUser.authenticated) {
			_ImageComponentRef.sprite = AuthenticatedIcon;
		} else {
			_ImageComponentRef.sprite = NotAuthenticatedIcon;
		}
	}
}
