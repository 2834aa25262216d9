/*
 * Once past the fire wall, flings this obstacle upward with gravity scale -100.
 */
using UnityEngine;

public class CeilingObstacle : Obstacle {
    protected override void SetupSpecial() {
        rig.gravityScale = -100;
    }
}
