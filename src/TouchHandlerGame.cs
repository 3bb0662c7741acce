/*
 * Routes gameplay input from the main camera into two messages. OnMouseClickDown goes out for a
 * tap or click that ends without much travel. OnMouseSlash goes out for a drag across an object on
 * the Slashable layer. Touch and mouse take parallel paths, chosen once in Start, and each tracks
 * start points in fields, treating the zero vector as unset. A press sets buttonClick, long moves
 * clear it, and release raycasts against every layer except the HUD layers. No input is read while
 * the game is paused.
 */
using UnityEngine;

public class TouchHandlerGame : MonoBehaviour
{
    void Start()
    {
        // The three HUD layer bits are ORed and then inverted, so the click mask hits every layer
        // except BackgroundHUD, ForegroundHUD and FinisherHUD.
        layerNotHud = 1<<LayerMask.NameToLayer("BackgroundHUD") | 1<<LayerMask.NameToLayer("ForegroundHUD") | 1<<LayerMask.NameToLayer("FinisherHUD");
        layerNotHud = ~layerNotHud;
        layerSlashable = 1<<LayerMask.NameToLayer("Slashable");
        mainCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            mobile = true;
    }

    void Update()
    {
        // While paused, the start points and click flag keep their values and are used again on
        // resume.
        if(!GlobalValues.paused)
        {
            if(mobile)
            {
                // All active touches go through one loop and share the same fields, so fingers are
                // not told apart.
                foreach (Touch t in Input.touches)
                {
                    if(t.phase == TouchPhase.Began)
                    {
                        buttonClick = true;
                    }

                    if(t.phase == TouchPhase.Moved)
                    {
                        // The first Moved event sets the cancel anchor; Began does not set it.
                        if(initialClickCancelPos == Vector2.zero)
                        {
                            initialClickCancelPos = t.position;
                        }
                        float sqrdistance = (initialClickCancelPos - t.position).sqrMagnitude;
                        // 10000 is a squared distance, so a drag of more than 100 pixels from the
                        // anchor cancels the pending tap, and the next move re-anchors.
                        if(sqrdistance > 10000)
                        {
                            initialClickCancelPos = Vector2.zero;
                            buttonClick = false;
                        }


                        Ray ray = mainCamera.ScreenPointToRay(t.position);
                        RaycastHit hit = new RaycastHit();
                         // Slashing checks only the Slashable layer and runs whether or not the
                         // tap was cancelled.
                         if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerSlashable))
                         {
                            if(initialTouchPos == Vector2.zero)
                            {
                                initialTouchPos = t.position;
                            }
                            float dist = (initialTouchPos - t.position).sqrMagnitude;
                            // Squared 200 is about 14.1 pixels. For example, anchored at
                            // (100,100), a move to (110,111) gives 100+121=221, which slashes and
                            // clears the anchor so the next hit starts a new stroke.
                            if(dist > 200)
                            {
                                initialTouchPos = Vector2.zero;
                                hit.collider.gameObject.SendMessage("OnMouseSlash", SendMessageOptions.DontRequireReceiver);
                            }
                         }

                    }

                    // Ending a touch always clears the click flag and both anchors, so the next
                    // touch starts clean.
                    if(t.phase == TouchPhase.Ended)
                    {
                            if(buttonClick)
                            {
                                Ray ray = mainCamera.ScreenPointToRay(t.position);
                                RaycastHit hit = new RaycastHit();
                                 if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerNotHud))
                                 {
                                    // Objects tagged Button are skipped here and never get
                                    // OnMouseClickDown from this handler.
                                    if(hit.collider.tag != "Button")
                                    {
                                        hit.collider.gameObject.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                                    }
                                 }
                            }
                            buttonClick = false;
                            initialTouchPos = Vector2.zero;
                            initialClickCancelPos = Vector2.zero;
                    }
                }
            }
            else
            {
                // On the mouse path, one anchor, initialSlashPos, serves both the click cancel and
                // the slash distance.
                if(Input.GetMouseButtonDown(0))
                {
                    buttonClick = true;
                }

                if(Input.GetMouseButton(0))
                {
                    if(initialSlashPos == Vector3.zero)
                    {
                        initialSlashPos = Input.mousePosition;
                    }
                    else
                    {
                        float sqrdistance = (initialSlashPos - Input.mousePosition).sqrMagnitude;
                        // More than 100 pixels of travel cancels the click and clears the anchor,
                        // which is set again on the next held frame.
                        if(sqrdistance > 10000)
                        {
                            buttonClick = false;
                            initialSlashPos = Vector3.zero;
                        }
                    }

                    Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                    RaycastHit hit = new RaycastHit();
                     if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerSlashable))
                     {
                        if(initialSlashPos == Vector3.zero)
                        {
                            initialSlashPos = Input.mousePosition;
                        }
                        else
                        {
                            float sqrdistance = (initialSlashPos - Input.mousePosition).sqrMagnitude;
                            // Over a slashable object the limit is squared 1000, about 31.6
                            // pixels. Crossing it sends OnMouseSlash, cancels the click and clears
                            // the anchor. A move of 30 right and 10 up gives exactly 1000, which
                            // is not enough.
                            if(sqrdistance > 1000)
                            {
                                buttonClick = false;
                                initialSlashPos = Vector3.zero;
                                hit.collider.SendMessage("OnMouseSlash", SendMessageOptions.DontRequireReceiver);
                            }
                        }
                    }
                }
                // Release sends the click only if no slash or long drag has cleared buttonClick
                // since the press.
                if(Input.GetMouseButtonUp(0))
                {
                    if(buttonClick)
                    {
                        Ray ray = mainCamera.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit = new RaycastHit();
                         if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerNotHud))
                         {
                            if(hit.collider.tag != "Button")
                            {
                                hit.collider.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                            }
                         }
                    }
                    buttonClick = false;
                    initialSlashPos = Vector3.zero;
                }
            }
        }
    }

    private bool buttonClick = false;
    private Camera mainCamera;
    private bool mobile = false;
    /// <summary>
    /// Mouse anchor in screen pixels; zero means unset.
    /// </summary>
    private Vector3 initialSlashPos;
    private Vector2 initialTouchPos;
    private Vector2 initialClickCancelPos;
    private LayerMask layerNotHud;
    private LayerMask layerSlashable;
}
