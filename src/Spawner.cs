/*
 * A coroutine started in Start places a random obstacle at the spawner's pose every spawnInterval
 * seconds while spawning is true. Each obstacle gets this spawner and the game manager, so its
 * trigger can stop spawning.
 */
using UnityEngine;
using System.Collections;

public class Spawner : MonoBehaviour
{
    public GameObject[] obstacles;
    public int spawnInterval = 1;
    public GameManager gameManager;
    public bool spawning = true;
    public GameObject spawnParentObject;

    private GameObject currentObstacle;

    private void Start()
    {
        StartCoroutine ("SpawnObstacles");
        // This logs right after the coroutine reaches its first yield, not when spawning ends.
        Debug.Log ("spawnEnd ");
    }

    IEnumerator SpawnObstacles(){
        if (obstacles == null || obstacles.Length == 0) {
            Debug.Log ("no obstacles in spawner");
            yield break;
        }


        // The flag is checked before the wait, so clearing it mid-wait still yields one more
        // obstacle.
        while (spawning) {
            // Scaled time applies, so spawning is held while the game is paused.
            yield return new WaitForSeconds (spawnInterval);
            
            // The integer Random.Range excludes its maximum, so any index from zero to Length
            // minus one is picked.
            currentObstacle = Instantiate (obstacles [Random.Range (0, obstacles.Length)], transform.position, transform.rotation);
            currentObstacle.GetComponent<ObstacleStopPlayer> ().spawner = this;
            currentObstacle.GetComponent<ObstacleStopPlayer> ().gm = gameManager;
            if (spawnParentObject != null) {
                currentObstacle.transform.SetParent(spawnParentObject.transform);
            }
            
        }
    }
}
