/*
 * Shows the player's coin total in a Text and keeps it in step with CoinOwner's static
 * coin-changed event. In INSTANT mode the label is set straight to CoinOwner.FormattedCoins. In
 * ROLLING mode a coroutine counts the label from its current number toward CoinOwner.Coins. Start
 * subscribes and draws the first value, and OnEnable can redraw it when _UpdateOnEnable is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class CoinTextRepresentation : MonoBehaviour 
{
    public enum DisplayMode
    {
        INSTANT,
        ROLLING        
    }

    [SerializeField]
    DisplayMode _DisplayMode;

    [SerializeField]
    bool _UpdateOnEnable = false;

    void Start()
    {
        CoinOwner cOwner = FindObjectOfType<CoinOwner>();
        if (cOwner != null)
        {
            // Subscribes only when a CoinOwner instance exists, though the event itself is static.
            CoinOwner.OnCoinAmountChanged += CoinOwner_OnCoinAmountChanged;
        }
        else
        {
            Debug.LogWarning("There is a coin text but no coin owner on this scene");
        }
        // The first draw is forced to INSTANT so the label holds a formatted number that the
        // rolling path can later parse back.
        DisplayMode oldDisplayMode = _DisplayMode;
        _DisplayMode = DisplayMode.INSTANT;
        CoinOwner_OnCoinAmountChanged(-1, cOwner);
        _DisplayMode = oldDisplayMode;
    }


    void OnEnable()
    {
        if (_UpdateOnEnable)
        {
            CoinOwner cOwner = FindObjectOfType<CoinOwner>();
            if (cOwner != null)
            {
                CoinOwner_OnCoinAmountChanged(-1, cOwner);
            }
        }
    }

    void OnDestroy()
    {
        CoinOwner.OnCoinAmountChanged -= CoinOwner_OnCoinAmountChanged;
    }

    /// <summary>
    /// The amount argument is ignored; both modes read CoinOwner's static values, which is why -1
    /// can be passed.
    /// </summary>
    void CoinOwner_OnCoinAmountChanged (int newAmount, CoinOwner owner)
    {
        if (_DisplayMode == DisplayMode.INSTANT)
        {
            GetComponent<Text>().text = CoinOwner.FormattedCoins;
        }
        else if (isActiveAndEnabled)
        {
            StartCoroutine(AnimatedChangeAmount(0.2f, owner));
        }
    }

    IEnumerator AnimatedChangeAmount (float AnimationTime, CoinOwner owner)
    {
        Text textRef = GetComponent<Text>();
        // Strips spaces before parsing, so a space-grouped label such as "1 250" is read as 1250.
        int StartAmount = int.Parse(textRef.text.Replace(" ", string.Empty));
        int currentAmount = StartAmount;
        Debug.LogWarning(string.Format("Count from {0} to {1}", currentAmount, CoinOwner.Coins));
        while (currentAmount != CoinOwner.Coins)
        {
            if (currentAmount < CoinOwner.Coins)
            {
                // Each step moves a fraction of the remaining gap, held between 0.075 and 1.
                // Rounding up when counting up, and down when counting down, moves at least one
                // coin per step. Example: 100 toward 200 with a 0.016 s frame gives 0.016 / 0.2 =
                // 0.08, so the value becomes 108.
                currentAmount = Mathf.CeilToInt(Mathf.Lerp(currentAmount, 
                    CoinOwner.Coins, 
                    Mathf.Clamp(Time.deltaTime / AnimationTime, 0.075f, 1.0f)));
            }
            else
            {
                currentAmount = Mathf.FloorToInt(Mathf.Lerp(currentAmount, 
                    CoinOwner.Coins, 
                    Mathf.Clamp(Time.deltaTime / AnimationTime, 0.075f, 1.0f)));
            }
            textRef.text = ScoreTracker.FormatScoreString(currentAmount);
            yield return new WaitForSeconds(0.02f);
        }
        currentAmount = CoinOwner.Coins;
        textRef.text = ScoreTracker.FormatScoreString(currentAmount);
    }

	
}
