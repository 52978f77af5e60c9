/*
 * Each LateUpdate, copies this object's sprite alpha onto every direct child that has a
 * SpriteRenderer, leaving the children's other colour channels as they were.
 */
using UnityEngine;

// Children Fade With This SpriteRenderer.
public class ChildAlpha : MonoBehaviour {

	void LateUpdate () {
		float alpha = GetComponent<SpriteRenderer>().color.a;
		foreach(Transform child in transform){
			SpriteRenderer childRenderer = child.GetComponent<SpriteRenderer>();
			if(childRenderer != null){
				Color childColor = childRenderer.color;
				childColor.a = alpha;
				childRenderer.color = childColor;
			}
		}
	}
}
