using UnityEngine;

// Camera Follow The Hero When It Stops On A Platform. (Attach With Camera).
public class CameraFollow : MonoBehaviour {

	public float xOffSet = 2.8f;
	public float SmoothTime = 10.0f;

	void Update () {
		if(PlayerForwardMoveOnly.instance != null && PlayerForwardMoveOnly.instance.MoveCamera){
			// Eases like RampMoveLeft and ends when both values match to two decimals.
			float xVals = Player.instance.transform.position.x + xOffSet;
			float MoveVals = Mathf.Lerp(transform.position.x,xVals,SmoothTime * Time.deltaTime);
			transform.position = new Vector3(MoveVals,transform.position.y,transform.position.z);

			if( Mathf.Round(transform.position.x*100)/100 == Mathf.Round(xVals*100)/100){
				PlayerForwardMoveOnly.instance.MoveCamera = false;
			}
		}
	}
}
