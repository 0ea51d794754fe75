using UnityEngine;

public class PackageNotification : MonoBehaviour
{
    [SerializeField]
    private GameObject PackageOpenPrefab;

    public void BuyPackage()
    {
        NotificationHandler Handler = FindObjectOfType<NotificationHandler>();
        if (Handler != null)
        {
            Handler.LockNotifications = true;
        }
        CoinOwner.Coins -= 500;
        StartPackageOpening();
    }

    public void StartPackageOpening()
    {
        Instantiate(PackageOpenPrefab);
    }
}
