/*
 * Keeps the fire a set distance behind the player along x. That distance shrinks when the fire is
 * faster than the player and grows when it is slower. The fire stops moving when it enters a
 * FireWall-tagged trigger, and the HUD reads Running and DistanceToPlayer from it.
 */
using UnityEngine;

public class Fire : MonoBehaviour {
    private Player player;
    /// <summary>
    /// M/s
    /// </summary>
    public float Speed = 15;
    public float StartDistance = 200;

    public bool Running {
        get;
        private set;
    }

    public float DistanceToPlayer {
        get;
        private set;
    }

	// Use this for initialization
	void Start () {
        player = FindObjectOfType<Player>();

        DistanceToPlayer = StartDistance;
        Running = true;
    }
	
	// Update is called once per frame
	void Update () {
        if (Running) {
            // Position uses the distance from the previous frame, and the distance is updated
            // afterward.
            transform.position = new Vector3(player.transform.position.x - DistanceToPlayer,
                transform.position.y, transform.position.z);

            float speedDiff = player.Speed - Speed;

            // E.g. the player at 10 m/s and the fire at 15 m/s cuts the distance by 5 m each
            // second.
            DistanceToPlayer += speedDiff * Time.deltaTime;
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        if (coll.gameObject.tag == "FireWall") {
            Running = false;
        }
    }
}
