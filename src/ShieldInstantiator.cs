using UnityEngine;

/// <summary>
/// Builds a staggered grid of shieldPieces copies of the "shieldPrefab" resource as children of
/// this object.
/// </summary>
public class ShieldInstantiator : MonoBehaviour {

    public float objectXDistance;               // DISTANCE ON THE REAL X
    public float objectYDistance;               // DISTANCE ON THE REAL Y
    public float objectZDistance;               // DISTANCE IN THE PARALAX Z
    public int shieldPieces;                    // TOTAL SHIELD PIECES

    private Transform myTransform;              // No transform do game object.
    private GameObject shieldPrefab;             // A "cached" version of the shield prefab.

    // Use this for initialization
    void Awake()
    {
        // Cache things.
        myTransform = transform;
        // Resources.Load only finds the prefab if it is in a Resources folder.
        shieldPrefab = (GameObject)Resources.Load("shieldPrefab");

        PopulateShield();
    }



    /// <summary>
    /// Destroy is deferred to the end of the frame, so old children still exist while new ones are
    /// added.
    /// </summary>
    private void PopulateShield()
    {

        // Destroy any shield pieces that are already added.
        // For each transform (child) in the parent...
        foreach (Transform child in myTransform)
        {
            // If the transform isn't the parent one, destroy it. Kill all.
            if (child != myTransform)
                Destroy(child.gameObject);
        }


        // Declare the position
        float x = 0.0f, y = 0.0f, z = 0.0f;

        int tracked_row = 0;

        for (int i = 0; i < shieldPieces; i++)
        {
            // We need to instantiate a gameobject containing the shield prefab.
            GameObject shieldPiece = (GameObject)Instantiate(shieldPrefab);
            shieldPiece.transform.parent = myTransform;
            shieldPiece.transform.localScale = Vector3.one;
            shieldPiece.transform.localRotation = Quaternion.Euler(0, 180, 0);      // Enemies must be rotated to the oposite scene direction to fix the paralax errors.
            shieldPiece.transform.localPosition = new Vector3(x, y, z);             // Set its position.

            // Increment.
            x += objectXDistance;

            // Protecting some gfx bugs...
            if (x >= objectXDistance * 5)
            {
                // Rows wrap when x reaches five steps, giving alternating rows of 5 and 6 pieces.
                // Rows after even ones start half a step left: 0..4d, then -0.5d..4.5d.
                if (tracked_row % 2 == 0)
                    x = -objectXDistance * 0.5f;
                else
                    x = 0;

                tracked_row++;
                
                // Each new row moves down by objectYDistance and back by objectZDistance.
                y -= objectYDistance;
                z -= objectZDistance;
         
            }
        }
    }

}
