/*
 * Spawns one random obstacle at Start. After that, each obstacle leaving the fire wall calls
 * SpawnRandomObstacle for the next one.
 */
using UnityEngine;

public class ObstacleSystem : MonoBehaviour {
    private Player player;

    public GameObject[] CeilingObstacles;
    public GameObject[] FloorObstacles;
    public float MinSpawn = 1f;
    public float MaxSpawn = 5f;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<Player>();

        SpawnRandomObstacle();
    }

    public void SpawnRandomObstacle() {
        // Integer Random.Range excludes the maximum, so this is an even floor or ceiling pick.
        bool floor = Random.Range(0, 2) == 1;

        if (floor) {
            // The chosen array must be non-empty, or the indexing throws.
            int number = Random.Range(0, FloorObstacles.Length);
            SpawnObstacle(FloorObstacles[number]);
        } else {
            int number = Random.Range(0, CeilingObstacles.Length);
            SpawnObstacle(CeilingObstacles[number]);
        }


    }

    private void SpawnObstacle(GameObject obstacle) {
        // Places the obstacle to the right at x from 35 plus MinSpawn to 35 plus MaxSpawn, 36 to
        // 40 with the defaults, at y 0.
        GameObject obs = (GameObject)Instantiate(obstacle, 
            new Vector3(35 + Random.Range(MinSpawn, MaxSpawn), 0), Quaternion.identity);

        var obsComponent = obs.GetComponent<Obstacle>();

        // Must be set before the obstacle leaves the FireWall trigger, which calls back here.
        obsComponent.System = this;

        obsComponent.transform.parent = transform;
    }
	
	// Update is called once per frame
	void Update () {
        if (!player.IsDead) {
        }
        
	}
}
