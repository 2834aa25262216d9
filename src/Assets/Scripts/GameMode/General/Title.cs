/*
 * Shows the cursor on the title screen, starts NormalMode on jump input and quits on the back
 * input.
 */
using UnityEngine;

public class Title : MonoBehaviour {
    void Start() {
        Screen.showCursor = true;
    }

	void Update () {
        if (Player.GetJumpButton()) {
            Application.LoadLevel("NormalMode");
        }

        if (Player.GetBackButton()) {
            Application.Quit();
        }
    }
}
