/*
 * Draws parachute cables as two-point LineRenderers: Start creates one child object per configured
 * start point, and Update moves the far end of each child line to the body attached through the
 * DistanceJoint2D every frame. All points are in this object's local space because the lines do
 * not use world space.
 */
using UnityEngine;

public class ParachuteCableHandler : MonoBehaviour
{
    [SerializeField]
    Material _ParachuteCableMaterial;

    [SerializeField]
    Vector3[] _CableStartPoints;

    DistanceJoint2D _DistanceJoint;
    Rigidbody2D _Rigidbody;

	void Start () {
        _DistanceJoint = GetComponent<DistanceJoint2D>();
        _Rigidbody = GetComponent<Rigidbody2D>();

        for (int i = 0; i < _CableStartPoints.Length; i++) {
           GameObject go = new GameObject("cable_" + i);
           go.transform.SetParent(transform, false);

           SetupCable(go, i);
        }
	}

    void Update() {
        // Every LineRenderer under this object is updated, cables or not.
        LineRenderer[] lines = GetComponentsInChildren<LineRenderer>();

        foreach(LineRenderer line in lines) {
            line.SetPosition(1, GetTargetPosition());
        }
    }

    void SetupCable(GameObject CableObject, int Index) {
        LineRenderer line = CableObject.AddComponent<LineRenderer>();

        line.material = _ParachuteCableMaterial;

        line.SetWidth(0.25f, 0.25f);
        line.useWorldSpace = false;

        line.SetVertexCount(2);

        line.SetPosition(0, _CableStartPoints[Index]);
        line.SetPosition(1, GetTargetPosition());
    }

    Vector3 GetTargetPosition() {
        if (_DistanceJoint != null) {
            // connectedBody.position is a world point; Rigidbody2D.GetPoint turns it into this
            // body's local space, matching the lines' local coordinates.
            return _Rigidbody.GetPoint(_DistanceJoint.connectedBody.position);
        }


        // Without a joint the cable ends hang 7 units straight down in local space.
        return Vector3.down * 7;
    }   
}
