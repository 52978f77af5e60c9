/*
 * Eases this object's local x toward its base position plus AddMovePosX whenever MoveBackGround is
 * set and the player is Playing. Start records the base position and collects the children whose
 * string form contains "Back". On arrival, the flag is cleared and the reached position becomes
 * the new base. If the current tracked child is then off camera, it is pushed forward by
 * xBackChild and the next child becomes current, so the tiles are recycled.
 */
using UnityEngine;

public class ScrollingBackGround : MonoBehaviour {
    public float BackGroundX;
    public bool MoveBackGround;
    public Transform[] childObjects;
    public int index;
    public float smoothTime = 1.5f;
    public float AddMovePosX = 2.0f;
    public float multiply = 1.0f;
    public float xBackChild = 45f; // use Screensize WidthValue.x*3 for best size
    public float RePositionX = -51f; // use WidthValue.x - 57 for best size

    void Start() {
        BackGroundX = transform.localPosition.x;
        // A negative start turns the direction negative, and nothing sets multiply back to 1.
        if (BackGroundX < 0) {
            multiply = -1f;
        }
        int needIndex = 0;
        childObjects = new Transform[transform.childCount];

        foreach (Transform child in transform) {
            if (child.ToString().Contains("Back")) {
                childObjects[needIndex] = child;
                needIndex++;
            }
        }
    }

    bool SeenOnCamera(GameObject objView) {
        Camera cam = Camera.main;
        Plane[] planes = GeometryUtility.CalculateFrustumPlanes(cam);
        // Visibility is judged from the bounds of the first SpriteRenderer in the object or its
        // children.
        return (GeometryUtility.TestPlanesAABB(planes, objView.GetComponentInChildren<SpriteRenderer>().bounds));
    }

    void Update() {
        if (MoveBackGround && Player.instance.gameState == Player.GameState.Playing) {
            // Each frame closes the fraction smoothTime × deltaTime of the remaining gap; for
            // example, 1.5 at 60 fps closes 2.5% of it.
            float backGroundPosX = Mathf.Lerp(transform.localPosition.x, BackGroundX + AddMovePosX * multiply, smoothTime * Time.deltaTime);
            transform.localPosition = new Vector3(backGroundPosX, transform.localPosition.y, transform.localPosition.z);

            // Rounding to 0.1 lets the ease, which never reaches its target exactly, finish; the
            // multiply turns the test to the side the target lies on.
            if (Mathf.Round(transform.localPosition.x * 10f) / 10f * multiply >= Mathf.Round((BackGroundX + AddMovePosX * multiply) * 10f) / 10f * multiply) {
                MoveBackGround = false;
                BackGroundX = transform.localPosition.x;
                if (BackGroundX < 0) {
                    multiply = -1f;
                }

                if (!SeenOnCamera(childObjects[index].gameObject)) {
                    childObjects[index].localPosition = new Vector3(xBackChild + childObjects[index].localPosition.x, childObjects[index].localPosition.y, childObjects[index].localPosition.z);
                    index++;
                    // Index alternates 0, 1, 0, so only the first two collected children are
                    // recycled.
                    index = (index > 1) ? 0 : index;
                }
            }
        }
    }
}
