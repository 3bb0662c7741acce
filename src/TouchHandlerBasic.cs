/*
 * Turns touches on mobile into OnMouseDown messages. When finger 0 lifts, a ray from the GUI
 * camera picks the collider under it, and that object receives OnMouseDown, the same message Unity
 * sends for mouse clicks.
 */
using UnityEngine;

public class TouchHandlerBasic : MonoBehaviour
{
    private bool buttonClick = false;
    private Camera guiCamera;

    void Start()
    {
        guiCamera = GameObject.Find("GUICamera").GetComponent<Camera>();

        // On desktop the component removes itself, since mouse clicks already reach colliders
        // without it.
        if(Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            Destroy(this);
    }

    void Update()
     {
        foreach (Touch t in Input.touches)
        {
            // Only the first finger counts; all other touches are ignored.
            if(t.fingerId == 0)
            {
                if(t.phase == TouchPhase.Began)
                {
                    buttonClick = true;
                }

                if(t.phase == TouchPhase.Ended && buttonClick)
                {
                    Ray ray = guiCamera.ScreenPointToRay(t.position);
                    RaycastHit hit = new RaycastHit();
                     if (Physics.Raycast(ray, out hit))
                     {
                        hit.collider.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
                     }
                }
            }
        }
     }
}
