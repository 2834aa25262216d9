/*
 * Every frame, in the editor as well, scales a GUITexture's pixel inset by screen height over
 * ScreenTemplate.y, so layouts authored at the template height keep their proportions.
 */
using UnityEngine;

[ExecuteInEditMode()]
public class ScalableGUITexture : MonoBehaviour {
    private GUITexture texture;

    public Vector2 ScreenTemplate = new Vector2(800, 600);
    public Rect PixelInset = new Rect(0, 0, 0, 0);

    // Use this for initialization
    void Start () {
        texture = GetComponent<GUITexture>();
    }
	
	// Update is called once per frame
	void Update () {
        int height = Screen.height;
        // Width is scaled by the height ratio too, which keeps the aspect; a 300-pixel screen
        // halves every inset value with the 600 default.
        float ratio = height / ScreenTemplate.y;
        texture.pixelInset = new Rect(
            PixelInset.xMin * ratio,
            PixelInset.yMin * ratio,
            PixelInset.width * ratio,
            PixelInset.height * ratio);
    }
}
