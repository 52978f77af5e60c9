/*
 * While IsLeftMove is set, eases this object's x toward xVals every frame and holds
 * PlatFormGenerate's PlatFormMoveLeft flag true until it arrives, then clears both flags and
 * resets xVals to 0. Unparented objects move in world space and parented ones in local space.
 */
using UnityEngine;

public class RampMoveLeft : MonoBehaviour {
	
	public bool IsLeftMove = false;
	public float xVals = 0;
	public float SmoothTime = 10.0f;
	// Update is called once per frame
	void Update () {
		if(IsLeftMove){
			PlatFormGenerate.instance.PlatFormMoveLeft = true;
			if(transform.parent == null){
				float MoveVals = Mathf.Lerp(transform.position.x,xVals,SmoothTime * Time.deltaTime);
				transform.position = new Vector3(MoveVals,transform.position.y,transform.position.z);
				
				// Lerp only closes part of the gap each frame, so arrival is tested after rounding
				// to two decimals: 2.996 and 3.004 both read as 3.00.
				if( Mathf.Round(transform.position.x*100)/100 == Mathf.Round(xVals*100)/100){
					IsLeftMove = false;
					PlatFormGenerate.instance.PlatFormMoveLeft = false;
					xVals = 0;
				}
			}else {			// Just For Stick System;
				float MoveVals = Mathf.Lerp(transform.localPosition.x,xVals,SmoothTime * Time.deltaTime);
				transform.localPosition = new Vector3(MoveVals,transform.localPosition.y,transform.localPosition.z);
				
				if( Mathf.Round(transform.localPosition.x*100)/100 == Mathf.Round(xVals*100)/100){
					IsLeftMove = false;
					PlatFormGenerate.instance.PlatFormMoveLeft = false;
					xVals = 0;
				}
			}
		}
	}
}
