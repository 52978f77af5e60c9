/*
 * Keeps the orthographic camera showing targetWidth pixels across at any aspect ratio,
 * recalculated every frame and in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleWidthCamera : MonoBehaviour {
    public int targetWidth = 640;
    public float pixelsToUnits = 100f;

    void Awake () {
        Calculate ();
    }

    void Update () {
        Calculate ();
    }

    void Calculate () {
        // For 640 wide on a 1080x1920 screen this is 1138, giving size 5.69.
        var verticalSize = Mathf.RoundToInt ((float)targetWidth / Screen.width * Screen.height);

        camera.orthographicSize = verticalSize / pixelsToUnits / 2;
    }
}
