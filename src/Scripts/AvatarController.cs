/*
 * Drives the player avatar. It loads the chosen animal's look and physics from prefs, launches the
 * avatar through Jump or StartGame, then each frame applies tilt steering, updates the height bar
 * and watches for an upward swipe that opens a parachute. Update switches on _Jumped, so the
 * in-flight handling runs only after a launch. The static _LastAvatar, set by SetAvatar, gates
 * both launch methods through HasAvatar, so SetupAvatar (called from Start) must have applied a
 * sprite first. Launches raise OnJump with the applied force and the parachute raises
 * OnParachuteDeployed for subscribers.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class AvatarController : MonoBehaviour
{
    private AvatarState _AvatarState;
    [SerializeField]
    private bool _Jumped;
    private float _TouchDelta;
    private float _startHeight;
    public bool ParachuteDeployed;
    public float ParachuteForce;
    public float ControlForce;
    public float MaxVelocity;
    public float JumpScreenRatio = 0.05f;
    private LevelGenerator _LevelGeneratorRef;
    public Image HeightIndicatorRef;
    /// <summary>
    /// Static, so it outlives this instance and is shared by every AvatarController; HasAvatar
    /// reads it.
    /// </summary>
    private static Sprite _LastAvatar;
    private Rigidbody2D _rigidbody2D;
    public bool Jumped
    {
        get
        {
            return _Jumped;
        }
    }

    [SerializeField]
    private GameObject ParachutePrefab;
    public event JumpEventHandler OnJump;
    public event ParachuteEventHandler OnParachuteDeployed;

    public bool CanOpenParachute
    {
        get
        {
            // The first read with no LevelGenerator cached looks one up and reports false; later
            // reads compare against the depth.
            if (_LevelGeneratorRef == null)
            {
                _LevelGeneratorRef = FindObjectOfType<LevelGenerator>();
                return false;
            }
            // Allowed only once the avatar is below LevelHeight × 90 units; with LevelHeight 3
            // that is y < -270.
            return transform.position.y < _LevelGeneratorRef.LevelHeight * -90f;
        }
    }

    public static bool HasAvatar
    {
        get { return _LastAvatar != null; }
    }
	// Use this for initialization
    void Start()
    {
        _rigidbody2D = gameObject.GetComponent<Rigidbody2D>();
        _LevelGeneratorRef = FindObjectOfType<LevelGenerator>();
        SetupAvatar();
    }

    // Update is called once per frame
    void Update()
    {
        if (!_Jumped)
        {
            HandleJump();
        }
        else
        {
            HandleTiltControl();
            UpdateHeightIndicator();
            HandleParachute();
        }
    }

    void HandleJump()
    {
    }

    public void Jump(Vector3 JumpForce)
    {
        // Without an applied sprite the launch is ignored entirely.
        if (!HasAvatar)
        {
            return;
        }
        // Turning off kinematic mode hands the body to physics so the force takes effect.
        _rigidbody2D.isKinematic = false;
        _rigidbody2D.AddForce(JumpForce);
        _Jumped = true;
        string oldAvatarName = CustomPlayerPrefs.GetString("LastAvatar", string.Empty);
        // The current name is kept as the one to return to later, except for "marko", which
        // instead restarts its GamesPlayed count; SetupAvatar reads both keys.
        if (oldAvatarName != "marko")
        {
            CustomPlayerPrefs.SetEntry("AvatarBeforeMarco", oldAvatarName);
        }
        else
        {
            CustomPlayerPrefs.SetEntry("GamesPlayed", 0);
        }
        if (OnJump != null)
        {
            OnJump(JumpForce);
        }
        else
        {
            print("no jump event handlers");
        }
        // Snapshot of the coin count at launch time, stored for LandingDetector.
        LandingDetector.JumpCoins = CoinOwner.Coins;
        // Analytics failures are caught and logged so they do not stop the launch.
        try
        {
            Welsato.Tracking.SendEvent("Avatar", "Jump");
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Avatar").SetEventAction("Jump").SetEventLabel(FindObjectOfType<LevelGenerator>().name));
            GoogleAnalyticsHandler.GoogleAnalytics.LogEvent(new EventHitBuilder().SetEventCategory("Avatar").SetEventAction("UseAnimal").SetEventLabel(oldAvatarName));
        }
        catch
        {
            Debug.LogWarning("Missing Google analytics: Jump and UseAnimal ");
        }
    }

    public void StartGame()
    {
        if (!HasAvatar)
        {
            return;
        }
        _rigidbody2D.isKinematic = false;
        // Random launch force: x from 100 to 250 and y from 500 to 750.
        Vector2 TapForce = new Vector2(UnityEngine.Random.Range(100f, 250f), UnityEngine.Random.Range(500f, 750f));
        _rigidbody2D.AddForce(TapForce);
        _Jumped = true;
        string oldAvatarName = CustomPlayerPrefs.GetString("LastAvatar", string.Empty);
        if (oldAvatarName == "marko")
        {
            CustomPlayerPrefs.SetEntry("GamesPlayed", 0);
        }
        if (OnJump != null)
        {
            Debug.LogError("Random jumpforce???");
            OnJump(TapForce);
        }
        else
        {
            print("no jump event handlers");
        }
    }
    private void HandleTiltControl()
    {
        // Scales the device's sideways tilt by ControlForce; multiplying by Time.timeScale gives
        // no steering force while the time scale is 0.
        float horizontal = Input.acceleration.x * ControlForce * Time.timeScale;
        _rigidbody2D.AddForce(new Vector3(horizontal, 0f, 0f));
    }



    void UpdateHeightIndicator()
    {
        if (_LevelGeneratorRef != null && HeightIndicatorRef != null)
        {
            if (transform.position.y > 0f)
            {
                HeightIndicatorRef.fillAmount = 1f;
            }
            else
            {
                // Fill drops linearly with depth across LevelHeight × 100 units: with LevelHeight
                // 3 and y = -150, fill is 1 - 150/300 = 0.5; above y 0 the bar stays full.
                HeightIndicatorRef.fillAmount = 1f - Mathf.Abs(transform.position.y) / (_LevelGeneratorRef.LevelHeight * 100f);
            }
        }
    }

    /// <summary>
    /// Replaces the saved avatar name when it is empty, or when it is "marko" with fewer than 10
    /// GamesPlayed. The fallback is the first owned animal, or for "marko" the saved
    /// AvatarBeforeMarco name if there is one, and the first CoinMagnet among the children
    /// (inactive ones included) is initialised. It then spawns the selected level's special
    /// accessory, using LevelOwner.LastUnlockedLevel if the selected level isn't owned, and applies
    /// the animal's sprite, gravity, slingshot power and control force.
    /// </summary>
    public void SetupAvatar()
    {
        var avatarName = CustomPlayerPrefs.GetString("LastAvatar", string.Empty);

        var isMarco = avatarName == "marko";
        var isMarcoPlaying = CustomPlayerPrefs.GetInt("GamesPlayed", 0) < 10;
        var shouldBeMarco = isMarco && isMarcoPlaying;

        if (string.IsNullOrEmpty(avatarName) || shouldBeMarco)
        {
            // The assignment inside the call updates both the pref and the local avatarName.
            CustomPlayerPrefs.SetEntry("LastAvatar", avatarName = AnimalOwner.OwnedAnimals[0]);
            if (shouldBeMarco)
            {
                var animalBeforeMarco = CustomPlayerPrefs.GetString("AvatarBeforeMarco", string.Empty);
                Debug.LogError("Should not be marco! Change back to " + animalBeforeMarco);
                if (!string.IsNullOrEmpty(animalBeforeMarco))
                {
                    CustomPlayerPrefs.SetEntry("LastAvatar", avatarName = animalBeforeMarco);
                }
                var magnet = GetComponentsInChildren<CoinMagnet>(true);
                if (magnet.Length > 0) magnet[0].InitializeMagnet();
            }
        }

        var animal = FindObjectOfType<PlayableAnimalList>().GetAnimalByName(avatarName);

        if (_AccessoryHolder != null)
        {
            var oldLevelName = CustomPlayerPrefs.GetString("SelectedLevel", string.Empty);
            var Cur = FindObjectOfType<PlayableLevelList>().GetLevelByName(oldLevelName);
            if (!string.IsNullOrEmpty(Cur.Name))
            {
                if (!LevelOwner.IsLevelOwned(Cur.Name))
                {
                    Cur = FindObjectOfType<PlayableLevelList>().GetLevelByName(LevelOwner.LastUnlockedLevel);
                }
                if (Cur.SpecialAccessory != null)
                {
                    var specialAccessoryGameObject = Instantiate(Cur.SpecialAccessory);
                    specialAccessoryGameObject.transform.SetParent(_AccessoryHolder, false);
                }
            }
        }

        // The animal's stats are applied only when ParachutePrefab is assigned.
        if (ParachutePrefab != null)
        {
            SetAvatar(animal.Image);
            GetComponent<Rigidbody2D>().gravityScale = animal.GravityScale;
            // Stored negated, so the animal's positive SlingshotForce becomes a negative power.
            GetComponent<StartSlingshot>().SlingshotPower = -animal.SlingshotForce;
            ControlForce = animal.ControlForce;
        }
    }

    [SerializeField]
    private Transform _AccessoryHolder;
    private void HandleParachute()
    {
        if (!CanOpenParachute)
        {
            return;
        }
        // Only the first touch counts.
        if (Input.touchCount > 0)
        {
            Touch TouchInput = Input.GetTouch(0);
            if (TouchInput.phase == TouchPhase.Began)
            {
                // A new touch starts the swipe total from zero.
                _TouchDelta = 0f;
            }
            else if (TouchInput.phase == TouchPhase.Moved)
            {
                // Upward moves add and downward moves subtract, so the finger must travel a net
                // distance up.
                _TouchDelta += TouchInput.deltaPosition.y;
                // The threshold is a share of the screen height: at 1920 pixels and the default
                // 0.05 that is 96 pixels.
                if (_TouchDelta > Screen.height * JumpScreenRatio)
                {
                    StartCoroutine(DeployParachute());
                    // Resetting means the same swipe has to cover the distance again before
                    // another coroutine is started.
                    _TouchDelta = 0f;
                }
            }
        }
    }

    IEnumerator DeployParachute()
    {
        yield return new WaitForEndOfFrame();
        // Checked after the wait, so a later swipe finds the flag set and spawns no second
        // parachute.
        if (!ParachuteDeployed)
        {
            // The parachute appears 15 units above the avatar and is tied to it through its
            // DistanceJoint2D.
            Vector3 parachutePosition = transform.position + new Vector3(0f, 15f, 0f);
            GameObject Parachute = Instantiate(ParachutePrefab, parachutePosition, Quaternion.identity);
            Rigidbody2D AvatarBody = gameObject.GetComponent<Rigidbody2D>();
            Parachute.GetComponent<DistanceJoint2D>().connectedBody = AvatarBody;
            // Gravity is forced to 10 and the trail's lifetime halved while hanging from the
            // parachute.
            AvatarBody.gravityScale = 10f;
            GetComponent<TrailRenderer>().time /= 2f;
            ParachuteDeployed = true;
            if (OnParachuteDeployed != null) OnParachuteDeployed();
        }
    }

    public void OnHit()
    {
        // Tints the trail's first material red through its "_Color" property.
        GetComponent<TrailRenderer>().materials[0].SetColor("_Color", Color.red);
    }

    #region avatarSetting
    

    public void SetAvatar(Sprite NewAvatar)
    {
        SpriteRenderer avatar = GetComponent<SpriteRenderer>();
        if (avatar != null)
        {
            // Also records the sprite in the static _LastAvatar, which is what makes HasAvatar
            // true.
            avatar.sprite = _LastAvatar = NewAvatar;
            avatar.color = Color.white;
        }
        StartSlingshot Slingshot = GetComponent<StartSlingshot>();
        if (Slingshot != null)
        {
            // Activates the slingshot so the avatar can be launched.
            Slingshot.Active = true;
        }
    }
    #endregion
}
