using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; other scripts reach the hero only through this, so the last Player to
	/// wake is the one used.
	/// </summary>
	public static Player instance;
	public enum GameState
	{
		Nutral,
		Starting,
		Started,
		Playing,
		Paused,
		Completed,
		StickGameOver,
		GameOver,
		End
	}
	
	/// <summary>
	/// Awake always overwrites this with Started, so the inspector value never survives into play.
	/// </summary>
	public GameState gameState = GameState.Starting;
	
	public bool EnableXLimit = true;
	public bool EnableYLimit = true;
	public bool PauseXMove = false;
	public bool PauseYMove = false;
	public bool PauseCollision = false;
	
	public float SpeedXMax = 10.0f;
	public float SpeedYMax = 5.0f;
	public float DistanceOfRayCast = 2.0f;
	public float YGameOver = -50.0f;
	public float YErrorGameOver = -4.0f;
	
	public Vector2 RigidBody2D_Velocity = Vector2.zero;	// Copied from the Rigidbody2D while playing.
	public bool OnGround = false;			// Recieve When Collision Enter.
	public bool TouchedEnd = false;
	
	public bool HasCreatingBalloon = false;
	public bool HasBalloon = false;
	public GameObject referenceOfBalloon;
	
	public bool StickNotCross = false;
	public bool StickCross = false;
	public bool StickPerfects = true;
	
	public bool OnRamp = false;
	
	public bool GotTheCollect = false;
	public AudioClip collectSound;
	
	public GameObject tutorialObject;
	public bool IsTutrial = false;
	public bool IsCollectTut = false;
	
	void Awake () {
		instance = this;
		
		gameState = GameState.Started;
		// The tutorial is on while the "Tutorial" pref is 0 or has never been written.
		IsTutrial = PlayerPrefs.GetInt("Tutorial",0) == 0 ? true : false;
	}
	
	public AudioClip DieSound;
	
	/// <summary>
	/// Death sequence: detach the camera's children, shake, play the clip, wait for it, push the
	/// score, count deaths, maybe show an ad, freeze the body, then show the end window. Callers
	/// check DieSound for null first.
	/// </summary>
	IEnumerator SoundPlay(AudioClip clipPlay){

		Transform cameraTransform = Camera.main.transform;
		// Runs backwards because unparenting removes the child from the list; a forward index
		// would skip every other child.
		for(int i = cameraTransform.childCount - 1; i >= 0; i--){
			cameraTransform.GetChild(i).parent = null;
		}
		Camera.main.camera.transform.GetComponent<CameraShake>().enabled = true;
			
		instance.GetComponent<AudioSource>().PlayOneShot(clipPlay);

		yield return new WaitForSeconds(clipPlay.length);


		UICalls.instance.ScoreUpdateToLeaderBoard();
		

		yield return new WaitForSeconds(0.25f);



		int DiedTimes = PlayerPrefs.GetInt("Died",0);
		// Int Range excludes the max, so the threshold is 3 to 6 and is re-rolled on every death.
		// A counter of 4 against a roll of 5 shows no ad; at 5 against a roll of 3 it does.
		int randomValue = Random.Range(3,7);
		
		DiedTimes += 1;
		PlayerPrefs.SetInt("Died",DiedTimes);
		
		if(DiedTimes >= randomValue)
		{
			DiedTimes = 0;
			PlayerPrefs.SetInt("Died",DiedTimes);

			
			if(SA_Singleton<AndroidAdMobController>.instance != null)
			{
				SA_Singleton<AndroidAdMobController>.instance.StartInterstitialAd();
			}
			
		}
		
		
		
		Player.instance.rigidbody2D.isKinematic = true;

		if(UICalls.instance != null && UICalls.instance.EndUIWindow != null){
			// The high score is stored as a float and truncated to int for the comparison; a
			// missing key reads as 0.
			int HighScore = (int)PlayerPrefs.GetFloat("HighScore");
			int YourScore = (int)GetComponent<ScoreSystem>().MultipleScore[0];
			if(YourScore > HighScore){
				PlayerPrefs.SetFloat("HighScore",YourScore);
			}
			UICalls.instance.endScoreText.text = "Score : " + YourScore + "";
			UICalls.instance.HighScoreText.text = "HighScore : " + PlayerPrefs.GetFloat("HighScore",0) + "";
			UICalls.instance.EndUIWindow.gameObject.SetActive(true);
			// Also flushes the death counter written above.
			PlayerPrefs.Save();
		}
	}

	void Update () {
		if(gameState == GameState.GameOver) {
			// Start GameOVer;
			if(transform.position.y <= YGameOver && DieSound != null) {
				instance.GetComponent<Animator>().SetTrigger("Fall");
				PlayerForwardMoveOnly.instance.LoopPlayOff();
				StartCoroutine(SoundPlay(DieSound));
				gameState = GameState.End;

			}
		} else if(gameState == GameState.Playing) {
			// Start Playing Mode.
			// Check If Player Not On GameOver Mode For Example In Middle GameOver.
			if(transform.position.y <= YErrorGameOver&& DieSound != null) {
				instance.GetComponent<Animator>().SetTrigger("Fall");
				Debug.LogWarning("Wrong: PlayerMove To False");
				PlayerForwardMoveOnly.instance.PlayerMove = false;
				PlayerForwardMoveOnly.instance.LoopPlayOff();
				// Only the horizontal speed is cleared, so the hero keeps falling.
				instance.rigidbody2D.velocity = new Vector2(0,instance.rigidbody2D.velocity.y);
				StartCoroutine(SoundPlay(DieSound));
				gameState = GameState.End;
			}
		}

		// Check if player Or bug in World :D
		if(transform.position.y <= -500.0f && DieSound != null && gameState != GameState.End) {
			Debug.LogError("Bug In Game");
			instance.GetComponent<Animator>().SetTrigger("Fall");
			PlayerForwardMoveOnly.instance.LoopPlayOff();
			StartCoroutine(SoundPlay(DieSound));
			gameState = GameState.End;
		}




		if(gameState == GameState.Playing){
			// Outside Playing this keeps the last value seen while playing.
			RigidBody2D_Velocity = rigidbody2D.velocity;
		}
	}
	
	// Check If platform Game Object are seen by camera.
	bool SeenOnCamera(GameObject objView){
		// Needs a SpriteRenderer on the object or one of its children; only the first one found is
		// tested.
		Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		return GeometryUtility.TestPlanesAABB(planes, objView.GetComponentInChildren<SpriteRenderer>().bounds);
	}
	
	// Triggered Enter.
	void OnTriggerEnter2D(Collider2D col2D){
		TriggeredEnter(col2D);
	}
	
	// Triggered Exit.
	void OnTriggerExit2D(Collider2D col2D){
		// Leaving End clears the per-platform flags so the next End can be handled.
		if(col2D.transform.name == "End"){
			TouchedEnd = false;
			OnRamp = false;
			if(PlayerForwardMoveOnly.instance != null){
				if(!PlayerForwardMoveOnly.instance.PlayerMove){
					// Start Again Moving The Player GameObject.
					PlayerForwardMoveOnly.instance.PlayerMove = true;
				}
			}
		}
	}
	
	// TriggeredEnter From OnTriggerEnter2D Function. (Use To Make From Editor Function To Test).
	void TriggeredEnter(Collider2D col2D){
	
	
		// Collecting The Collect.
		if(col2D.transform.tag == "Collect"){
		
			if(IsCollectTut) {
				tutorialObject.SetActive(false);
				IsCollectTut = false;
			}
		
		
			if(PlatFormGenerate.instance != null){
				// Frame : Play Particle.
				if(PlatFormGenerate.instance.queueOfEffects != null){
					
					// The effects are cycled: take the front, reuse it, put it back, so the pool
					// never grows or shrinks.
					GameObject part = PlatFormGenerate.instance.queueOfEffects.Dequeue();
					part.transform.position = col2D.transform.position;
					// Stopping before Play restarts the particles at the new position.
					part.GetComponent<ParticleSystem>().Stop();
					Camera.main.GetComponent<AudioSource>().PlayOneShot(collectSound);
					part.GetComponent<ParticleSystem>().Play();
					
					PlatFormGenerate.instance.queueOfEffects.Enqueue(part);
				}
			}
			
			// See If ScoreSystem Are Assigned.
			if(GetComponent<ScoreSystem>() != null){
				// Check If Is This Collect Part Of Others Collect Like Boom That Have Others And Chocklate,
				// When Player Rigid Collision With The First Collect , The Parent Will Disabled So Goodbye To Others Collects.
				if(col2D.transform.parent != null){
					col2D.transform.parent.GetComponent<Animator>().SetTrigger("Boom Off");
					col2D.transform.parent.gameObject.SetActive(false);
				}else{
					col2D.transform.gameObject.SetActive(false);
				}
				
				// Set only when a ScoreSystem exists; the chocolate counter is updated at the next
				// End touch.
				GotTheCollect = true;
			}
		}
		
		
		// When Touched End Game Object That Have Scale = (10,10,10).
		if(col2D.transform.name == "End" && !TouchedEnd && StickPerfects){
			// Needs StickPerfects true; clearing it and setting TouchedEnd blocks repeats until
			// both are reset.
			TouchedEnd = true;
			StickPerfects = false;

			// Disable Stick To Make Other New Valid Collect On It.
			if(StickSystem.instance != null){
				StickSystem.instance.Made = false;
				if(StickSystem.instance.gameObj != null){
					StickSystem.instance.gameObj.GetComponent<Collider2D>().enabled = false;
					
					
					Debug.LogWarning("Disabled Stick");
					print("Stick Leave(Not Cross): " + StickNotCross);
					print("Stick Leave(Cross): " + StickCross);
					print("Stick Perfect: " + StickPerfects);
					
					Debug.LogWarning("PlayerMove: " + PlayerForwardMoveOnly.instance.PlayerMove);
				}
			}
			
			if(PlayerForwardMoveOnly.instance != null){
				if(PlayerForwardMoveOnly.instance.PlayerMove){
					Debug.LogWarning("Stopped");
				
					// Stop Moving Player.
					instance.GetComponent<Animator>().SetTrigger("Idle");
					
					// Update Score From Distance Travele foe Player if UICalls.instance was put.
					if(UICalls.instance != null){
						if(UICalls.instance.scoreText != null){
							
							// Updating Score After One Sec.
							PlayerForwardMoveOnly.instance.MoveCamera = true;
							// The score is read now but shown 0.1 s later; see WaitToUpdateScore.
							StartCoroutine(WaitToUpdateScore());

						}
						
						if(GotTheCollect){
							GotTheCollect = false;
							
							// Update Chocklate On UICall Script In Camera 2D.
							if(UICalls.instance.chocklateText != null){
								// Update With No Animation.
								UICalls.instance.chocklateText.text = GetComponent<ScoreSystem>().ObjectCollect("Chocklate",true,-1) + "";
								// Update With Animation On Chocklate Text.
								UICalls.instance.chocklateText.GetComponent<Animator>().SetTrigger("PlayChocklateScore");
							}
						}
						
					}
					
					PlayerForwardMoveOnly.instance.PlayerMove = false;		// Pause Player Moving.
					// Kinematic keeps the hero fixed on the platform while it is stopped.
					instance.rigidbody2D.isKinematic = true;				// Making Kinematic True .

					// LoopPlayOff stops the sound only while PlayerMove is false, so it must come
					// after the line above.
					PlayerForwardMoveOnly.instance.LoopPlayOff();			// Destory Walking Sound

					if(IsTutrial)
					{
						tutorialObject.SetActive(true);
						tutorialObject.GetComponent<Animator>().SetTrigger("Stretch");

					}
				}
			}
		}
	}
	
	IEnumerator WaitToUpdateScore(){
			float yourScore = GetComponent<ScoreSystem>().ObjectCollect("Score",false,-1);
			yield return new WaitForSeconds(0.1f);
			UICalls.instance.scoreText.text = yourScore + "";
	}
	
	
	
	// Collision 2D.
	void OnCollisionEnter2D(Collision2D col2D){
		// if Collision Player With Real Platform That Under Ground Layer.
		if((PlatFormGenerate.instance.mask.value & (1 << col2D.gameObject.layer)) != 0){
			// The ground layers are the ones set in the mask.
			OnGround = true;
			if(col2D.transform.tag == "Ramp"){
				OnRamp = true;
				// Touching a ramp while flipped ends the run: walking stops, gravity becomes 8 and
				// the gray effect plays.
				if(PlayerForwardMoveOnly.instance.Flip){
					Debug.LogWarning("Collision Ramp Enter");
					OnRamp = false;
					PlayerForwardMoveOnly.instance.Flip = false;
					PlayerForwardMoveOnly.instance.PlayerMove = false;
					Player.instance.rigidbody2D.gravityScale = 8.0f;
					Camera.main.camera.transform.GetComponent<Animation>().Play("CameraGrayEffect");
					gameState = GameState.StickGameOver;
				}
			}
		}
		
		if(col2D.gameObject.tag == "Stick"){
			OnRamp = false;
		}
		
		// When Player On Ground And Not Touched End , Then Keep Playing Move :D
		if(OnGround && !TouchedEnd && gameState != GameState.StickGameOver)
			PlayerForwardMoveOnly.instance.PlayerMove = true;
	}
	
	void OnCollisionStay2D(Collision2D col2D){
		// if Collision Player With Real Platform That Under Ground Layer.
		if((PlatFormGenerate.instance.mask.value & (1 << col2D.gameObject.layer)) != 0) 
			OnGround = true;
		
		if(col2D.transform.tag == "Ramp"){
			OnRamp = true;
			// Unlike the Enter handler, this also needs PlayerMove to be true.
			if(PlayerForwardMoveOnly.instance.PlayerMove){
				if(PlayerForwardMoveOnly.instance.Flip){
					Debug.LogWarning("Collision Ramp Stay");
					OnRamp = false;
					PlayerForwardMoveOnly.instance.Flip = false;
					PlayerForwardMoveOnly.instance.PlayerMove = false;
					Player.instance.rigidbody2D.gravityScale = 8.0f;
					Camera.main.camera.transform.GetComponent<Animation>().Play("CameraGrayEffect");
					gameState = GameState.StickGameOver;
				}
			}
		}
		
		if(col2D.gameObject.tag == "Stick"){
			OnRamp = false;
		}
		

		// When Player On Ground And Not Touched End , Then Keep Playing Move :D
		if(OnGround && !TouchedEnd && gameState != GameState.StickGameOver)
			PlayerForwardMoveOnly.instance.PlayerMove = true;
	}
	
	void OnCollisionExit2D(Collision2D col2D){
		// if Exit Player With Real Platform That Under Ground Layer.
		if((PlatFormGenerate.instance.mask.value & (1 << col2D.gameObject.layer)) != 0)
			OnGround = false;
			
			
			
		if(col2D.transform.tag == "Ramp"){
			OnRamp = false;
		}
		
		// Stick Working Stop Player Moving If don't see Hero.
		if(col2D.gameObject.tag == "Stick"){
			
			// If Was made collect on it.
			if(StickNotCross || StickCross){

					// Check If OnGround:
					// When Player Is Leaving The Ground Cause If Was Still On Ground That Will See Jump From Leave.
					if(Player.instance.OnGround == false){
						
						// Check End Until Middle Float.
						if(Player.instance.transform.position.x >= StickSystem.instance.EndPointInMiddlegameObj){
							print("Stick Leave(Not Cross): " + StickNotCross);
							print("Stick Leave(Cross): " + StickCross);
							
							Debug.LogWarning("Fall Direct");
							Debug.LogWarning("OnRamp: " + OnRamp);
							Debug.LogWarning("PlayerMove: " + PlayerForwardMoveOnly.instance.PlayerMove);
							
							Debug.Log("End Stick: " + StickSystem.instance.EndPointInMiddlegameObj);
							
							// Reached only after a stick flag was set, the hero has left the
							// ground and x is at or past the stick's middle end point. Clearing
							// the flags and the collider stops this from running again for the
							// same stick.
							StickCross = false;
							StickNotCross = false;
							StickPerfects = false;
							
							Debug.LogWarning("Disabled Stick");
							col2D.collider.enabled = false;
							
							Debug.Log("Player: " + Player.instance.transform.position.x + " Stick: " + col2D.transform.position.x);
							
							// Stop Camera.
							PlayerForwardMoveOnly.instance.MoveCamera = false;
							// Stop Player Moving.
							PlayerForwardMoveOnly.instance.PlayerMove = false;
							PlayerForwardMoveOnly.instance.LoopPlayOff();
							
							// Chage Rigidbody To Kinematic.
							instance.rigidbody2D.isKinematic = true;
							// Gravity Scale To 8.
							instance.rigidbody2D.gravityScale = 8.0f;
							
							// Play Animation CameraGrayEffect.
							Camera.main.camera.transform.GetComponent<Animation>().Play("CameraGrayEffect");
							// Change GameMode To Close Game.
							gameState = GameState.StickGameOver;
						}else {
							Debug.LogWarning("Before Crossing Stick , Hero Fall Error");
						}
					}
			}
		}
	}
	
}
