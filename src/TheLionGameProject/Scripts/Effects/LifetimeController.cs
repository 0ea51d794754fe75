/*
 * Runs a timer from Start, or from each OnEnable when UseOnEnable is set, and after Lifetime
 * seconds destroys or deactivates the object.
 */
using System.Collections;
using UnityEngine;

public class LifetimeController : MonoBehaviour
{
    public bool UseOnEnable = false;

    public float Lifetime = 10;
    public bool DestroyAfterDone = true;

	void Start () 
    {
        if (!UseOnEnable)
        {
            StartCoroutine("DestroyTimer");
        }
	}
	
	void OnEnable () 
    {
        if (UseOnEnable)
        {
            StartCoroutine("DestroyTimer");
        }
	}

    void OnDestroy()
    {
        StopCoroutine("DestroyTimer");
    }

    IEnumerator DestroyTimer()
    {
        yield return new WaitForSeconds(Lifetime);

        if (DestroyAfterDone)
        {
            Destroy(gameObject);
        }
        else
        {
            // Deactivating stops this coroutine, so with UseOnEnable each re-enable starts a fresh
            // timer.
            gameObject.SetActive(false);
        }
    }
}
