/*
 * Reads or replaces one world-space position axis of a Transform, keeping the other two. The
 * setters rebuild the whole Vector3 because Transform.position returns a copy that can't be edited
 * field by field.
 */
using UnityEngine;

public static class TransformExtensions {

	public static void SetPositionX (this Transform t, float newX) {
		t.position = new Vector3 (newX, t.position.y, t.position.z);
	}

	public static void SetPositionY (this Transform t, float newY) {
		t.position = new Vector3 (t.position.x, newY, t.position.z);
	}

	public static void SetPositionZ (this Transform t, float newZ) {
		t.position = new Vector3 (t.position.x, t.position.y, newZ);
	}

	public static float GetPositionX (this Transform t) {
		return t.position.x;
	}

	public static float GetPositionY (this Transform t) {
		return t.position.y;
	}

	public static float GetPositionZ (this Transform t) {
		return t.position.z;
	}
}
