/*
 * Keeps this object alive when new scenes load.
 */
using UnityEngine;

public class MenuMusicBehaviour : MonoBehaviour {

    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
