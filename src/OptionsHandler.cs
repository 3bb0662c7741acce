/*
 * Toggles an options panel open and closed, one click at a time, using two animation clips on this
 * object. Awake puts the panel in its closed pose. Each click plays the other clip from its start,
 * and a coroutine blocks further clicks until that clip's length has passed.
 */
using UnityEngine;
using System.Collections;

public class OptionsHandler : MonoBehaviour
{

    private Animation myAnimation;
    private bool optionsActive;
    private bool animating;

    void Awake()
    {
        myAnimation = animation;
        // ClampForever holds each clip on its last frame after it ends, so the panel stays open or
        // closed instead of snapping back.
        myAnimation["OptionsIntro"].wrapMode = WrapMode.ClampForever;
        myAnimation["OptionsEnd"].wrapMode = WrapMode.ClampForever;
        myAnimation.Play("OptionsEnd");
        // Jumping straight to the end of the closing clip shows the closed pose at once, without
        // playing the slide when the scene loads.
        myAnimation["OptionsEnd"].time = myAnimation["OptionsEnd"].length;
    }

    void OnMouseDown()
    {
        if(!animating)
        {
            animating = true;
            optionsActive = !optionsActive;
            if(optionsActive)
            {
                // The time must go back to 0 because a clamped clip keeps its time at the end. A
                // zero-length crossfade with StopAll switches clips instantly.
                myAnimation["OptionsIntro"].time = 0;
                myAnimation.CrossFade("OptionsIntro", 0, PlayMode.StopAll);
                StartCoroutine(FinishAnimating(myAnimation["OptionsIntro"].length));
            }
            else
            {
                myAnimation["OptionsEnd"].time = 0;
                myAnimation.CrossFade("OptionsEnd",0, PlayMode.StopAll);
                StartCoroutine(FinishAnimating(myAnimation["OptionsEnd"].length));
            }
        }
    }

    private IEnumerator FinishAnimating(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        animating = false;
    }
}
