using System.Collections.Generic;
using UnityEngine;

public class NotificationHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject SoClosePackageNotification;
    [SerializeField]
    private GameObject PackageNotification;
    [SerializeField]
    private GameObject RateUSNotification;
    [SerializeField]
    private List<GameObject> SelfMarketing;
    [SerializeField]
    private List<GameObject> IdleNotifications;
    private static int Counter;
    [SerializeField]
    private static RatingStatuses _RatingStatus = (RatingStatuses)(-1);
    private static int Idles = 0;

    public bool LockNotifications { get; set; }

    public static RatingStatuses RatingStatus
    {
        get
        {
            if (!PlayerPrefs.HasKey("RatingStatus"))
            {
                CustomPlayerPrefs.SetEntry("RatingStatus", RatingStatuses.TOO_SOON.ToString());
                _RatingStatus = RatingStatuses.TOO_SOON;
                return RatingStatuses.TOO_SOON;
            }
            if (_RatingStatus < 0)
            {
                CustomPlayerPrefs.SetEntry("RatingStatus", PlayerPrefs.GetString("RatingStatus"));
                _RatingStatus = (RatingStatuses)System.Enum.Parse(typeof(RatingStatuses), PlayerPrefs.GetString("RatingStatus"));
            }
            return _RatingStatus;
        }
        set
        {
            _RatingStatus = value;
            CustomPlayerPrefs.SetEntry("RatingStatus", value.ToString());
        }
    }

    void Start()
    {
        if (_RatingStatus == RatingStatuses.PENDING)
            _RatingStatus = RatingStatuses.TOO_SOON; //reset on game start;
        CheckForEvents();
        CoinOwner.OnCoinAmountChanged += CoinOwner_OnCoinAmountChanged;
        if (RatingStatus != RatingStatuses.RATED)
        {

            if (Counter > 1)
            {
                RatingStatus = RatingStatuses.PENDING;
            }
            else
                Counter++;
        }
    }

    void OnDestroy()
    { CoinOwner.OnCoinAmountChanged -= CoinOwner_OnCoinAmountChanged;
    }

    void OnEnable()
    { CheckForEvents();
    }

    void CoinOwner_OnCoinAmountChanged(int newAmount, CoinOwner owner)
    { CheckForEvents();
    }

    public void CheckForEvents()
    {
        if (LockNotifications)
            return;
        if (SoClosePackageNotification == null)
            return;

        CloseAllNotifications();

        if (CoinOwner.Coins >= 500)
        {
            this.PackageNotification.SetActive(true);
            return;
        }

        if (CoinOwner.Coins > 450)
        {
            SoClosePackageNotification.SetActive(true);
        }
        else if (RatingStatus == RatingStatuses.PENDING)
        {
            RateUSNotification.SetActive(true);
        }
        else if (Idles > 0 && (RatingStatus == RatingStatuses.RATED || RatingStatus == RatingStatuses.DISCARDED))
        {
            SelfMarketing[UnityEngine.Random.Range(0, SelfMarketing.Count)].SetActive(true);
        }
        else
        {
            Idles++;
            IdleNotifications[UnityEngine.Random.Range(0, IdleNotifications.Count)].SetActive(true);
        }
    }

    public void CloseAllNotifications()
    {
        if (SoClosePackageNotification != null)
            SoClosePackageNotification.SetActive(false);
        if (this.PackageNotification != null)
            this.PackageNotification.SetActive(false);
        if (RateUSNotification != null)
            RateUSNotification.SetActive(false);
        if (SelfMarketing != null)
        {
            foreach (GameObject Notification in SelfMarketing)
                Notification.SetActive(false);
        }
        if (IdleNotifications != null)
        {
            foreach (GameObject Notification in IdleNotifications)
                Notification.SetActive(false);
        }
    }

    public enum RatingStatuses
    {
        TOO_SOON = 0,
        PENDING = 1,
        DISCARDED = 2,
        RATED = 3,
    }
}
