/*
 * Refreshes the distance-run, fire-distance and speed texts, shows the game-over image once the
 * fire stops, and fades in a warning as the fire closes in. After game over, jump input reloads
 * NormalMode, and the back input returns to Title at any time. GUI objects are looked up by exact
 * name, and Single throws unless each name matches exactly one object.
 */
using UnityEngine;
using System.Linq;

public class HUD : MonoBehaviour {
    private Player player;
    private Fire fire;
    private GUIText distanceText;
    private GUIText speedText;
    private GUIText distanceFireText;
    private GUITexture gameOverTexture;
    private GUITexture warningTexture;
    private Color warningStartColor;

    /// <summary>
    /// When DistanceFire is at this distance or above, it will not show any warning.
    /// </summary>
    public float MaxWarningDistance = 200;
    
	// Use this for initialization
	void Start () {
        Screen.showCursor = false;

        player = FindObjectOfType<Player>();
        fire = FindObjectOfType<Fire>();

        var guiTexts = FindObjectsOfType<GUIText>();

        distanceText = guiTexts.Where(o => o.name == "Distance").Single();
        distanceFireText = guiTexts.Where(o => o.name == "DistanceFire").Single();
        speedText = guiTexts.Where(o => o.name == "Speed").Single();

        var guiTextures = FindObjectsOfType<GUITexture>();

        gameOverTexture = guiTextures.Where(o => o.name == "GameOver").Single();
        warningTexture = guiTextures.Where(o => o.name == "Warning").Single();
        warningStartColor = warningTexture.color;
    }

    void OnGUI() {
        distanceText.text = string.Format("{0:0}m >", player.DistanceRunned);
        // A dead player shows 0 instead of the fire's last distance.
        distanceFireText.text = string.Format("< {0:0}m", player.IsDead ? 0 : fire.DistanceToPlayer);
        speedText.text = string.Format("{0:0}m/s", player.Speed);

        // The fire stops running on reaching the FireWall trigger, and that is what marks game
        // over here.
        gameOverTexture.enabled = !fire.Running;

        // E.g. fire at 50 with MaxWarningDistance 200 gives 0.75; at 200 or more the value clamps
        // to 0 and hides the warning.
        float ratio = 1 - fire.DistanceToPlayer / MaxWarningDistance;
        ratio = ratio < 0 ? 0 : ratio;
        ratio = player.IsDead ? 0 : ratio;

        warningTexture.color = warningStartColor * ratio;

        if (!fire.Running && Player.GetJumpButton()) {
            Application.LoadLevel("NormalMode");
        }

        if (Player.GetBackButton()) {
            Application.LoadLevel("Title");
        }
    }
}
