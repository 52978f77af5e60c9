using UnityEngine;

// Player must to come to Ground. (Attach With Player GameObject).
public class PlayerForwardMoveOnly : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Start, not Awake, so it is null for any caller before this Start runs.
	/// </summary>
	public static PlayerForwardMoveOnly instance;
	
	public bool MoveCamera = false;
	
	public float xConstantVelocity = 5;
	public bool PlayerMove = false;
	public bool Flip = false;

	public AudioClip walkSound;
	public AudioSource loopPlay;

	void Start (){
		instance = this;
		// Keeps the screen to the two portrait orientations.
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;
	}
	
	/// <summary>
	/// Stops only when the hero is not moving and the walking clip is the one playing.
	/// </summary>
	public void LoopPlayOff(){
		if(loopPlay.isPlaying){
			if(!PlayerMove){
				if(loopPlay.clip == walkSound){
					loopPlay.Stop();
					loopPlay.clip = null;
				}
			}
		}
	}

	// Make Player Move In Constant X-Axis.
	void FixedUpdate () {
		if(Player.instance.gameState == Player.GameState.Playing){
			if(Player.instance.OnGround){
				if(PlayerMove && !Flip){
					// Moving The Player As Stepping Walking.
					if(!loopPlay.isPlaying){
						if(walkSound != null){
							loopPlay.clip = walkSound;
							loopPlay.Play();
						}
					}
					
					// Check Velocity From Rigidbody For Player.
					if(rigidbody2D.velocity.x <= 0){
						// When stalled or pushed back, x is reset and y gets a small lift: a 0.02
						// s step adds 0.2.
						Debug.Log("Upper Vel");
						rigidbody2D.velocity = new Vector2(xConstantVelocity,rigidbody2D.velocity.y + Time.deltaTime * 10);
					}else{
						rigidbody2D.velocity = new Vector2(xConstantVelocity ,rigidbody2D.velocity.y);
					}
					
					// Make X-Axis Straight Speeding Not Add.
					if(rigidbody2D.velocity.x > xConstantVelocity){
						rigidbody2D.velocity = new Vector2(xConstantVelocity,rigidbody2D.velocity.y);
					}
				}
			}
		}
	}
}
