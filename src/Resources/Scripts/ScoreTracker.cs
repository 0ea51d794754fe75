/*
 * Keeps the running score and combo multiplier for a jump and shows them in two Text fields. Once
 * the avatar's OnJump event fires, Update adds the current combo to the score every 0.2 s while
 * the avatar body moves faster than 1 unit/s and no parachute is deployed. The combo is a base
 * part plus a star part raised by a store item or a rolled bonus; the property setters clamp
 * values, refresh the text and raise the change events. The two AddSpecial methods add one-off
 * points and spawn a floating label sized by the amount.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;

public delegate void ComboChangeEventHandler();

public class ScoreTracker : MonoBehaviour {

    AvatarController _AvatarControllerRef;
    GameObject _AvatarRef;

    public Text ScoreText, ComboText;

    private Rigidbody2D _RigidBody;

    private int _CurrentScore;

    public int CoinCombo;

    public int LastCoinIndex = -1;

    /// <summary>
    /// Base combo without the star part; the CurrentCombo setter keeps it at least 1.
    /// </summary>
    private int _CurrentCombo = 1;
    private int _StarCombo = 0;

    private float _CurrentTick = 0;
    private float _TickTime;

    public bool JumpStarted;

    public GameObject BonusPointPrefab;
    public GameObject PenaltyPointPrefab;

    public GameObject LandingBonusPointPrefab;
    public GameObject LandingPenaltyPointPrefab;

    public event ComboChangeEventHandler OnComboChanged;
    public event ComboChangeEventHandler OnStarcomboChanged;

    void Start() {
        _CurrentTick = 0;

        CurrentScore = 0;
        CurrentCombo = 1;

        // Holding any double-score item adds one star combo level.
        if (SoomlaStore.Initialized) {
            if (StoreInventory.GetItemBalance("double_score_id") > 0) {
                Debug.LogError("Starting combo added");
                StarCombo++;
            }
        }
        else {
            Debug.LogError("No Store");
        }

        // A stored STAR result from the bonus wheel adds one more star level, and then
        // Bonuswheel.ResetBonus is called.
        Bonuswheel.Bonuses bonus = (Bonuswheel.Bonuses)CustomPlayerPrefs.GetInt("RolledBonus", (int)Bonuswheel.Bonuses.NONE);
        if (bonus == Bonuswheel.Bonuses.STAR) {
            FindObjectOfType<ScoreTracker>().StarCombo += 1;
            Bonuswheel.ResetBonus();
        }

        // Requires an AvatarController in the scene; the jump subscription is what lets Update
        // start scoring.
        _AvatarControllerRef = FindObjectOfType<AvatarController>();
        _AvatarRef = _AvatarControllerRef.gameObject;
        _AvatarControllerRef.OnJump += new JumpEventHandler(OnJumpHandler);

        _RigidBody = _AvatarRef.GetComponent<Rigidbody2D>();
    }

    void OnDestroy() {
        // A new delegate for the same method and target compares equal, so this detaches the
        // handler added in Start.
        _AvatarControllerRef.OnJump -= new JumpEventHandler(OnJumpHandler);
    }

    void Update() {
        if (!JumpStarted) return;


        _CurrentTick += Time.deltaTime;

        // Example: with CurrentCombo 3, each 0.2 s of fast motion adds 3 points. The tick resets
        // only when points are added, so after a slow or parachute spell the next fast frame
        // scores at once, and at most once per frame.
        if (_CurrentTick > 0.2f && !_AvatarControllerRef.ParachuteDeployed) {
            if (_RigidBody.velocity.magnitude > 1) {
                CurrentScore += CurrentCombo;
                _CurrentTick = 0;
            }
        }

        // Works only after the jump has started, since Update returns early before that.
        if (Input.GetKeyUp(KeyCode.H)) {
            Debug.LogError("resetting Highscore");
            CustomPlayerPrefs.SetEntry("HighScore", 0);
            Debug.LogError("New Highscore: " + CustomPlayerPrefs.GetInt("HighScore", 0));
        }
    }

    void OnScoreChange() {
        ScoreText.text = GetFormattedScoreString();
    }

    void OnComboChange() {
        ComboText.text = CurrentCombo + "X";

        if (OnComboChanged != null) {
            OnComboChanged();
        }
    }

    void OnStarComboChange() {
        if (OnStarcomboChanged != null) {
            OnStarcomboChanged();
        }
    }

    void OnJumpHandler(Vector2 jumpForce) {
        JumpStarted = true;
    }

    /// <summary>
    /// Current score
    /// </summary>
    public int CurrentScore {
        get { return _CurrentScore; }
        set { 
            _CurrentScore = value;

            // A penalty larger than the score leaves it at 0, never negative.
            if (_CurrentScore < 0) {
                _CurrentScore = 0;
            }

            OnScoreChange();
        }
    }

    /// <summary>
    /// Current Combo, including the star combo
    /// </summary>
    public int CurrentCombo {
        // Example: base 2 with StarCombo 1 reads as 3; setting 3 back stores base 2, so the star
        // part is never lost through the setter.
        get { return _CurrentCombo + StarCombo; }
        set { 
            // Values at or below StarCombo clamp the base to 1, so the total never drops below 1 +
            // StarCombo.
            _CurrentCombo = value - StarCombo;

            if (_CurrentCombo < 1) {
                _CurrentCombo = 1;
            }

            OnComboChange();
        }
    }

    public int StarCombo {
        get { return _StarCombo; }
        set {
            _StarCombo = value;
            // The combo text is refreshed too, because CurrentCombo includes the star part.
            OnComboChange();
            OnStarComboChange();
        }
    }

    public string GetFormattedScoreString() {
        // n0 groups thousands with the current culture's separator and commas are then swapped for
        // spaces, e.g. 1234567 becomes "1 234 567" where the separator is a comma.
        return string.Format("{0:n0}", CurrentScore).Replace(",", " ");
    }

    public static string FormatScoreString(int score) {
        return string.Format("{0:n0}", score).Replace(",", " ");
    }

    public GameObject AddSpecialPoints(int Points, string reason = "", bool center = false) {
        // The score changes even though zero points spawn nothing and return null.
        CurrentScore += Points;

        if (Points != 0) {

            GameObject point = gameObject;


            if (Points >= 0) {
                // center places the label at the camera position moved 10 units along world z;
                // otherwise it appears at the avatar.
                point = Instantiate(BonusPointPrefab, center ? Camera.main.transform.position + new Vector3(0, 0, 10) : _AvatarRef.transform.position, Quaternion.identity);
            }
            else if (Points < 0) {
                point = Instantiate(PenaltyPointPrefab, center ? Camera.main.transform.position + new Vector3(0, 0, 10) : _AvatarRef.transform.position, Quaternion.identity);
            }

            // point starts as this object as a marker and differs once a prefab has been
            // instantiated.
            if (point != gameObject) {
                point.GetComponent<BonusPoint>().SetText(Points, reason);
                // Scale is 0.2 × (round(log10 of the absolute amount) − 1) clamped to 0.15–0.25;
                // e.g. 5 → 1 → 0 → 0.15, 50 → 2 → 0.2, 5000 → 4 → 0.6 → 0.25.
                point.transform.localScale = Vector3.one * Mathf.Clamp(0.2f * (Mathf.RoundToInt(Mathf.Abs(Mathf.Log10(Mathf.Abs(Points)))) - 1), 0.15f, 0.25f);
            }

            return point;
        }

        return null; // there is no special point
    }

    /// <summary>
    /// Same flow as AddSpecialPoints, using the landing label prefabs.
    /// </summary>
    public GameObject AddSpecialLandingPoints(int Points, string reason = "", bool center = false) {
        CurrentScore += Points;

        if (Points != 0) {

            GameObject point = gameObject;


            if (Points >= 0) {
                point = Instantiate(LandingBonusPointPrefab, center ? Camera.main.transform.position + new Vector3(0, 0, 10) : _AvatarRef.transform.position, Quaternion.identity);
            }
            else if (Points < 0) {
                point = Instantiate(LandingPenaltyPointPrefab, center ? Camera.main.transform.position + new Vector3(0, 0, 10) : _AvatarRef.transform.position, Quaternion.identity);
            }

            if (point != gameObject) {
                point.GetComponent<BonusPoint>().SetText(Points, reason);
                point.transform.localScale = Vector3.one * Mathf.Clamp(0.2f * (Mathf.RoundToInt(Mathf.Abs(Mathf.Log10(Mathf.Abs(Points)))) - 1), 0.15f, 0.25f);
            }

            return point;
        }

        return null; // there is no special point
    }
}
