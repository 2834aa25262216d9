/*
 * Waits a random 20 to 30 seconds by default, then spawns the first powerup. After that, each
 * unclaimed powerup leaving the fire wall spawns the next one.
 */
using UnityEngine;

public class PowerupSystem : MonoBehaviour {
    private float initialTime;

    public float MinInitialTime = 20;
    public float MaxInitialTime = 30;
    public float MinSpawn = 30;
    public float MaxSpawn = 100;

    public GameObject[] Powerups;
    
    // Use this for initialization
    void Start () {
        // The float overload of Random.Range includes both ends.
        initialTime = Random.Range(MinInitialTime, MaxInitialTime);
    }

    public void SpawnRandomPowerup() {
        int number = Random.Range(0, Powerups.Length);
        SpawnPowerup(Powerups[number]);
    }

    private void SpawnPowerup(GameObject powerup) {
        GameObject powerupObj = (GameObject)Instantiate(powerup,
            new Vector3(35 + Random.Range(MinSpawn, MaxSpawn), Random.Range(-1f, 1f)), Quaternion.identity);
        var powerupComponent = powerupObj.GetComponent<Powerup>();

        powerupComponent.System = this;
        powerupComponent.transform.parent = transform;
    }

	// Update is called once per frame
	void Update () {
        // initialTime goes below zero only once, so the first spawn happens on that frame and the
        // countdown then stops.
        if (initialTime >= 0) {
            initialTime -= Time.deltaTime;

            if (initialTime < 0) {
                SpawnRandomPowerup();
            }
        }
	}
}
