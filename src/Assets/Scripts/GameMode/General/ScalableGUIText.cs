/*
 * Every frame, in the editor as well, scales a GUIText's font size and pixel offset by screen
 * height over ScreenTemplate.y. E.g. a 1200-pixel height with the 600 default doubles FontSize.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ScalableGUIText : MonoBehaviour {
    private GUIText text;

    public int FontSize;
    public Vector2 ScreenTemplate = new Vector2(800, 600);
    public Vector2 PixelOffset = Vector2.zero;

    // Use this for initialization
    void Start () {
        text = GetComponent<GUIText>();
    }
	
	// Update is called once per frame
	void Update () {
        int height = Screen.height;
        // int divided by float gives a float ratio; the cast below truncates, so 15 × 1.5 = 22.5
        // becomes 22.
        float ratio = height / ScreenTemplate.y;
        text.fontSize = (int)(FontSize * ratio);
        text.pixelOffset = PixelOffset * ratio;
    }
}
