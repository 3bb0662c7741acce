/*
 * Splits GUI input between scrolling and clicking. On press it casts twice from the GUI camera:
 * first against the ScrollDetector layer to pick what receives OnScroll, then against all layers
 * to pick what receives OnMouseClickDown. Movement while held sends scroll deltas and rules out
 * the click, so a click arrives on release only if the pointer stayed still. Both targets are
 * cleared on every release.
 */
using UnityEngine;

public class TouchHandlerScroll : MonoBehaviour
{
    void Awake()
    {
        guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();
        // A single-bit mask, so the first raycast sees only ScrollDetector colliders.
        layerScrollDetector = 1 << LayerMask.NameToLayer("ScrollDetector");

        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            applicationIsMobile = true;
    }

    void Update()
    {
        if(applicationIsMobile)
        {
            foreach (Touch t in Input.touches)
            {
                // Only finger 0 drives scrolling and clicking.
                if(t.fingerId == 0)
                {
                    if(t.phase == TouchPhase.Began)
                    {
                        Ray ray = guiCamera.ScreenPointToRay(t.position);
                        RaycastHit hit = new RaycastHit();
                        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerScrollDetector))
                        {
                            targetObjectScroll = hit.collider.gameObject;
                        }

                        ray = guiCamera.ScreenPointToRay(t.position);
                        hit = new RaycastHit();
                         // The unmasked ray returns the closest collider on any layer, which can
                         // be the scroll detector itself. A click is armed only when something was
                         // hit.
                         if (Physics.Raycast(ray, out hit))
                         {
                            targetObject = hit.collider.gameObject;
                            buttonClick = true;
                         }
                    }

                    if(t.phase == TouchPhase.Moved)
                    {
                        // Any Moved phase, however small, cancels the pending click.
                        buttonClick = false;
                        if(targetObjectScroll != null)
                        {
                            // Deltas are swapped and negated: a finger moving 5 pixels right and 2
                            // up sends OnScroll(-2, -5).
                            targetObjectScroll.SendMessage("OnScroll", new Vector2(-t.deltaPosition.y, -t.deltaPosition.x), SendMessageOptions.DontRequireReceiver);
                        }
                    }

                    if(t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                    {
                        // A Canceled touch clears the targets but never clicks.
                        if(buttonClick && t.phase == TouchPhase.Ended)
                        {
                            targetObject.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                        }
                        buttonClick = false;
                        targetObject = null;
                        targetObjectScroll = null;
                    }
                }
            }
        }
        else
        {
            // On the mouse path, mousePos acts as the click flag. It is set only when the press
            // hits something, and any frame with the pointer elsewhere zeroes it.
            if(mousePos != Input.mousePosition)
            {
                mousePos = Vector3.zero;
            }

            if(Input.GetMouseButtonDown(0))
            {
                Ray ray = guiCamera.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit = new RaycastHit();
                if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerScrollDetector))
                {
                    targetObjectScroll = hit.collider.gameObject;
                }

                ray = guiCamera.ScreenPointToRay(Input.mousePosition);
                hit = new RaycastHit();
                 if (Physics.Raycast(ray, out hit))
                 {
                    targetObject = hit.collider.gameObject;
                    mousePos = Input.mousePosition;
                 }
            }

            if(Input.GetMouseButton(0) && targetObjectScroll != null)
            {
                // Mouse axes are doubled and swapped like touch deltas: Mouse X 1 and Mouse Y 0.5
                // send OnScroll(-1, -2).
                targetObjectScroll.SendMessage("OnScroll", new Vector2( - Input.GetAxis("Mouse Y") * 2, - Input.GetAxis("Mouse X") * 2), SendMessageOptions.DontRequireReceiver);
            }

            if(Input.GetMouseButtonUp(0))
            {
                // A click is sent only if the pointer has not moved since the press. A press at
                // screen point (0,0) leaves mousePos zero and never clicks.
                if(mousePos != Vector3.zero)
                {
                    targetObject.SendMessage("OnMouseClickDown", SendMessageOptions.DontRequireReceiver);
                }
                mousePos = Vector3.zero;
                targetObject = null;
                targetObjectScroll = null;
            }
        }
    }

    private Camera guiCamera;
    private bool buttonClick = false;
    private GameObject targetObject;
    private GameObject targetObjectScroll;
    private LayerMask layerScrollDetector;
    private bool applicationIsMobile;
    /// <summary>
    /// Mouse position at press, or zero once the pointer moves or the press hit nothing.
    /// </summary>
    private Vector3 mousePos;
    private Vector3 lastMousePos;
}
