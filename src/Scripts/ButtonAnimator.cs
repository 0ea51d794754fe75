/*
 * Plays the ButtonClick animator state instantly, with no cross-fade, when AnimateClick is called.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class ButtonAnimator : MonoBehaviour
{

    public void AnimateClick()
    {
        GetComponent<Animator>().CrossFade("ButtonClick", 0f);
    }
}
