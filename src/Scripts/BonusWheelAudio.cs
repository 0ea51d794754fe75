/*
 * Plays its AudioSource each time the static Bonuswheel.OnRolledBonusChanged event fires, and
 * unsubscribes on destroy so the static event drops the handler.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BonusWheelAudio : MonoBehaviour {

    [SerializeField]
    private AudioSource _AudioSourceRef;
	// Use this for initialization
	void Start ()
	{
	    if (_AudioSourceRef == null)
	    {
	        _AudioSourceRef = GetComponent<AudioSource>();
	    }
        Bonuswheel.OnRolledBonusChanged += PlayWheelSound;
	}

    private void PlayWheelSound()
    {
        _AudioSourceRef.Play();
    }

    private void OnDestroy()
    {
        Bonuswheel.OnRolledBonusChanged -= PlayWheelSound;
    }
}
