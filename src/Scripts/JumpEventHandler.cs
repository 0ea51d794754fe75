using UnityEngine;

public delegate void JumpEventHandler(Vector2 jumpForce);
