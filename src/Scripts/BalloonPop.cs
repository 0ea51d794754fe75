/*
 * Pops a balloon on its first collision, or at Start when PopOnStart is set. It hides the sprite,
 * shows the PopAnim object and schedules destruction either after a fixed delay or at the end of
 * the pop animation.
 */
using UnityEngine;

public class BalloonPop : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (PopOnStart)
        {
            OnCollisionEnter2D(null);
        }
    }

    public bool AnimationControlsLifetime;
    public float DestructionDelay;
    public GameObject PopAnim;
    public bool PopOnStart;
    public bool PhysicsPop;
    void OnCollisionEnter2D(Collision2D coll)
    {
        GetComponent<SpriteRenderer>().enabled = false;
        if (AnimationControlsLifetime)
        {
            // HandleLength runs after 0.1 s and subtracts that wait from the clip length.
            Invoke("HandleLength", .1f);
        }
        else
        {
            Destroy(gameObject, DestructionDelay);
        }
        PopAnim.SetActive(true);
        CircleCollider2D col = GetComponent<CircleCollider2D>();
        // PhysicsPop makes the collider a trigger, so other bodies pass through the popped
        // balloon.
        col.isTrigger = PhysicsPop;


    }

    void HandleLength()
    {
        Animator animator = PopAnim.GetComponent<Animator>();
        AnimatorClipInfo[] CurrentClipInfo = animator.GetCurrentAnimatorClipInfo(0);
        AnimatorClipInfo clipInfo = CurrentClipInfo[0];
        float length = clipInfo.clip.length;
        // A 0.5 s clip destroys the object 0.4 s after HandleLength runs, 0.5 s after the pop.
        Destroy(gameObject, Mathf.Max(0f, length - .1f));//perfectly timed with anim
    }
}
