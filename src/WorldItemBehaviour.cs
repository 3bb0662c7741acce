/*
 * Clicking plays the click sound and loads this world's level-select scene; for example,
 * worldIndex 2 loads "0.4 - Level Select2".
 */
using UnityEngine;

public class WorldItemBehaviour : MonoBehaviour
{
    public Renderer worldIcon;
    public int worldIndex;

    void OnMouseClickDown()
    {
        SoundManager.PlaySound(SoundManager.clipGenericClick, this.transform);
        StartCoroutine(SceneChanger.ChangeScene("0.4 - Level Select" + worldIndex));
    }
}
