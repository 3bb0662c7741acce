/*
 * Builds the world selection row when the scene starts, with one prefab instance per entry in
 * GlobalValues.worldList, placed side by side under this object. Start first tells the scroll
 * object how far it may scroll and how far apart the items are, then calls PopulateWorlds.
 */
using UnityEngine;

public class WorldSelectHandler : MonoBehaviour {

    public ScrollableObject scrollObject;
    public int objectsVisible;
    public float objectDistance;

    private Transform myTransform;
    private GameObject worldPrefab;

	// Use this for initialization
	void Start () {
        myTransform = transform;
        worldPrefab = Resources.Load("worldPrefab") as GameObject;

        // Scroll steps are worlds minus visible items, so 8 worlds with 3 visible gives 5 steps.
        scrollObject.totalItens = GlobalValues.worldList.Length - objectsVisible;
        scrollObject.objectDistance = objectDistance;

        PopulateWorlds();
	}

    void PopulateWorlds()
    {
        // Clears any existing children so that repeated calls do not stack duplicate items.
        foreach (Transform child in myTransform)
        {
            if (child != myTransform)
                Destroy(child.gameObject);
        }

        for (int i = 0; i < GlobalValues.worldList.Length; i++)
        {
            GameObject world = Instantiate(worldPrefab) as GameObject;
            world.transform.parent = myTransform;
            world.transform.localScale = Vector3.one;
            // Items are spaced evenly along local x, so with a spacing of 1.5, index 2 sits at x =
            // 3.
            world.transform.localPosition = new Vector3(objectDistance * i, 0, 0);
            world.transform.localRotation = Quaternion.Euler(0,180,0);

            WorldItemBehaviour worldBehaviour = world.GetComponent<WorldItemBehaviour>();
            // The world index is one-based.
            worldBehaviour.worldIndex = i + 1;

            if (GlobalValues.worldList[i].unlocked)
            {
                world.AddComponent<LanguageImageTranslator>().keyString = GlobalValues.worldList[i].worldName + "-unlocked";
                worldBehaviour.worldIcon.material.mainTexture = GlobalValues.worldList[i].worldIcon;
            }
            else
            {
                world.AddComponent<LanguageImageTranslator>().keyString = GlobalValues.worldList[i].worldName + "-locked"; 
                worldBehaviour.worldIcon.material.mainTexture = GlobalValues.worldList[i].worldLockedIcon;
                // Locked worlds lose their collider, so they no longer take part in collisions or
                // raycasts.
                Destroy(world.collider);
            }
        }
    }
}
