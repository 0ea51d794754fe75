public enum CameraState
{
    LOAD,
    TRACK,
    JUMP,
    FOLLOW,
    STAY
}
