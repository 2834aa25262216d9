/*
 * Once past the fire wall, drops this obstacle hard with gravity scale 100.
 */
using UnityEngine;

public class FloorObstacle : Obstacle {
    protected override void SetupSpecial() {
        rig.gravityScale = 100;
    }
}
