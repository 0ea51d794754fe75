/*
 * Applies a one-time penalty on the player's first collision with this obstacle. That contact
 * plays its sound, records impact speed and raises OnHit, which runs the local handler and the
 * avatar's OnHit. The handler shakes the camera in proportion to impact speed and, unless the
 * Shield blocks damage, deducts a share of the score. Tracker, player and avatar references are
 * cached statically for all obstacles.
 */
using UnityEngine;




public class CollisionPenalty : MonoBehaviour {

	private static ScoreTracker _ScoreTracker;
	private static GameObject _Player;
	private static AvatarController _AvatarController;

	public GameObject OuchPrefab;
	public GameObject ShieldedPrefab;

	[SerializeField]
	private float PenaltyBase;

	private bool _Activated;

	public event HitHandler OnHit;

	// Use this for initialization
	void Start () {

		if (_ScoreTracker == null)
		{
			_ScoreTracker = FindObjectOfType<ScoreTracker> ();
		}

		if (_Player == null)
		{
			_Player = GameObject.FindGameObjectWithTag("Player");
		}

		OnHit += OnHitHandler;

		if (_AvatarController == null)
		{
			_AvatarController = _Player.GetComponent<AvatarController> ();
		}

		OnHit += _AvatarController.OnHit;
	}

	void OnDestroy ()
	{
		OnHit -= OnHitHandler;
		OnHit -= _AvatarController.OnHit;
	}

	private float _HitVelocity;
	
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (!_Activated && coll.collider.gameObject.tag == "Player")
		{
			AudioSource source = GetComponent<AudioSource>();
			if (source != null)
			{
				source.Play();
			}

			_HitVelocity = coll.relativeVelocity.magnitude;

			if (OnHit != null)
			{
				OnHit();
			}
		}
	}

	void OnHitHandler () {
		_Activated = true;

		Camera.main.GetComponent<CameraController>().ShakeCamera (0.02f * _HitVelocity, 0.2f);

		if (_Player.GetComponent<Shield> ().IsDamageShielded ())
		{
			return;
		}

		// A score of 1000 with PenaltyBase 0.1 adds -100 points.
		_ScoreTracker.AddSpecialPoints (Mathf.RoundToInt(_ScoreTracker.CurrentScore * PenaltyBase * -1));

	}

	void ResetTime ()
	{
		Time.timeScale = 1;
	}
}
