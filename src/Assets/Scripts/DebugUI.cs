/*
 * Shows the horizontal accelerometer value and sets the avatar's ControlForce from typed text;
 * float.Parse throws on non-numeric input.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour {

	public AvatarController Avatar;

	private string _param = "30";

	void OnGUI () {
		GUI.Label (new Rect (0, 0, 100, 40), "Acc: " + Input.acceleration.x);
		_param = GUI.TextField (new Rect (100, 0, 100, 40), _param);
		if (GUI.Button (new Rect (100, 40, 100, 40), "UpdateControl"))
		{
			Avatar.ControlForce = float.Parse (_param);
		}

	}
}
