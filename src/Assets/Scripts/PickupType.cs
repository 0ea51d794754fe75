public enum PickupType
{
	COIN,
	STAR
}
