/*
 * Pushes a credits bubble with device tilt, freely sideways but only upward vertically, and sizes
 * its circle collider to half the rect width after a short delay.
 */
using UnityEngine;
using System.Collections;

public class CreditsBubbleController : MonoBehaviour {

	[SerializeField]
	private float _ControlForce;
	private Rigidbody2D _Rigidbody;

	// Use this for initialization
	IEnumerator Start () {
		_Rigidbody = GetComponent<Rigidbody2D> ();

		yield return new WaitForSeconds (0.25f);

		GetComponent<CircleCollider2D> ().radius = GetComponent<RectTransform> ().rect.width / 2;
	}
	
	// Update is called once per frame
	void Update () {
		float forceX = Input.acceleration.x * _ControlForce;
		// A tilt reading of -0.5 applies no vertical force.
		float forceY = Mathf.Max (0, Input.acceleration.y * _ControlForce);
		if (forceX != 0 || forceY != 0)
		{
			_Rigidbody.AddForce (new Vector3 (forceX, forceY, 0f));
		}
	}
}
