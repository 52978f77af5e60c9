using UnityEngine;

// Shakes The Camera When Enabled. (Attach With Camera, Disabled).
public class CameraShake : MonoBehaviour {

	public float shakeTime = 0.4f;
	public float shakeAmount = 0.15f;

	float timeLeft;
	Vector3 startPosition;

	void Update () {
		// The first frame after enabling remembers where the camera stood.
		if(timeLeft <= 0){
			startPosition = transform.localPosition;
			timeLeft = shakeTime;
		}
		timeLeft -= Time.deltaTime;
		if(timeLeft > 0){
			transform.localPosition = startPosition + new Vector3(Random.Range(-shakeAmount,shakeAmount),Random.Range(-shakeAmount,shakeAmount),0);
		}else{
			// Put Camera Back And Stop.
			transform.localPosition = startPosition;
			timeLeft = 0;
			enabled = false;
		}
	}
}
