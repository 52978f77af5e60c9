/*
 * Runs the stick mechanic: when the player stands at a platform end, pressing Space or touching
 * takes one of two stick objects from a queue. The stick is placed at the right edge of the first
 * working platform, grows while the input is held and is laid down on release. After a short wait
 * the laid stick gets a slippery collider and goes back to the queue. Its right end is then
 * compared with the next ramp's span to set the player's cross, not-cross or perfect flag. Past
 * crossPoint the player can flip to the stick's underside and back by inverting gravity, and
 * Update hands game-over cases to FinishGame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class StickSystem : MonoBehaviour {

	/// <summary>
	/// Set in Awake; the flip code reads the current stick through instance.gameObj.
	/// </summary>
	public static StickSystem instance;

	public PhysicsMaterial2D Slippery;

	/// <summary>
	/// True while a stick is placed and growing, and during a reused stick's reset wait; growth and
	/// release both require it.
	/// </summary>
	public bool Created;

	/// <summary>
	/// Set by Creation; a new stick can start only while this is false, and growth and release only
	/// while it is true.
	/// </summary>
	public bool Made;
	
	/// <summary>
	/// Growth in y scale per second while held; at 1.3 and 60 frames per second each frame adds
	/// about 0.022.
	/// </summary>
	public float smoothTime = 1.3f;

	public float XCreate = 0.5f;

	/// <summary>
	/// The two sticks; Start queues them in this order, so the sticks alternate.
	/// </summary>
	public GameObject[] tempObj = new GameObject[2];

	/// <summary>
	/// Holds the sticks not in play; a stick is dequeued when started and enqueued again in
	/// OtherAnimationFinish.
	/// </summary>
	public Queue<GameObject> gameObjQueue;

	public GameObject gameObj;

	public Sprite[] StickSprites = new Sprite[3];

	/// <summary>
	/// Player x that must be passed before a flip is accepted; OtherAnimationFinish sets it to the
	/// laid stick's x plus 0.15.
	/// </summary>
	public float crossPoint = -5f;

	public float EndPointInMiddlegameObj = 0f;

	/// <summary>
	/// Computed once in Creation, guarded by GotGroundPosY, and reused as the y of every later
	/// stick.
	/// </summary>
	public float GroundPosY = 0f;

	public AudioClip stickUpSound;

	public AudioClip swapSound;

	public bool GotGroundPosY;

	void Awake ()
	{
		instance = this;
	}

	void Start ()
	{
		gameObjQueue = new Queue<GameObject> ();

		// The sprite is chosen by the background mode, so StickSprites needs three entries in
		// Village, City, Night order.
		if (StickSprites != null) {
			if (PlatFormGenerate.instance.backMode == PlatFormGenerate.BackGroundMode.VillageMode) {
				tempObj [0].GetComponent<SpriteRenderer> ().sprite = StickSprites [0];
				tempObj [1].GetComponent<SpriteRenderer> ().sprite = StickSprites [0];
			} else if (PlatFormGenerate.instance.backMode == PlatFormGenerate.BackGroundMode.CityMode) {
				tempObj [0].GetComponent<SpriteRenderer> ().sprite = StickSprites [1];
				tempObj [1].GetComponent<SpriteRenderer> ().sprite = StickSprites [1];
			} else if (PlatFormGenerate.instance.backMode == PlatFormGenerate.BackGroundMode.NightMode) {
				tempObj [0].GetComponent<SpriteRenderer> ().sprite = StickSprites [2];
				tempObj [1].GetComponent<SpriteRenderer> ().sprite = StickSprites [2];
			}
		}

		// Both sticks start at this thin scale; Creation divides x by 8 and grows y from here.
		tempObj [0].transform.localScale = new Vector3 (1, 0.2f, 1);
		tempObj [1].transform.localScale = new Vector3 (1, 0.2f, 1);

		gameObjQueue.Enqueue (tempObj [0]);
		gameObjQueue.Enqueue (tempObj [1]);

	}

	IEnumerator FinishGame ()
	{
		// The two short waits let the stick's Drop trigger fire before the player is handed to
		// physics and the state becomes GameOver.
		yield return new WaitForSeconds (0.05f);

		if (gameObj != null) {
			gameObj.GetComponent<Animator> ().SetTrigger ("Drop");
		}

		yield return new WaitForSeconds (0.05f);

		Player.instance.rigidbody2D.isKinematic = false;

		Player.instance.gameState = Player.GameState.GameOver;

		// Disabling the collider lets the player fall through it, and clearing gameObj keeps
		// Update's StickGameOver branch from matching again.
		if (gameObj != null) {
			gameObj.collider2D.enabled = false;

			gameObj = null;
		}
	}

	void Update ()
	{

		// Both input readers run each frame, so keyboard and touch work side by side; neither runs
		// while platforms are being repositioned.
		if (Player.instance.gameState == Player.GameState.Playing && !PlatFormGenerate.instance.RePositioningWorking) {
			GetDesktopInput ();
			GetAndroidInput ();
		} else if (!Player.instance.TouchedEnd && !Player.instance.OnGround && Player.instance.gameState == Player.GameState.StickGameOver && gameObj != null) {
		
			PlayerForwardMoveOnly.instance.PlayerMove = false;

			Player.instance.GetComponent<Animator> ().SetTrigger ("Fall");

			PlayerForwardMoveOnly.instance.LoopPlayOff ();

			Debug.LogWarning ("PlayerMove Set To False");

			// Leaving StickGameOver for Nutral stops this branch from matching on the next frame,
			// so FinishGame starts only once.
			Player.instance.gameState = Player.GameState.Nutral;

			StartCoroutine (FinishGame ());

		} 

		// Reaching y 5 while Playing ends the game; gravity 8 is positive, so when FinishGame
		// makes the player non-kinematic they fall downward.
		if (Player.instance.transform.position.y >= 5f && Player.instance.gameState == Player.GameState.Playing) {
		
			Debug.LogWarning ("Up Go");

			Debug.LogWarning ("PlayerMove: " + PlayerForwardMoveOnly.instance.PlayerMove);
			Debug.LogWarning ("OnGround: " + Player.instance.OnGround);
			Debug.LogWarning ("Flip: " + PlayerForwardMoveOnly.instance.Flip);

			PlayerForwardMoveOnly.instance.LoopPlayOff ();

			Player.instance.rigidbody2D.isKinematic = true;

			Player.instance.rigidbody2D.gravityScale = 8f;

			Player.instance.gameState = Player.GameState.Nutral;

			StartCoroutine (FinishGame ());
		}

	}

	void GetAndroidInput ()
	{
		// Only the first touch is read.
		if (Input.touchCount > 0) {

			// Flips need the player grounded and past crossPoint; they also need PlayerMove true,
			// which keeps them apart from the stick branches below that need it false.
			if (Player.instance.transform.position.x > crossPoint && Player.instance.OnGround) {
					
				if (Input.GetTouch (0).phase == TouchPhase.Began && PlayerForwardMoveOnly.instance.PlayerMove && !PlayerForwardMoveOnly.instance.MoveCamera && !PlayerForwardMoveOnly.instance.Flip && !Player.instance.OnRamp) {

					Debug.LogWarning ("Flip");

					Player.instance.GetComponent<AudioSource> ().PlayOneShot (swapSound);

					PlayerForwardMoveOnly.instance.Flip = true;

					// Requires a stick with a collider in gameObj: the player drops by its
					// collider height to the underside, turns upside down and gets inverted
					// gravity to stay against it.
					Player.instance.transform.position = new Vector3 (Player.instance.transform.position.x, Player.instance.transform.position.y - instance.gameObj.collider2D.bounds.size.y, Player.instance.transform.position.z);

					Player.instance.transform.rotation = Quaternion.Euler (0, 180, 180);

					Player.instance.rigidbody2D.gravityScale = -Player.instance.rigidbody2D.gravityScale;

					// While flipped, the next ramp's collider is on even if the stick missed it.
					if (!PlatFormGenerate.instance.singleRamp.collider2D.enabled) {
	
						Debug.LogWarning ("Enabled Next Ramp");

						PlatFormGenerate.instance.singleRamp.collider2D.enabled = true;
					}

				} else if (Input.GetTouch (0).phase == TouchPhase.Began && PlayerForwardMoveOnly.instance.PlayerMove && !PlayerForwardMoveOnly.instance.MoveCamera && PlayerForwardMoveOnly.instance.Flip && !Player.instance.OnRamp) {
			
					Debug.LogWarning ("Again Flip");

					Player.instance.GetComponent<AudioSource> ().PlayOneShot (swapSound);

					PlayerForwardMoveOnly.instance.Flip = false;

					Player.instance.transform.position = new Vector3 (Player.instance.transform.position.x, Player.instance.transform.position.y + instance.gameObj.collider2D.bounds.size.y, Player.instance.transform.position.z);

					Player.instance.transform.rotation = Quaternion.Euler (0, 0, 0);

					Player.instance.rigidbody2D.gravityScale = -Player.instance.rigidbody2D.gravityScale;

					// Flipping back up turns the ramp collider off again only for a missed stick,
					// crossed or short; after a perfect stick it stays on.
					if (PlatFormGenerate.instance.singleRamp.collider2D.enabled) {
			
						if (Player.instance.StickCross || Player.instance.StickNotCross) {
				
							Debug.LogWarning ("Disabled Next Ramp");

							PlatFormGenerate.instance.singleRamp.collider2D.enabled = false;
						}
					}
				}
			}

			// Starts a stick only when the player has stopped at the platform end and no stick is
			// made.
			if (Input.GetTouch (0).phase == TouchPhase.Began && !PlayerForwardMoveOnly.instance.PlayerMove && !Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {

				if (!PlayerForwardMoveOnly.instance.loopPlay.isPlaying && stickUpSound != null) {
		
					PlayerForwardMoveOnly.instance.loopPlay.clip = stickUpSound;
			
					PlayerForwardMoveOnly.instance.loopPlay.Play ();
				}

				if (Player.instance == null) {
				
					return;
				}
				// Dequeue throws on an empty queue; sticks return to it only through
				// OtherAnimationFinish.
				gameObj = gameObjQueue.Dequeue ();

				if (gameObj == null) {

					return;
				}
			
				// A stick with a BoxCollider2D was laid before: its scale is reset, it is moved
				// off to x -50 and its collider removed, and AnimationFinish places it after 0.15
				// s. Setting Created skips the direct Creation call below.
				if (gameObj.GetComponent<BoxCollider2D> () != null) {

					Created = true;

					gameObj.GetComponent<Animator> ().SetTrigger ("Off");

					gameObj.transform.localScale = new Vector3 (1, 0.25f, 1);

					gameObj.transform.position = new Vector3 (-50, 0, 0);

					StartCoroutine (AnimationFinish ());

					Destroy (gameObj.GetComponent<BoxCollider2D> ());

				}

				// A stick without a collider is placed at once.
				if (!Created) {
				
					Creation ();
				}

			} else if ((Input.GetTouch (0).phase == TouchPhase.Stationary || Input.GetTouch (0).phase == TouchPhase.Moved) && !PlayerForwardMoveOnly.instance.PlayerMove && Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {
						
				if (gameObj != null && Created) {
					
					// Clamped to 0.1 to 15, so holding longer than about 11 seconds at smoothTime
					// 1.3 adds nothing.
					gameObj.transform.localScale = new Vector3 (gameObj.transform.localScale.x, Mathf.Clamp (gameObj.transform.localScale.y + Time.deltaTime * smoothTime, 0.1f, 15), gameObj.transform.localScale.z);
				}
		
			} else if ((Input.GetTouch (0).phase == TouchPhase.Canceled || Input.GetTouch (0).phase == TouchPhase.Ended) && !PlayerForwardMoveOnly.instance.PlayerMove && Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {
						
				if (gameObj != null && Created) {
			
					// Clearing Created stops further growth before the delayed collider setup
					// runs.
					Created = false;

					gameObj.layer = LayerMask.NameToLayer ("Ground");

					gameObj.GetComponent<Animator> ().SetTrigger ("On");

					StartCoroutine (OtherAnimationFinish ());
				}
			}

		}

	}

	IEnumerator OtherAnimationFinish ()
	{
		// Stops the looping sound only if it is still the stick-growing clip.
		if (PlayerForwardMoveOnly.instance.loopPlay.isPlaying && PlayerForwardMoveOnly.instance.loopPlay.clip == stickUpSound) {
		
			PlayerForwardMoveOnly.instance.loopPlay.Stop ();

			PlayerForwardMoveOnly.instance.loopPlay.clip = null;
		}

		Player.instance.GetComponent<Animator> ().SetTrigger ("Punch");

		// The collider is added 0.3 s after the On trigger, so its bounds come from the stick as
		// it stands then.
		yield return new WaitForSeconds (0.3f);

		if (gameObj != null) {

			gameObj.AddComponent<BoxCollider2D> ();

			gameObj.GetComponent<BoxCollider2D> ().sharedMaterial = Slippery;

			// Requeued behind the other stick, so the next start uses the other one.
			gameObjQueue.Enqueue (gameObj);

			var posOfRamp = PlatFormGenerate.instance.singleRamp.transform.position;

			var endPointOfNextRamp = posOfRamp.x + PlatFormGenerate.instance.singleRamp.collider2D.bounds.size.x / 2f;

			// Example: stick at x 1 with bounds width 3 ends at 4; a ramp centred at 4, width 2,
			// spans 3 to 5.
			var StickEndPoint = gameObj.transform.position.x + gameObj.collider2D.bounds.size.x;

			EndPointInMiddlegameObj = gameObj.transform.position.x + gameObj.collider2D.bounds.size.x / 2f;

			var startPointOfNextRamp = posOfRamp.x - PlatFormGenerate.instance.singleRamp.collider2D.bounds.size.x / 2f;

			// Flipping is allowed only once the player has moved 0.15 past the stick's x.
			crossPoint = gameObj.transform.position.x + 0.15f;

			if (gameObj == PlatFormGenerate.instance.singleRamp) {
	
				Debug.LogError ("Error !!! Same Object");

			} else {
				// Continuing the example, end 4 lies inside 3 to 5, so the stick is perfect and
				// the ramp collider comes back on. An end of 6 sets StickCross and an end of 2.5
				// sets StickNotCross, and in both cases the ramp stays off.
				PlatFormGenerate.instance.singleRamp.collider2D.enabled = false;

				if (endPointOfNextRamp < StickEndPoint) {
					Debug.LogWarning ("Over Cross");

					Player.instance.StickCross = true;
				} else if (startPointOfNextRamp > StickEndPoint) {

					Player.instance.StickNotCross = true;

					Debug.LogWarning ("Not Able To Cross");
				} else {

					Player.instance.StickPerfects = true;

					PlatFormGenerate.instance.singleRamp.collider2D.enabled = true;
				}


				if (gameObj != null) {
					gameObj.collider2D.enabled = true;
				}

				// Releases the player to walk onto the laid stick.
				Player.instance.rigidbody2D.isKinematic = false;

				Player.instance.OnGround = true;

				PlayerForwardMoveOnly.instance.PlayerMove = true;
			
			}

		} else {
		
			Debug.LogError ("Here's Error !!! Null Found");
		}

		// Runs in both the success and the null case.
		Player.instance.GetComponent<Animator> ().SetTrigger ("Walk");

	}

	IEnumerator AnimationFinish ()
	{

		yield return new WaitForSeconds (0.15f);

		// Clears Created, then Creation sets both Created and Made.
		Created = false;

		Creation ();
	}

	void Creation ()
	{

		// From the reset scale (1, 0.25) this gives x 0.125 and y a little above 0.25.
		gameObj.transform.localScale = new Vector3 (gameObj.transform.localScale.x / 8, gameObj.transform.localScale.y + Time.deltaTime * smoothTime, gameObj.transform.localScale.z);

		if (!GotGroundPosY) {

			GotGroundPosY = true;

			// Top of the ramp: its world y plus half its collider height, minus half the stick's
			// rendered width. If the ramp has a parent, its local position is mapped through
			// PlatFormGenerate's transform.
			GroundPosY = (PlatFormGenerate.instance.singleRamp.transform.parent == null ? PlatFormGenerate.instance.singleRamp.transform.position.y : PlatFormGenerate.instance.transform.TransformPoint (PlatFormGenerate.instance.singleRamp.transform.localPosition).y) + PlatFormGenerate.instance.singleRamp.collider2D.bounds.size.y / 2 - (gameObj.renderer.bounds.size.x / 2);
		}

		// Right edge of the first working platform: with PlatFormGenerate at the origin, a
		// platform at local x -3 and width 2 puts the stick at x -2.
		gameObj.transform.position = new Vector3 (PlatFormGenerate.instance.WorkingPlatForms.ToArray () [0].collider2D.bounds.size.x / 2 + PlatFormGenerate.instance.transform.TransformPoint (PlatFormGenerate.instance.WorkingPlatForms.ToArray () [0].transform.localPosition).x, GroundPosY, Player.instance.transform.position.z);

		Created = true;

		Made = true;

	}

	/// <summary>
	/// Keyboard version of the touch input: A flips, and Space down, held and released start, grow
	/// and lay the stick.
	/// </summary>
	void GetDesktopInput ()
	{

		if (Player.instance.transform.position.x > crossPoint && Player.instance.OnGround) {
		
			if (Input.GetKeyDown (KeyCode.A) && PlayerForwardMoveOnly.instance.PlayerMove && !PlayerForwardMoveOnly.instance.MoveCamera && !PlayerForwardMoveOnly.instance.Flip && !Player.instance.OnRamp) {

				Debug.LogWarning ("Flip");

				Player.instance.GetComponent<AudioSource> ().PlayOneShot (swapSound);

				PlayerForwardMoveOnly.instance.Flip = true;

				Player.instance.transform.position = new Vector3 (Player.instance.transform.position.x, Player.instance.transform.position.y - instance.gameObj.collider2D.bounds.size.y, Player.instance.transform.position.z);
		
				Player.instance.transform.rotation = Quaternion.Euler (0, 180, 180);

				Player.instance.rigidbody2D.gravityScale = -Player.instance.rigidbody2D.gravityScale;

				if (!PlatFormGenerate.instance.singleRamp.collider2D.enabled) {
			
					Debug.LogWarning ("Enabled Next Ramp");

					PlatFormGenerate.instance.singleRamp.collider2D.enabled = true;
				}
			
			} else if (Input.GetKeyDown (KeyCode.A) && PlayerForwardMoveOnly.instance.PlayerMove && !PlayerForwardMoveOnly.instance.MoveCamera && PlayerForwardMoveOnly.instance.Flip && !Player.instance.OnRamp) {
		
				Debug.LogWarning ("Again Flip");

				Player.instance.GetComponent<AudioSource> ().PlayOneShot (swapSound);

				PlayerForwardMoveOnly.instance.Flip = false;

				Player.instance.transform.position = new Vector3 (Player.instance.transform.position.x, Player.instance.transform.position.y + instance.gameObj.collider2D.bounds.size.y, Player.instance.transform.position.z);
		
				Player.instance.transform.rotation = Quaternion.Euler (0, 0, 0);

				Player.instance.rigidbody2D.gravityScale = -Player.instance.rigidbody2D.gravityScale;

				if (PlatFormGenerate.instance.singleRamp.collider2D.enabled) {
		
					if (Player.instance.StickCross || Player.instance.StickNotCross) {
			
						Debug.LogWarning ("Disabled Next Ramp");

						PlatFormGenerate.instance.singleRamp.collider2D.enabled = false;
					}
				}
			}
		}

		// Same start rules as a began touch; GetKeyDown fires once per press.
		if (Input.GetKeyDown (KeyCode.Space) && !PlayerForwardMoveOnly.instance.PlayerMove && !Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {
				
			if (!PlayerForwardMoveOnly.instance.loopPlay.isPlaying && stickUpSound != null) {
					
				PlayerForwardMoveOnly.instance.loopPlay.clip = stickUpSound;
				
				PlayerForwardMoveOnly.instance.loopPlay.Play ();
			}
				
			if (Player.instance == null) {
					
				return;
			}
			
			gameObj = gameObjQueue.Dequeue ();
				
			if (gameObj == null) {
					
				return;
			}
				
			if (gameObj.GetComponent<BoxCollider2D> () != null) {
					
				Created = true;
					
				gameObj.GetComponent<Animator> ().SetTrigger ("Off");
					
				gameObj.transform.localScale = new Vector3 (1, 0.25f, 1);
					
				gameObj.transform.position = new Vector3 (-50, 0, 0);
					
				StartCoroutine (AnimationFinish ());
					
				Destroy (gameObj.GetComponent<BoxCollider2D> ());
					
			}
				
			if (!Created) {
					
				Creation ();
			}
				
		}

		// GetKey is true every frame the key is held, so growth follows hold time.
		if (Input.GetKey (KeyCode.Space) && !PlayerForwardMoveOnly.instance.PlayerMove && Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {
					
			if (gameObj != null && Created) {
						
				gameObj.transform.localScale = new Vector3 (gameObj.transform.localScale.x, Mathf.Clamp (gameObj.transform.localScale.y + Time.deltaTime * smoothTime, 0.1f, 15), gameObj.transform.localScale.z);
			}
			
		}

		// Release lays the stick only if a stick is still growing.
		if (Input.GetKeyUp (KeyCode.Space) && !PlayerForwardMoveOnly.instance.PlayerMove && Made && !PlayerForwardMoveOnly.instance.MoveCamera && Player.instance.TouchedEnd) {
					
			if (gameObj != null && Created) {
				
				Created = false;
				
				gameObj.layer = LayerMask.NameToLayer ("Ground");
				
				gameObj.GetComponent<Animator> ().SetTrigger ("On");
				
				StartCoroutine (OtherAnimationFinish ());
			}
		}
		
	}

}
