/*
 * After pickup, keeps the player invincible for InvincibleTime seconds while fading its sprite,
 * then clears the flag and destroys itself.
 */
using UnityEngine;

public class InvinciblePowerup : Powerup {
    private float currentTime;
    private SpriteRenderer spriteRenderer;
    private Color startColor;

    public float InvincibleTime = 10;

    protected override void SubStart() {
        spriteRenderer = GetComponent<SpriteRenderer>();
        startColor = spriteRenderer.color;
    }

    protected override void SubUpdate() {
        // autoLogic turns false only in Activate, so this branch runs only after pickup, when the
        // base class has also stopped scrolling it.
        if (!autoLogic) {
            player.IsInvincible = true;

            float ratio = currentTime / InvincibleTime;
            // E.g. 5 s left out of 10 scales the color, alpha included, by 0.5.
            spriteRenderer.color = ratio * startColor;

            currentTime -= Time.deltaTime;

            if (currentTime < 0) {
                player.IsInvincible = false;
                Destroy(gameObject);
            }
        }
    }

    public override void Activate() {
        // The guard keeps a second trigger contact from restarting the timer.
        if (autoLogic) {
            autoLogic = false;
            currentTime = InvincibleTime;
        }
    }
}
