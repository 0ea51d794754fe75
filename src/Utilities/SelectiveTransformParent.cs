/*
 * Copies position and rotation from two separate transforms each frame and adds offsets, so the
 * object follows them without being parented to them. UseLateUpdate moves the copy after the
 * frame's Update calls.
 */
using UnityEngine;

public class SelectiveTransformParent : MonoBehaviour {

    public bool UseLateUpdate;

    public Transform PositionParent;
    public Vector3 PositionOffset;

    public Transform RotationParent;
    public Vector3 RotationOffset;
	
    void Update() {
        if (!UseLateUpdate) UpdateTrasform();
    }

    void LateUpdate() {
        if (UseLateUpdate) UpdateTrasform();
    }

    void UpdateTrasform() {
        if (PositionParent != null) {
            transform.position = PositionParent.position + PositionOffset;
        }

        if (RotationParent != null) {
            transform.rotation = RotationParent.rotation;
            // Rotate applies the offset in local space after the copy, so it is relative to the
            // source rotation.
            transform.Rotate(RotationOffset);
        }        
    }
}
