/*
 * Runs the player: it jumps on input while grounded and not tripping, and its speed grows under an
 * acceleration that itself rises toward MaxAcceleration, with both values capped. Hitting an
 * obstacle sets a negative acceleration and plays the tripping animation, touching fire kills the
 * player, and touching a powerup activates it. Obstacles, powerups, the fire and the HUD read
 * Speed, IsDead and DistanceRunned.
 */
using UnityEngine;
using System.Linq;

public class Player : MonoBehaviour {
    private Animator animator;

    public bool IsDead {
        get;
        private set;
    }

    public bool IsInvincible {
        get;
        set;
    }

    public bool IsTripping {
        get;
        private set;
    }

    public bool IsGrounded {
        get;
        private set;
    }

    public float JumpForce = 1500;
    public float Speed {
        get;
        set;
    }
    public float DistanceRunned {
        get;
        private set;
    }

    public float StartSpeed;
    public float MaxAcceleration = 6;
    public float Acceleration {
        get;
        private set;
    }
    public float AccelAccel = 1;
    
    public float MaxSpeed = 30;
    public float SpeedLoss = 0.5f;

    public AudioClip JumpSound;
    public AudioClip LandingSound;

    // Use this for initialization
    void Start () {
        Speed = StartSpeed;
        animator = GetComponent<Animator>();

        Acceleration = 0;
    }
	
	// Update is called once per frame
	void Update () {
        if (GetJumpButton() && IsGrounded && !IsTripping) {
            rigidbody2D.AddForce(Vector3.up * JumpForce);
            animator.Play("Player_Jumping");

            audio.clip = JumpSound;
            audio.Play();
        }

        if (!IsDead) {
            DistanceRunned += Speed * Time.deltaTime;

            // Speed integrates Acceleration, then Acceleration integrates AccelAccel, so a
            // negative value from a trip climbs back toward MaxAcceleration at AccelAccel per
            // second.
            Speed += Acceleration * Time.deltaTime;
            Speed = Speed > MaxSpeed ? MaxSpeed : Speed;

            // Clamping speed at zero also resets Acceleration, so recovery starts from zero
            // instead of a large negative value.
            if (Speed < 0) {
                Speed = 0;
                Acceleration = 0;
            }

            Acceleration += AccelAccel * Time.deltaTime;
            Acceleration = Acceleration > MaxAcceleration ? MaxAcceleration : Acceleration;
        }

        // Tripping lasts as long as the tripping animation is the current state on layer 0, and it
        // blocks jumps and further trips.
        IsTripping = animator.GetCurrentAnimatorStateInfo(0).IsName("Player_Tripping");
    }

    /// <summary>
    /// True on the frame Jump is pressed or any touch begins; it is static so the title screen and
    /// HUD can use it.
    /// </summary>
    public static bool GetJumpButton() {
        bool button = Input.GetButtonDown("Jump");
        bool touch = Input.touches.Where(o => o.phase == TouchPhase.Began).Any();

        return button || touch;
    }

    public static bool GetBackButton() {
        return Input.GetButtonDown("Exit");
    }

    void OnCollisionExit2D(Collision2D coll) {
        // Leaving any Ground collider clears IsGrounded, even if the player still touches other
        // Ground.
        if (coll.gameObject.tag == "Ground") {
            IsGrounded = false;
        }
    }

    void OnCollisionEnter2D(Collision2D coll) {
        switch (coll.gameObject.tag) {
            case "Ground":
                IsGrounded = true;

                audio.clip = LandingSound;
                audio.Play();

                if (!IsTripping)
                    animator.Play("Player_Running");
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter2D(Collider2D coll) {
        switch (coll.gameObject.tag) {
            case "Obstacle":
                if (!IsInvincible && !IsTripping && !IsDead) {
                    // E.g. speed 20 with SpeedLoss 0.5 gives acceleration -20, which brings speed
                    // to zero in about a second while AccelAccel slowly offsets it.
                    Acceleration = Speed * SpeedLoss * -2;

                    // Rising or level motion is stopped so the player drops; a fall already under
                    // way is kept.
                    if (rigidbody2D.velocity.y >= 0) {
                        rigidbody2D.velocity = Vector2.zero;
                    }

                    animator.Play("Player_Tripping");
                }
                break;
            case "Fire":
                // Update skips speed and distance changes once IsDead is set, which freezes both.
                IsDead = true;
                Speed = 0;
                break;
            case "Powerup":
                // Powerup.Start sets this tag, so the object is expected to carry a Powerup
                // component.
                coll.GetComponent<Powerup>().Activate();
                break;
            default:
                break;
        }
    }

    void OnTriggerExit2D(Collider2D coll) {
        switch (coll.gameObject.tag) {
            case "Fire":
                break;
            default:
                break;
        }
    }

    void OnCollisionStay2D(Collision2D coll) {
    }
}
