/*
 * Runs a tap-to-score checkpoint zone. The player's trigger entry arms it, and a tap while inside
 * grades accuracy from the player's vertical distance to the centre; leaving unchecked counts as a
 * miss. A hit raises the shared ScoreTracker's combo, awards points scaled by the player's speed
 * and fires bonus coins at the player, while a miss resets the combo to 1. Outcomes are signalled
 * through OnEntered, OnChecked and OnMissed, plus colour, sound and notification objects. The
 * static ScoreTracker and Player references are found once and shared by every checkpoint.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Checkpoints : MonoBehaviour
{
    private static ScoreTracker _ScoreTracker;
    public static GameObject Player;
    #region Properties/IntanceFields
    public bool _IsEntered;
    public bool _IsEnabled;
    public bool _Checked;
    public bool Clickable;


    public GameObject BonusMoneyPrefab;
    public Transform BonusOffsets;
    public float BonusBase;

    public Color Incoming, Entered, Checked, Missed;
    public AudioClip EnteredAudio, PerfectAudio, CheckedAudio, BotchedAudio;

    public GameObject NicePrefab, BooPrefab;

    #endregion

    #region Events
    public event CheckedEventHandler OnEntered;
    public event CheckedLevelEventHandler OnChecked;
    public event CheckedEventHandler OnMissed;
    #endregion

    #region Mono

    private void Start()
    {
        if (_ScoreTracker == null)
        {
            _ScoreTracker = FindObjectOfType<ScoreTracker>();
        }
        if (Player == null)
        {
            Player = GameObject.FindGameObjectWithTag("Player");
        }
        _IsEnabled = true;
    }

    /// <summary>
    /// Shows the text and plays its "Anim" state; HideText turns both off again after time seconds.
    /// </summary>
    private void ActivatePopText(GameObject text, float time)
    {
        text.GetComponent<Text>().enabled = true;
        text.GetComponent<Animator>().enabled = true;
        text.GetComponent<Animator>().Play("Anim");
        StartCoroutine(HideText(time, text));
    }

    IEnumerator HideText(float time, GameObject text)
    {
        yield return new WaitForSeconds(time);
        text.GetComponent<Text>().enabled = false;
        text.GetComponent<Animator>().enabled = false;
    }

    void Update()
    {
        // A checkpoint the player left unchecked stays inert from then on.
        if (!_IsEnabled) return;
        bool tapped = false;
        if (Input.touches.Length > 0)
        {
            // Only the start of the first touch counts as a tap.
            tapped = Input.GetTouch(0).phase == TouchPhase.Began;
        }

        if (_IsEntered && !_Checked && tapped && Clickable)
        {
            // Accuracy compares the vertical distance to the centre against half the collider's
            // height.
            AccuracyHandler.AccuracyLevels Accuracy = AccuracyHandler.GetAccuracyForDistance(CalculateAccuracy(), GetMaxDistanceFromCenter());

            if (Accuracy == AccuracyHandler.AccuracyLevels.MISS)
            {
                // A missed tap is handled as if the player had left while still Clickable, then
                // Clickable is cleared so no further taps count.
                OnTriggerExit2D(Player.GetComponent<Collider2D>());
                Clickable = false;
            }
            else
            {
                // The combo grows before it is used, so the first hit after a reset scores with
                // combo 2.
                _ScoreTracker.CurrentCombo++;
                if (Accuracy == AccuracyHandler.AccuracyLevels.PERFECT)
                {
                    if (PerfectAudio)
                        GetComponent<AudioSource>().PlayOneShot(PerfectAudio);
                }
                else
                {
                    if (CheckedAudio)
                        GetComponent<AudioSource>().PlayOneShot(CheckedAudio);
                }


                float Vx = Player.GetComponent<Rigidbody2D>().velocity.x;
                float Vy = Player.GetComponent<Rigidbody2D>().velocity.y;
                // Points grow steeply with speed, with vertical speed weighted 0.8 and horizontal
                // 0.2. For vx 0 and vy -3, sqrt(7.2) + 1 ≈ 3.68, and 3.68^3.9 ≈ 161; BonusBase 1,
                // combo 2 and multiplier 1 then award about 323.
                float VmRoot = Mathf.Sqrt(Vy * Vy * .8f + Vx * Vx * .2f) + 1f;
                float Vm = Mathf.Pow(VmRoot, 3.9f);
                float m = AccuracyHandler.GetAccuracyMultiplier(Accuracy);
                StartCoroutine(SpawnBonusCoins(Accuracy));
                _ScoreTracker.AddSpecialPoints(Mathf.RoundToInt(Vm * BonusBase * _ScoreTracker.CurrentCombo * m), string.Empty, false);
                GameObject Notification = AccuracyHandler.GetAccuracyNotificationPrefab(Accuracy);
                // Turning an already active notification off first lets SetActive(true) activate
                // it again.
                if (Notification.activeSelf)
                {
                    Notification.SetActive(false);
                }
                Notification.SetActive(true);
                _Checked = true;
                if (OnChecked != null)
                {
                    OnChecked(Accuracy);
                }
            }
        }

        // EnteredAudio plays once the player drops below a quarter of the half-height above the
        // centre; clearing it afterwards keeps it to a single play.
        if (Player.transform.position.y < transform.position.y + .25f * GetMaxDistanceFromCenter())
        {
            if (EnteredAudio)
            {
                GetComponent<AudioSource>().PlayOneShot(EnteredAudio);
                EnteredAudio = null;
            }
        }
    }

    IEnumerator SpawnBonusCoins(AccuracyHandler.AccuracyLevels accuracy)
    {
        // The coin count is 5 minus the accuracy's enum value.
        for (int i = 0; i < 5 - (int)accuracy; i++)
        {

            Vector3 bonusPosition = transform.position;
            AnimalGenerator fanGenerator = GetComponent<AnimalGenerator>();
            if (fanGenerator != null)
            {
                // Coins start offset sideways by ten times the fan generator's x, on the same side
                // as the player.
                bonusPosition += new Vector3((Player.transform.position.x > 0
                    ? fanGenerator.Position.x * 10f
                    : -fanGenerator.Position.x * 10f), 0, 0);
            }
            else
            {
                Debug.LogError("fan error");
            }

            GameObject coinref = Instantiate(BonusMoneyPrefab, bonusPosition, Quaternion.identity);

            Vector3 aim = Player.transform.position - bonusPosition;
            Vector3 vel = new Vector3(Player.GetComponent<Rigidbody2D>().velocity.x, Player.GetComponent<Rigidbody2D>().velocity.y, 0f);
            // Aims at the player plus twice its velocity as lead, with a random strength from 2000
            // to 2799 because the integer Range excludes its maximum.
            Vector3 force = (aim + vel * 2).normalized * Random.Range(2000, 2800);
            coinref.GetComponent<Rigidbody2D>().AddForce(force);
            // Coins get 1.75 times the player's gravity scale.
            coinref.GetComponent<Rigidbody2D>().gravityScale = Player.GetComponent<Rigidbody2D>().gravityScale * 1.75f;
            // Spawns one coin every 0.2 s.
            yield return new WaitForSeconds(0.2f);
        }
    }




    IEnumerator SutupPrefabForSuccess(AccuracyHandler.AccuracyLevels Accuracy)
    {
        GameObject notification = AccuracyHandler.GetAccuracyNotificationPrefab(Accuracy);
        StartCoroutine(AsyncInstantiate(notification));
        yield return new WaitForEndOfFrame();
    }
    /// <summary>
    /// Shows the object for one second, then hides it.
    /// </summary>
    IEnumerator AsyncInstantiate(GameObject PrefabToDisplay)
    {
        PrefabToDisplay.SetActive(true);
        yield return new WaitForSeconds(1f);
        PrefabToDisplay.SetActive(false);
    }

    private float CalculateAccuracy()
    {
        return Mathf.Abs(Player.transform.position.y - transform.position.y);
    }

    private float GetMaxDistanceFromCenter()
    {
        return GetComponent<BoxCollider2D>().bounds.size.y / 2f;
    }
    #endregion

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            _IsEntered = true;

            GetComponent<SpriteRenderer>().color = Entered;
            if (OnEntered != null)
            {
                OnEntered();
            }

        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        // Covers a player leaving before being checked. If the checkpoint is still Clickable, this
        // is a miss that resets the combo, plays the botched sound, shows the MISS notification
        // and raises OnMissed. Either way the checkpoint is disabled and turns the Missed colour.
        if (coll.gameObject.tag == "Player" && !_Checked)
        {
            if (Clickable)
            {
                _ScoreTracker.CurrentCombo = 1;
                if (BotchedAudio)
                    GetComponent<AudioSource>().PlayOneShot(BotchedAudio);

                GameObject Notification = AccuracyHandler.GetAccuracyNotificationPrefab(AccuracyHandler.AccuracyLevels.MISS);
                if (Notification.activeSelf)
                {
                    Notification.SetActive(false);
                }
                Notification.SetActive(true);

                if (OnMissed != null)
                {
                    OnMissed();
                }
            }
            _IsEnabled = false;
            GetComponent<SpriteRenderer>().color = Missed;
            return;
        }
        // Reached when the checkpoint was already checked or the leaving collider isn't tagged
        // Player.
        GetComponent<SpriteRenderer>().color = Checked;
    }
}
