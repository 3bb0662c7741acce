/*
 * Page buttons for a ScrollableObject. Each click moves the scroll's target x by one page. Every
 * frame, the button hides itself and disables its collider once the target reaches the limit in
 * its direction, so it stops responding there.
 */
using UnityEngine;

public class WorldPageHandler : MonoBehaviour
{
    public ScrollableObject scroll;
    public int objectsPerPage;

    private Renderer myRenderer;
    private Collider myCollider;
    private bool isThisRightButton;

    void Awake()
    {
        myRenderer = renderer;
        myCollider = collider;

        // A name containing "Prev" makes this the button that raises target x; any other name
        // lowers it.
        if(name.Contains("Prev"))
        {
            isThisRightButton = true;
        }
    }

    void Update()
    {
        // This button lowers x, so it disappears at or below minXPosition.
        if(!isThisRightButton)
        {
            if(scroll.targetPosition.x <= scroll.minXPosition)
            {
                myCollider.enabled = false;
                myRenderer.enabled = false;
            }
            else
            {
                myCollider.enabled = true;
                myRenderer.enabled = true;
            }
        }
        else
        {
            if(scroll.targetPosition.x >= scroll.maxXPosition)
            {
                myCollider.enabled = false;
                myRenderer.enabled = false;
            }
            else
            {
                myCollider.enabled = true;
                myRenderer.enabled = true;
            }
        }
    }

    void OnMouseClickDown()
    {
        SoundManager.PlaySound(SoundManager.clipGenericClick, transform);

        if(isThisRightButton)
        {
            // One page is objectsPerPage × target scale × object spacing; for example, 4 objects,
            // scale 0.5 and spacing 3 move the target by 6 units.
            scroll.targetPosition += new Vector3(objectsPerPage * scroll.targetTransform.localScale.x * scroll.objectDistance, 0, 0);
        }
        else
        {
            scroll.targetPosition -= new Vector3(objectsPerPage * scroll.targetTransform.localScale.x * scroll.objectDistance, 0, 0);
        }
    }
}
