using UnityEngine;

/// <summary>
/// Sits on the player's base. The first enemy on an enemy layer to touch it loses the level and
/// destroys the base.
/// </summary>
public class GameOverHandler : MonoBehaviour {

    public LevelHandler levelHandler;   // Base to LevelHandler. It's used to call the LevelFinished function.

    void OnCollisionEnter(Collision col)
    {
        // If the object that collided with the player base has the layers Enemy, EnemyMix or EnemyMixRadial:
        if (col.gameObject.layer == 9 || col.gameObject.layer == 15 || col.gameObject.layer == 17)
        {
            // These flags make only the first hit start EndLevel. Later hits, or hits after the
            // level already ended by time, only play the effect.
            if (!GlobalValues.levelEnded && !GlobalValues.levelLost)
            {
                GlobalValues.levelLost = true;          // Level is LOST
                GlobalValues.levelFinished = true;      // Level is FINISHED.
                // levelFinished is set before EndLevel starts, so LevelHandler's spawn loop does
                // not start a second EndLevel.
                StartCoroutine(levelHandler.levelFinisherHandler.EndLevel());
            }

            // Instantiate a circle with the "GameOver" effect.
            Instantiate(GlobalValues.gameOverCircle, col.transform.position, Quaternion.Euler(0, 180, 0));

            // Destroy any movement scripts existing.
            if (col.gameObject.GetComponent<GenericBehaviour>())
                Destroy(col.gameObject.GetComponent<GenericBehaviour>());
            else if (col.gameObject.GetComponent<GhostBehaviour>())
                Destroy(col.gameObject.GetComponent<GhostBehaviour>());

            // Destroy the EnemyRotation Script on MixRadial Enemies.
            if(col.gameObject.GetComponent<EnemyRotation>())
                Destroy(col.gameObject.GetComponent<EnemyRotation>());

            // Destroy the Collider and the Rigidbody.
            if (col.gameObject.GetComponent<Collider>())
                Destroy(col.gameObject.GetComponent<Collider>());
            if (col.gameObject.GetComponent<Rigidbody>())
                Destroy(col.gameObject.GetComponent<Rigidbody>());

            // Destroy this GameObject (the player's base).
            Destroy(this.gameObject);
        }
    }
}
