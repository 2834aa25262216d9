/*
 * Base for powerups that move left at half the player's speed until picked up. autoLogic marks
 * that state, and subclasses hook in through SubStart, SubUpdate and Activate. While it is still
 * moving, leaving the Fire trigger destroys it and leaving the FireWall trigger asks PowerupSystem
 * for the next one.
 */
using UnityEngine;

public abstract class Powerup : MonoBehaviour {
    protected Player player;
    protected Rigidbody2D rig;

    public PowerupSystem System {
        get;
        set;
    }

    /// <summary>
    /// Subclasses clear this on pickup, which stops the movement and the trigger-exit handling.
    /// </summary>
    protected bool autoLogic = true;

    // Use this for initialization
    void Start () {
        player = FindObjectOfType<Player>();

        gameObject.tag = "Powerup";

        SubStart();
    }

    protected virtual void SubStart() {

    }

    // Update is called once per frame
    void Update () {
        if (autoLogic) {
            // E.g. with the player at 20 m/s, the powerup moves left at 10 units per second.
            transform.position += Vector3.left * Time.deltaTime * player.Speed * 0.5f;
        }

        SubUpdate();
    }

    protected virtual void SubUpdate() {

    }

    void OnTriggerExit2D(Collider2D coll) {
        if (autoLogic) {
            switch (coll.gameObject.tag) {
                case "Fire":
                    Destroy(gameObject);
                    break;
                case "FireWall":
                    System.SpawnRandomPowerup();
                    break;
                default:
                    break;
            }
        }
    }

    public abstract void Activate();
}
