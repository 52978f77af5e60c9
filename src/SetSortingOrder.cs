/*
 * Applies the configured sorting layer and order to this object's renderer at start, if a renderer
 * exists.
 */
using UnityEngine;

public class SetSortingOrder : MonoBehaviour {
    public int YourSortingOrder;
    public string YourSortingLayerName = "Default";
    void Start() {
        if (renderer != null) {
            renderer.sortingLayerName = YourSortingLayerName;
            renderer.sortingOrder = YourSortingOrder;
        }
    }
}
