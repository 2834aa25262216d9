/*
 * Base for obstacles that move left at the player's speed, get knocked away and fade out when the
 * player touches them, and are destroyed when they leave the Fire trigger. When they leave the
 * FireWall trigger, SetupSpecial applies the subclass gravity and the owning ObstacleSystem is
 * asked for another obstacle, so each obstacle that crosses the wall spawns a successor. The
 * spawner must set System before that exit.
 */
using UnityEngine;

public abstract class Obstacle : MonoBehaviour {
    private Player player;
    private bool hit;
    private float hitTime;
    private SpriteRenderer spriteRenderer;
    private Color startColor;
    /// <summary>
    /// Added in Start, so it is null before Start runs.
    /// </summary>
    protected Rigidbody2D rig;

    public ObstacleSystem System { get; set; }

    public float DestroyTime = 0.3f;
    public float DestroyVelocity = 20;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<Player>();

        gameObject.tag = "Obstacle";

        rig = gameObject.AddComponent<Rigidbody2D>();
        rig.fixedAngle = true;
        rig.gravityScale = 0;

        hit = false;

        spriteRenderer = GetComponent<SpriteRenderer>();
        startColor = spriteRenderer.color;
    }
	
	// Update is called once per frame
	void Update () {
        if (hit) {
            // E.g. with DestroyTime 0.3, the color is at half strength 0.15 s after the hit.
            float ratio = hitTime / DestroyTime;
            spriteRenderer.color = startColor * ratio;

            hitTime -= Time.deltaTime;

            if (hitTime < 0) {
                Destroy(gameObject);
            }
        } else {
            // Overwrites the whole velocity each frame, so the obstacle keeps pace with the
            // player's current speed until it is hit.
            rig.velocity = Vector3.left * player.Speed;
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        switch (coll.gameObject.tag) {
            case "Ground":
                // Landing on Ground turns the obstacle into a trigger and stops gravity, so it
                // rests there and the player meets it through OnTriggerEnter2D.
                collider2D.isTrigger = true;
                rigidbody2D.gravityScale = 0;
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        switch (coll.gameObject.tag) {
            case "Player":
                rig.gravityScale = 0;
                hit = true;
                hitTime = DestroyTime;

                // Sends the obstacle right at DestroyVelocity with a random vertical speed within
                // half of it either way; Update stops overriding velocity once hit is set.
                rig.velocity = new Vector2(DestroyVelocity,
                    Random.Range(DestroyVelocity / -2, DestroyVelocity / 2));
                break;
            default:
                break;
        }
    }

    void OnTriggerExit2D(Collider2D coll) {
        switch (coll.gameObject.tag) {
            case "Fire":
                Destroy(gameObject);
                break;
            case "FireWall":
                // Gravity is applied only here, after the obstacle crosses the fire wall, because
                // Start leaves gravity at 0.
                SetupSpecial();
                System.SpawnRandomObstacle();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Subclasses set rig.gravityScale to choose which way the obstacle drops.
    /// </summary>
    protected abstract void SetupSpecial();
}
