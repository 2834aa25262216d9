/*
 * On pickup, sets the player straight to MaxSpeed and removes itself.
 */
using UnityEngine;

public class SpeedPowerup : Powerup {
    public override void Activate() {
        player.Speed = player.MaxSpeed;
        Destroy(gameObject);
    }
}
