/*
 * Handles input against the finisher HUD. A trail object follows the pointer, and fast strokes
 * play a slash sound. A tap either presses a Button on the FinisherHUD layer or, on empty space,
 * spawns a feedback shot with a tap sound. RunTime opens a 0.1 second window for measuring trail
 * movement, and RunSlashCooldown keeps slash sounds at least 0.1 seconds apart. Button taps still
 * arrive while paused, but the trail, sounds and shots do not.
 */
using UnityEngine;
using System.Collections;

public class TouchHandlerGameHud : MonoBehaviour
{
    void Start()
    {
        myTransform = transform;
        layerFinisherHud = 1<<LayerMask.NameToLayer("FinisherHUD");
        // All rays come from the FinisherHUD camera, so trail and feedback positions are in that
        // camera's space.
        guiCamera = GameObject.Find("FinisherHUDCamera").GetComponent<Camera>();

        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            mobile = true;
    }

    void Update()
    {
        // On touch, all active touches share the same fields, so fingers are not told apart.
        if(mobile)
        {
            foreach (Touch t in Input.touches)
            {
                // The ray is built once per touch and reused for the trail position and the tap
                // raycast.
                Ray ray = guiCamera.ScreenPointToRay(t.position);

                if(t.phase == TouchPhase.Began)
                {
                    buttonClick = true;
                }

                if(t.phase == TouchPhase.Moved)
                {
                    if(initialClickCancelPos == Vector2.zero)
                    {
                        initialClickCancelPos = t.position;
                    }
                    float sqrdistance = (initialClickCancelPos - t.position).sqrMagnitude;
                    // This squared 10000 is in screen pixels: more than 100 pixels of travel turns
                    // the touch into a drag and drops the pending tap.
                    if(sqrdistance > 10000)
                    {
                        initialClickCancelPos = Vector2.zero;
                        buttonClick = false;
                    }

                    if(!GlobalValues.paused)
                    {
                        // The trail goes to the ray origin flattened to z 0.
                        touchTrail.transform.position = new Vector3(ray.origin.x, ray.origin.y, 0);
                        // A zero tempPosition means no window is open. Opening one records the
                        // start point and starts RunTime, which clears it again after 0.1 seconds.
                        if(tempPosition == Vector3.zero)
                        {
                            tempPosition = touchTrail.transform.position;
                            StartCoroutine(RunTime());
                        }

                        if(onTime)
                        {
                            float distance = (tempPosition - touchTrail.transform.position).sqrMagnitude;
                            // Squared 10 in world units is about 3.16. A move of 3 on x and 1 on y
                            // gives 10, which is not enough; 3 and 2 gives 13 and plays the sound.
                            if(distance > 10 && !GlobalValues.paused)
                            {
                                // The cooldown flag blocks further slash sounds until
                                // RunSlashCooldown clears it 0.1 seconds later.
                                if(!slashCooldownTime)
                                {
                                    StartCoroutine(RunSlashCooldown());
                                    SoundManager.PlaySound(SoundManager.clipGenericSlash, myTransform);
                                }
                            }
                        }
                    }
                }

                if(t.phase == TouchPhase.Ended)
                {
                    if(buttonClick)
                    {
                        RaycastHit hit = new RaycastHit();
                        // Only the FinisherHUD layer is tested, and only colliders tagged Button
                        // get OnMouseClickDown; a hit on any other object on that layer does
                        // nothing.
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerFinisherHud))
                        {
                            if(hit.collider.tag == "Button")
                            {
                                hit.collider.gameObject.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                            }
                        }
                        else if(!GlobalValues.paused)
                        {
                            // A tap that hits no FinisherHUD collider spawns a feedback shot at
                            // the tap point, turned 270 degrees about x. The tap sound plays only
                            // when playTapSound allows it.
                            Instantiate(GlobalValues.feedbackShot,new Vector3(ray.origin.x, ray.origin.y, 0),Quaternion.Euler(270,0,0));
                            if(GlobalValues.playTapSound)
                            {
                                SoundManager.PlaySound(SoundManager.clipGenericTap, myTransform);
                            }
                        }
                    }
                    // Release always clears the tap flag and the cancel anchor.
                    buttonClick = false;
                    initialClickCancelPos = Vector2.zero;
                }
            }
        }
        else
        {
            if(Input.GetMouseButtonDown(0))
            {
                buttonClick = true;
            }

            // On desktop, the trail and slash sound follow the held button only while unpaused.
            if(Input.GetMouseButton(0) && !GlobalValues.paused)
            {
                Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
                touchTrail.transform.position = new Vector3(ray.origin.x, ray.origin.y, 0);

                if(tempPosition == Vector3.zero)
                {
                    tempPosition = touchTrail.transform.position;
                    StartCoroutine(RunTime());
                }

                if(onTime)
                {
                    float distance = (tempPosition - touchTrail.transform.position).sqrMagnitude;
                    if(distance > 10 && !GlobalValues.paused)
                    {
                        // Unlike touch, any fast mouse stroke also cancels the pending click, even
                        // while the sound is on cooldown.
                        buttonClick = false;
                        if(!slashCooldownTime)
                        {
                            StartCoroutine(RunSlashCooldown());
                            SoundManager.PlaySound(SoundManager.clipGenericSlash, myTransform);
                        }
                    }
                }
            }

            // Release acts only if the press did not become a slash. The flag is cleared first, so
            // one release sends at most one click.
            if(Input.GetMouseButtonUp(0) && buttonClick)
            {
                buttonClick = false;

                Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerFinisherHud))
                {
                    if(hit.collider.tag == "Button")
                    {
                        hit.collider.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                    }
                }
                else if(!GlobalValues.paused)
                {
                    Instantiate(GlobalValues.feedbackShot,new Vector3(ray.origin.x, ray.origin.y, 0),Quaternion.Euler(270,0,0));
                    if(GlobalValues.playTapSound)
                        SoundManager.PlaySound(SoundManager.clipGenericTap, myTransform);
                }
            }
        }
    }

    /// <summary>
    /// Marks a 0.1 second measuring window. Clearing tempPosition at its end lets the next held
    /// frame open a new window from the current trail position.
    /// </summary>
    IEnumerator RunTime()
    {
        onTime = true;
        yield return new WaitForSeconds(0.1f);
        onTime = false;
        tempPosition = Vector3.zero;
    }

    IEnumerator RunSlashCooldown()
    {
        slashCooldownTime = true;
        yield return new WaitForSeconds(0.1f);
        slashCooldownTime = false;
    }


    /// <summary>
    /// Set from outside this class; Update moves it on every held frame, so it must not be null.
    /// </summary>
    public TrailRenderer touchTrail;
    private bool buttonClick = false;
    private Camera guiCamera;
    private LayerMask layerFinisherHud;
    private bool mobile = false;
    private Transform myTransform;
    /// <summary>
    /// Start point of the current measuring window; zero means no window is open.
    /// </summary>
    private Vector3 tempPosition;
    private bool onTime, slashCooldownTime;
    private Vector2 initialClickCancelPos;
}
