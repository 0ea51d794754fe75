public enum AvatarState
{
    WAITING,
    JUMPED,
    PARACHUTE,
    LANDED
}
