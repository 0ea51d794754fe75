using System.Collections;
using UnityEngine;

public class Bonuswheel : MonoBehaviour
{
    /// <summary>
    /// The bonuses, saved by value as "RolledBonus" and used up by the next game.
    /// </summary>
    public enum Bonuses
    {
        STAR = 0,
        COINS = 1,
        MAGNET = 2,
        NONE = 4
    }

    public delegate void RolledBonusChangedHandler();
    public static event RolledBonusChangedHandler OnRolledBonusChanged;

    private static readonly Bonuses[] _WheelBonuses = { Bonuses.STAR, Bonuses.COINS, Bonuses.MAGNET };

    /// <summary>
    /// One object per wheel bonus (star, coins, magnet), shown while the wheel is on it.
    /// </summary>
    [SerializeField]
    private GameObject[] _BonusHighlights = new GameObject[0];
    [SerializeField]
    private int _Rounds = 3;
    [SerializeField]
    private float _StepTime = 0.05f;
    [SerializeField]
    private float _StepSlowdown = 1.1f;

    private bool _Spinning;

    void OnEnable()
    {
        _Spinning = false;
        Highlight(System.Array.IndexOf(_WheelBonuses, (Bonuses)CustomPlayerPrefs.GetInt("RolledBonus", (int)Bonuses.NONE)));
    }

    /// <summary>
    /// Spins the wheel, called by the bonus window's button.
    /// </summary>
    public void Spin()
    {
        if (!_Spinning)
        {
            StartCoroutine(SpinWheel());
        }
    }

    public static void ResetBonus()
    {
        CustomPlayerPrefs.SetEntry("RolledBonus", (int)Bonuses.NONE);
    }

    private IEnumerator SpinWheel()
    {
        _Spinning = true;

        int rolled = Random.Range(0, _WheelBonuses.Length);
        int steps = _Rounds * _WheelBonuses.Length + rolled;
        float stepTime = _StepTime;
        for (int step = 0; step <= steps; step++)
        {
            if (step == steps)
            {
                CustomPlayerPrefs.SetEntry("RolledBonus", (int)_WheelBonuses[rolled]);
            }
            Highlight(step % _WheelBonuses.Length);
            if (OnRolledBonusChanged != null)
            {
                OnRolledBonusChanged();
            }
            yield return new WaitForSeconds(stepTime);
            stepTime *= _StepSlowdown;
        }

        _Spinning = false;
    }

    private void Highlight(int index)
    {
        for (int i = 0; i < _BonusHighlights.Length; i++)
        {
            _BonusHighlights[i].SetActive(i == index);
        }
    }
}
