/*
 * Reports whether a GameObject has a component of type T.
 */
using UnityEngine;

public static class GameObjectExtensions {

	public static bool HasComponent<T> (this GameObject gobj) {
		return gobj.GetComponent<T>() != null;
	}
}
