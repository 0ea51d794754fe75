using UnityEngine;

public class BannerAdHandler : MonoBehaviour
{
	[SerializeField]
	private GameObject _BannerPrefab;

	private GameObject _Banner;

	/// <summary>
	/// Shows the banner, unless it is already shown.
	/// </summary>
	public void RequestBannerAd()
	{
		if (_Banner == null)
		{
			_Banner = Instantiate(_BannerPrefab);
			_Banner.transform.SetParent(transform, false);
		}
	}

	public void DestroyBannerAd()
	{
		if (_Banner != null)
		{
			Destroy(_Banner);
			_Banner = null;
		}
	}
}
