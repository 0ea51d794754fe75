/*
 * Shows a daily gold reward that grows with a streak of daily collections kept in
 * CustomPlayerPrefs as DailyStreak and LastDaily. Start reads or resets the streak, colours that
 * many indicator images and computes the amount; AddDailyGift pays it, advances the streak and
 * records today's date.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class DailyGiftHandler : MonoBehaviour {

    [SerializeField]
    int _Streak = 1;

    [SerializeField]
    Text _CollectText;

    [SerializeField]
    Image[] StreakIndications;

    [SerializeField]
    bool resetStreak;
    
    [SerializeField]
    int _BonusGold = 50;

    [SerializeField]
    int _BonusBase = 100;

    [SerializeField]
    Color StreakColor;

	void Start () {

        CheckDailyStreak();
        // Example with the defaults 100 and 50: streak 2 gives 100 + 100 = 200; the per-day part
        // is capped at five steps, so streak 5 and above give 350.
        _BonusGold = _BonusBase + Mathf.Clamp(_Streak * _BonusGold, 0, _BonusGold * 5);

        _CollectText.text = "COLLECT " + ScoreTracker.FormatScoreString(_BonusGold) + " GOLD!";
	}

    void CheckDailyStreak() {
        // With no stored date the default is DateTime.MinValue, far more than two days back, so
        // the first visit resets the streak.
        DateTime lastDate = System.DateTime.Parse(CustomPlayerPrefs.GetString("LastDaily", DateTime.MinValue.ToString()));

        // Days truncates, and the stored date is at midnight, so a reward collected yesterday
        // still counts up to 47 hours later; two or more whole days, or resetStreak, break the
        // streak.
        if (Mathf.Abs((lastDate - System.DateTime.Now).Days) >= 2 || resetStreak) {
            Debug.Log("streak broken");
            CustomPlayerPrefs.SetEntry("DailyStreak", 0);
            _Streak = 1;
        }
        else {
            _Streak = CustomPlayerPrefs.GetInt("DailyStreak", 0);
        }

        for (int i = 0; i < _Streak && i < StreakIndications.Length; i++) {
            StreakIndications[i].color = StreakColor;
        }
    }

    public void AddDailyGift() {
        // Removing the child Button component blocks a second collection; the whole object goes 3
        // seconds later.
        Destroy(GetComponentInChildren<Button>());
        
        CoinOwner.Coins += _BonusGold;
        _Streak++;
        CustomPlayerPrefs.SetEntry("DailyStreak", _Streak);
        CustomPlayerPrefs.SetEntry("LastDaily", System.DateTime.Now.Date.ToString());
        
        Destroy(gameObject, 3);
    }

}
