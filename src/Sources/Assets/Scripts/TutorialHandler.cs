/*
 * Runs a first-game tutorial that shows hint gizmos and slows Time.timeScale to nearly zero until
 * the player acts. A jump swaps the slingshot hint for a tilt hint and slows time. Enough tilt, or
 * falling past a depth, swaps it for a tap hint placed on the next untouched "Bell" checkpoint,
 * whose events this component follows. Inside a checkpoint, time speed follows the avatar's height
 * above it; checks and misses restore time. A parachute hint appears deeper down. Animator speeds
 * are scaled by 1/timeScale so animations keep their normal pace while time is slowed.
 */
using UnityEngine;
using System.Collections;

public class TutorialHandler : MonoBehaviour {

   public GameObject StartSlingshotRefGizmo;
   public GameObject TapCheckpointRefGizmo;
   public GameObject OpenParachuteRefGizmo;
   public GameObject TiltForControlGizmo;
   public AvatarController AvatarRef;
   public Checkpoints NextCheckpoint;
   public LevelGenerator LevelGeneratorRef;
   Animator[] _animators;
   public bool TiltControlUnderstood;
   public float LastTiltControl;
   public float TiltControlSum;
   int _CheckedCount;
   public int HelpedTaps;
   bool _hasEntered;

   /// <summary>
   /// Players with any experience skip the tutorial. The slingshot hint shows only when an animal
   /// selector exists with its canvas hidden and the settings canvas is absent or hidden.
   /// </summary>
   void Start() {
      _CheckedCount = 0;
      int experience = CustomPlayerPrefs.GetInt("Experience", 0);
      if(experience > 0) {
         gameObject.SetActive(false);
         return;
      }
      AvatarRef.OnJump += OnAvatarJump;
      AnimalSelectorGUI animalSelectorGui = FindObjectOfType<AnimalSelectorGUI>();
      SettingsUI settings = FindObjectOfType<SettingsUI>();
      if(animalSelectorGui != null && !animalSelectorGui.GetComponent<Canvas>().enabled) {
         if(settings == null || !settings.GetComponent<Canvas>().enabled)
            StartSlingshotRefGizmo.GetComponentInChildren<Canvas>().enabled = true;
      }
      OpenParachuteRefGizmo.SetActive(false);
      AvatarRef.OnParachuteDeployed += ParachuteDeployed;

      // Passing true includes animators on inactive children, so hints activated later are sped up
      // too.
      _animators = GetComponentsInChildren<Animator>(true);
   }

   void Update() {
      // Start deactivated this gizmo, so the hint appears once at parachute depth. When
      // ParachuteDeployed destroys it, the null check stops it from appearing again.
      if(OpenParachuteRefGizmo != null && IsParachuteHeight() && !OpenParachuteRefGizmo.activeSelf) {
         OpenParachuteRefGizmo.SetActive(true);
         StartCoroutine("SlowTime", 0.25f);
      }
      if(TiltForControlGizmo != null) {
         if(IsTiltHeight() || TiltControlUnderstood) {
            Destroy(TiltForControlGizmo);
            TapCheckpointRefGizmo.SetActive(true);
         }
      }
      if(!TiltControlUnderstood && AvatarRef.Jumped && TiltForControlGizmo != null && TiltForControlGizmo.activeSelf) {
         // Dividing by timeScale makes slowed frames count more. For example, tilt 0.5 over 0.02
         // unscaled seconds at scale 0.01 adds 0.5*0.02*100 = 1.0, which is then compared with the
         // LastTiltControl threshold.
         TiltControlSum += Mathf.Abs(Input.acceleration.x * Time.unscaledDeltaTime * (1 / Time.timeScale));
         if(TiltControlSum > LastTiltControl) {
            TiltControlUnderstood = true;
            StartCoroutine("RevertTime", 0.2f);
         }
      }
      // Stops every running slow or revert coroutine each frame. At 5 units above the checkpoint,
      // timeScale is Lerp(0.0001,1,0.5), about 0.5, and at 10 or more it is 1. At or below the
      // checkpoint the value is left as it was.
      if(_hasEntered) {
         StopAllCoroutines();
         float distance = AvatarRef.transform.position.y - NextCheckpoint.transform.position.y;
         if(distance > 0) {
            Time.timeScale = Mathf.Lerp(0.0001f, 1, distance / 10f);
         }
      }
      if(Time.timeScale < 1) {
         foreach(Animator animatorComp in _animators) {
            if(animatorComp != null) {
               // At timeScale 0.0001 the speed is 10000; only RevertTime sets animators back to 1.
               animatorComp.speed = 1 / Time.timeScale;
            }
         }
      }
   }

   /// <summary>
   /// Unsubscribes from every checkpoint under the level generator, which also covers
   /// NextCheckpoint.
   /// </summary>
   void OnDestroy() {
      AvatarRef.OnJump -= OnAvatarJump;
      AvatarRef.OnParachuteDeployed -= ParachuteDeployed;
      if(LevelGeneratorRef != null) {
         Checkpoints[] checkpoints = LevelGeneratorRef.GetComponentsInChildren<Checkpoints>();
         foreach(Checkpoints checkpoint in checkpoints) {
            checkpoint.OnMissed -= Missed;
            checkpoint.OnChecked -= Checked;
            checkpoint.OnEntered -= Entered;
         }
      }
   }

   void OnAvatarJump(Vector2 jumpForce) {
      print("Destroy tutorial indicator");
      Destroy(StartSlingshotRefGizmo);
      GetNextCheckpoint();
      TiltForControlGizmo.SetActive(true);
      // Slows time over one second while the player learns to tilt.
      StartCoroutine("SlowTime", 1);
   }

   /// <summary>
   /// Moves timeScale from the starting value plus 0.05 toward 1 over TimeToRevert unscaled
   /// seconds. From 0.0001 with 0.2 s, after 0.1 s it is about 0.0001+0.05+0.5 ≈ 0.55, and at the
   /// end it is exactly 1.
   /// </summary>
   IEnumerator RevertTime(float TimeToRevert) {
      StopCoroutine("SlowTime");
      float original = Time.timeScale;
      float time = 0;
      while(time < TimeToRevert) {
         Time.timeScale = original + 0.05f + ((1 - original) * Mathf.Clamp01(time / TimeToRevert));
         time += Time.unscaledDeltaTime;
         yield return null;
      }
      Time.timeScale = 1;
      foreach(Animator animator in _animators) {
         if(animator != null) {
            animator.speed = 1;
         }
      }
   }

   /// <summary>
   /// Moves timeScale from 1 down to 0.0001 over TimeToSlow; after 0.5 of 1 s it is about 0.5. Lerp
   /// clamps at 0.0001, so the loop keeps holding that value until the coroutine is stopped.
   /// </summary>
   IEnumerator SlowTime(float TimeToSlow) {
      float time = 0;
      while(Time.timeScale > 0) {
         Time.timeScale = Mathf.Lerp(0.0001f, 1f, 1 - (time / TimeToSlow));
         time += Time.unscaledDeltaTime;
         yield return new WaitForSeconds(Time.unscaledDeltaTime);
      }
   }

   void ParachuteDeployed() {
      print("Parachute deployed tutorial ");
      Destroy(OpenParachuteRefGizmo);
      StartCoroutine("RevertTime", 0.25f);
   }

   void Entered() {
      _hasEntered = true;
      if(TiltForControlGizmo != null) {
         Destroy(TiltForControlGizmo);
         TapCheckpointRefGizmo.SetActive(true);
      }
   }

   /// <summary>
   /// For example, with HelpedTaps 3, the first two checks move the tap hint on and the third
   /// removes it.
   /// </summary>
   void Checked(AccuracyHandler.AccuracyLevels accuracy) {
      print("Destroy  TapCheckpointRef");
      _CheckedCount++;
      _hasEntered = false;
      StartCoroutine("RevertTime", 0.2f);
      if(_CheckedCount >= HelpedTaps) {
         Destroy(TapCheckpointRefGizmo);
      } else {
         GetNextCheckpoint();
      }
   }

   void Missed() {
      GetNextCheckpoint();
      _hasEntered = false;
      // A miss restores time faster (0.1 s) than a check (0.2 s).
      StartCoroutine("RevertTime", 0.1f);
   }

   /// <summary>
   /// Drops the handlers from the old checkpoint so they don't fire twice. It then takes the first
   /// "Bell" checkpoint in hierarchy order that has not been entered. If there is none,
   /// NextCheckpoint keeps the old, now unsubscribed, reference.
   /// </summary>
   void GetNextCheckpoint() {
      if(NextCheckpoint != null) {
         NextCheckpoint.OnMissed -= Missed;
         NextCheckpoint.OnChecked -= Checked;
         NextCheckpoint.OnEntered -= Entered;
      }
      Checkpoints[] checkpoints = LevelGeneratorRef.GetComponentsInChildren<Checkpoints>();
      print("Checkpoints found : " + checkpoints.Length);
      foreach(Checkpoints checkpoint in checkpoints) {
         if(checkpoint.tag == "Bell" && !checkpoint._IsEntered) {
            NextCheckpoint = checkpoint;
            NextCheckpoint.OnMissed += Missed;
            NextCheckpoint.OnChecked += Checked;
            NextCheckpoint.OnEntered += Entered;
            TapCheckpointRefGizmo.transform.position = NextCheckpoint.transform.position;
            print("NextCheckpoint set");
            return;
         }
      }
   }

   /// <summary>
   /// The argument multiplies LevelHeight directly. With LevelHeight 2 the parachute test is y &lt;
   /// -190 and the tilt test is y &lt; -10. Until a LevelGenerator is found, each call searches for
   /// one and returns false.
   /// </summary>
   bool IsHeight(float HeightPercentage) {
      if(LevelGeneratorRef == null) {
         LevelGeneratorRef = FindObjectOfType<LevelGenerator>();
         return false;
      }
      return AvatarRef.transform.position.y < LevelGeneratorRef.LevelHeight * -HeightPercentage;
   }
   bool IsParachuteHeight() {
      return IsHeight(95);
   }
   bool IsTiltHeight() {
      return IsHeight(5);
   }
}
