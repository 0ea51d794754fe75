/*
 * Two-step rating prompt. It first shows a question with the button disabled, and answering yes
 * swaps in the rating text and enables the button. Declining or rating records a status on
 * NotificationHandler and hides the prompt.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateUsNotification : MonoBehaviour
{
	[SerializeField]
	private GameObject QuestionText;
	[SerializeField]
	private GameObject RateText;

	[SerializeField]
	private Button _ButtonRef;

	// Use this for initialization
	void Start()
	{
		if (_ButtonRef == null)
			_ButtonRef = GetComponent<Button>();

		QuestionText.SetActive(true);
		RateText.SetActive(false);

		// Only the Button component is disabled, so the button ignores clicks until YesFunStuff
		// runs.
		_ButtonRef.enabled = false;
	}

	public void YesFunStuff()
	{
		QuestionText.SetActive(false);
		RateText.SetActive(true);
		_ButtonRef.enabled = true;
	}
	public void NoBooWouldGiveLowRating()
	{
		NotificationHandler.RatingStatus = NotificationHandler.RatingStatuses.DISCARDED;
		this.gameObject.SetActive(false);
	}

	public void RateUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.Welsato.FallofCutie&referrer=utm_source%3DInAppRateUs");
		NotificationHandler.RatingStatus = NotificationHandler.RatingStatuses.RATED;
		this.gameObject.SetActive(false);
	}
}
