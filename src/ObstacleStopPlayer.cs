/*
 * Counts every trigger contact as a destroyed obstacle. If the collider has PlayerMove, it
 * disables it, stops spawning and ends the game.
 */
using UnityEngine;

public class ObstacleStopPlayer : MonoBehaviour
{
    public Spawner spawner;
    public GameManager gm;

    private void OnTriggerEnter(Collider other)
    {
        gm.destroyedObstacles++;
        if (other.GetComponent<PlayerMove>() != null)
        {
            other.GetComponent<PlayerMove>().enabled = false;
            spawner.spawning = false;
            gm.GameOver();
        }

        // The obstacle is removed on every contact, whether or not it hit the player.
        Destroy(gameObject);
    }
}
