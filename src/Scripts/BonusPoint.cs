/*
 * Shows the reason, a plus sign for non-negative points, and the formatted score in BonusText.
 */
using UnityEngine;
using UnityEngine.UI;

public class BonusPoint : MonoBehaviour {

    public Text BonusText;

    public void SetText(int Points, string reason = "")
    {
        BonusText.text = reason + ((Points >= 0) ? "+" : string.Empty) + ScoreTracker.FormatScoreString(Points);
    }
}
