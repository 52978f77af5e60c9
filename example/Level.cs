// Level 0, the game's scene, built in code: what the Unity editor's scene file would hold. Build
// order is Awake order: camera, platform generator, hero, stick system, UI, fade, ad banner.
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register puts Build into Engine.levels as level 0 and names layer 9 Ground, so
/// Engine.LoadLevel(0) runs Build and only then sends Awake to what it made.
/// </summary>
public static class Level {
	/// <summary>
	/// Build compares these names as strings, so only VillageMode starts active and only CityMode
	/// gets the two crane holders.
	/// </summary>
	static readonly string[] Modes = { "VillageMode", "CityMode", "NightMode" };

	public static void Register() {
		// Clearing first keeps Build at index 0 even if Register runs more than once.
		Engine.levels.Clear();
		Engine.levels.Add(Build);
		// This must be set before Build runs, because the generator's mask reads it through
		// LayerMask.NameToLayer, which gives -1 for a name it lacks; with 9 the mask is 1 << 9 =
		// 512.
		Engine.layers["Ground"] = 9;
	}

	/// <summary>A window is open while it is active and its Open clip has scaled it up.</summary>
	public static bool IsOpen(Transform window) {
		// Both tests are needed. Character starts active at scale zero, and Buy and End start
		// inactive at scale one, so neither test alone tells whether they show.
		return window.gameObject.activeInHierarchy && window.localScale.x > 0;
	}

	static void Build() {
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<ScaleWidthCamera>();
		// This AudioSource is handed to UICalls as CameraButtonSound further down.
		AudioSource buttonSound = camera.AddComponent<AudioSource>();
		camera.AddComponent<Animation>();
		// CameraShake starts disabled; its Update shakes for shakeTime and then disables itself,
		// so enabling it is what starts a shake.
		camera.AddComponent<CameraShake>().enabled = false;
		camera.AddComponent<CameraFollow>();
		// The crane holders are filled only during the CityMode pass and are then handed to
		// UICalls as craneHolder1 and craneHolder2.
		Transform[] cranes = new Transform[2];
		foreach (string mode in Modes) {
			GameObject modeObject = Make(mode, camera.transform, 0, 0);
			// Each mode sits at local z 10, ten units in front of the camera.
			modeObject.transform.localPosition = new Vector3(0, 0, 10);
			modeObject.SetActive(mode == "VillageMode");
			GameObject allBackGrounds = Make("AllBGs", modeObject.transform, -0.5f, 0);
			ScrollingBackGround scrolling = allBackGrounds.AddComponent<ScrollingBackGround>();
			// The two backs are 640 px wide at 100 px a unit, so each is 6.4 units and they sit at
			// x 0 and 6.4; 12.8 is the width of the pair.
			scrolling.AddMovePosX = 3.55f;
			scrolling.xBackChild = 12.8f;
			for (int i = 0; i < 2; i++) {
				GameObject back = Make("Back" + (i + 1), allBackGrounds.transform, 6.4f * i, 0);
				// The sprite name is built from the mode, for example "CityMode Back", at 640 by
				// 1138 pixels with a centred pivot.
				back.AddComponent<SpriteRenderer>().sprite = Art(mode + " Back", 640, 1138, 0.5f);
				back.AddComponent<SetSortingOrder>().YourSortingOrder = -10;
			}
			if (mode == "CityMode") {
				for (int i = 0; i < 2; i++) {
					// For i = 0 and 1 this places the holders at x -1.5 and 1.5, y 2; they start
					// hidden.
					cranes[i] = Make("Crane Holder" + (i + 1), modeObject.transform, 3 * i - 1.5f, 2).transform;
					cranes[i].gameObject.SetActive(false);
				}
			}
		}

		GameObject prefabs = Make("Prefabs", null, 0, 0);
		// Prefabs is inactive, and Engine.Wake skips objects that are not active in the hierarchy.
		// The point effect and bonus below stay templates, handed to the generator rather than
		// woken.
		prefabs.SetActive(false);
		GameObject effect = Make("Point Effect", prefabs.transform, 0, 0);
		effect.AddComponent<ParticleSystem>();
		effect.AddComponent<Renderer>();
		GameObject bonus = Make("Bonus", prefabs.transform, 0, 0);
		bonus.AddComponent<Animator>();
		GameObject chocolate = Make("Chocklate", bonus.transform, 0, 0);
		chocolate.tag = "Collect";
		chocolate.AddComponent<SpriteRenderer>().sprite = Art("Chocklate", 40, 40, 0.5f);
		// The bonus pickup is a 0.6 by 0.6 trigger tagged Collect, so it reports overlaps without
		// blocking the hero.
		BoxCollider2D chocolateTrigger = chocolate.AddComponent<BoxCollider2D>();
		chocolateTrigger.size = new Vector2(0.6f, 0.6f);
		chocolateTrigger.isTrigger = true;

		// One material is shared by the generator and the stick system.
		PhysicsMaterial2D slippery = new PhysicsMaterial2D("Slippery");
		GameObject generatorObject = Make("PlatFormGenerate", null, 0, 0);
		PlatFormGenerate generator = generatorObject.AddComponent<PlatFormGenerate>();
		generator.generateSystem = PlatFormGenerate.GenerateSystem.CustomSprite;
		generator.stopSystem = PlatFormGenerate.StopSystem.BegEnd;
		generator.MakeGenerationToThisGameObject = true;
		// Platforms start at x -2, the same x the hero is placed at below.
		generator.PlatFormGenerationStartX = -2;
		generator.PlatFormGenerationStartY = -4;
		generator.RandomGap = true;
		generator.mask = 1 << LayerMask.NameToLayer("Ground");
		generator.slippery = slippery;
		generator.yourCrane = Art("Crane", 40, 300, 0.5f);
		generator.NightMode = new Material("Night");
		generator.PointEffect = effect;
		generator.pointsObject = new[] { bonus };

		GameObject hero = Make("Hero", null, -2, -2.5f);
		hero.tag = "Player";
		hero.AddComponent<Rigidbody2D>();
		BoxCollider2D heroBox = hero.AddComponent<BoxCollider2D>();
		heroBox.size = new Vector2(0.6f, 1);
		// The centre sits 0.5 up on a box 1 high, so the collider spans y 0 to 1 from the hero's
		// origin, with its bottom edge at the feet.
		heroBox.center = new Vector2(0, 0.5f);
		hero.AddComponent<Animator>();
		AudioSource heroSound = hero.AddComponent<AudioSource>();
		ScoreSystem score = hero.AddComponent<ScoreSystem>();
		score.scoreMode = ScoreSystem.ScoreMode.MultipleObjectCollect;
		// These three arrays run in parallel: index 0 is Score and index 1 is Chocklate.
		// SocialCalls.ShareScore reads MultipleScore[0].
		score.MultipleScore = new float[2];
		score.MultipleScorePerObject = new float[] { 1, 1 };
		score.MultipleScoreName = new[] { "Score", "Chocklate" };
		PlayerForwardMoveOnly mover = hero.AddComponent<PlayerForwardMoveOnly>();
		mover.walkSound = Clip("Walk", 0.5f);
		// The Loop Sound object sits at the root, not under the hero; the same AudioSource becomes
		// ui.loopPlay.
		mover.loopPlay = Make("Loop Sound", null, 0, 0).AddComponent<AudioSource>();
		Player player = hero.AddComponent<Player>();
		player.DieSound = Clip("Die", 0.5f);
		player.collectSound = Clip("Collect", 0.3f);
		GameObject skin = Make("Skin", hero.transform, 0, 0.5f);
		skin.AddComponent<SpriteRenderer>();
		ReSkinAnimation reskin = skin.AddComponent<ReSkinAnimation>();
		// ChildAlpha gives any SpriteRenderer children of the skin the skin's alpha each frame.
		skin.AddComponent<ChildAlpha>();

		GameObject stickSystemObject = Make("StickSystem", null, 0, 0);
		StickSystem stickSystem = stickSystemObject.AddComponent<StickSystem>();
		stickSystem.Slippery = slippery;
		stickSystem.stickUpSound = Clip("Stick Up", 1);
		stickSystem.swapSound = Clip("Swap", 0.2f);
		// The sprites come in the same order as Modes. Their pivotY of 0 puts each sprite's bottom
		// edge at the stick's origin.
		stickSystem.StickSprites = new[] { Art("Village Stick", 100, 100, 0), Art("City Stick", 100, 100, 0), Art("Night Stick", 100, 100, 0) };
		for (int i = 0; i < 2; i++) {
			// Both sticks are parked at x -50, far from the hero at -2, until the stick system
			// moves them.
			GameObject stick = Make("Stick" + (i + 1), null, -50, 0);
			stick.tag = "Stick";
			stick.AddComponent<SpriteRenderer>();
			Animator stickAnimator = stick.AddComponent<Animator>();
			// On lays the stick flat by turning it -90 degrees about z, and Off stands it back up.
			// The stub Animator runs a clip only while it is enabled and active.
			stickAnimator.clips["On"] = t => t.localRotation = Quaternion.Euler(0, 0, -90);
			stickAnimator.clips["Off"] = t => t.localRotation = Quaternion.identity;
			// The sticks are stored by index, so tempObj must already hold at least two slots.
			stickSystem.tempObj[i] = stick;
		}

		GameObject canvas = Make("Canvas", null, 0, 0);
		UICalls ui = canvas.AddComponent<UICalls>();
		canvas.AddComponent<SocialCalls>();
		ui.reskinHero = reskin;
		ui.DisableThis = Make("Logo", canvas.transform, 0, 3).transform;
		ui.BeginUIWindow = Window("Begin", canvas.transform, true, true);
		ui.BeginUIWindow.gameObject.AddComponent<CanvasGroup>().blocksRaycasts = false;
		ui.BeginUIWindow.GetComponent<Animator>().clips["OpenBegin"] = t => t.localScale = Vector3.one;
		ui.playButton = MakeButton("Play", ui.BeginUIWindow);
		ui.characterButton = MakeButton("Character", ui.BeginUIWindow);
		ui.FacebookPageLikeButton = MakeButton("Like", ui.BeginUIWindow);
		ui.TwitterFollowButton = MakeButton("Follow", ui.BeginUIWindow);
		ui.FacebookLogIn = MakeButton("Facebook LogIn", ui.BeginUIWindow);
		ui.soundButton = MakeButton("Sound", ui.BeginUIWindow);
		ui.musicButton = MakeButton("Music", ui.BeginUIWindow);
		GameObject hud = Make("HUD", canvas.transform, 0, 0);
		// The HUD starts hidden. Program.Status treats the score text's parent being active as the
		// HUD showing.
		hud.SetActive(false);
		ui.scoreText = MakeText("Score", hud.transform, "0");
		// The chocolate count sits directly under the canvas, not the HUD, so hiding the HUD
		// leaves it in place.
		ui.chocklateText = MakeText("Chocklate", canvas.transform, "0");
		ui.chocklateText.gameObject.AddComponent<Animator>();
		ui.characterWindow = Window("Character", canvas.transform, true, false);
		ui.CandyInfo = MakeText("Candy Info", ui.characterWindow, "");
		ui.LockImage = new GameObject[3];
		// This makes three locks, Lock2 to Lock4, at x 0, 1 and 2.
		for (int i = 0; i < 3; i++) ui.LockImage[i] = Make("Lock" + (i + 2), ui.characterWindow, i, 0);
		// HeroUnlock holds four values against three locks, and the first value is 0.
		ui.HeroUnlock = new[] { 0, 10, 25, 50 };
		ui.chocklateOptionBuyWindow = Window("Buy", canvas.transform, false, true);
		ui.EndUIWindow = Window("End", canvas.transform, false, true);
		ui.endScoreText = MakeText("End Score", ui.EndUIWindow, "");
		ui.HighScoreText = MakeText("High Score", ui.EndUIWindow, "");
		GameObject tutorial = Make("Tutorial", canvas.transform, 0, 0);
		tutorial.AddComponent<Animator>();
		ui.TutorialText = MakeText("Tutorial Text", tutorial.transform, "Hold to grow the stick");
		// The tutorial is built while active and then hidden; the player holds it as
		// tutorialObject.
		tutorial.SetActive(false);
		player.tutorialObject = tutorial;
		ui.craneHolder1 = cranes[0];
		ui.craneHolder2 = cranes[1];
		ui.backGroundSound = Make("Music", null, 0, 0).AddComponent<AudioSource>();
		ui.heroSound = heroSound;
		ui.loopPlay = mover.loopPlay;
		ui.CameraButtonSound = buttonSound;
		// The clips are 30 seconds each, with index 0 for day and index 1 for night, in both
		// arrays.
		ui.atmosphereFiles = new[] { Clip("Day Atmosphere", 30), Clip("Night Atmosphere", 30) };
		ui.musicFiles = new[] { Clip("Day Music", 30), Clip("Night Music", 30) };
		ui.buttonClip = Clip("Button", 0.2f);
		ui.collectSound = player.collectSound;
		ui.YourKeyToDelete = new string[0];
		ui.SoundOn = Art("Sound On", 64, 64, 0.5f);
		ui.SoundOff = Art("Sound Off", 64, 64, 0.5f);
		ui.MusicOn = Art("Music On", 64, 64, 0.5f);
		ui.MusicOff = Art("Music Off", 64, 64, 0.5f);
		ui.ConnectedFacebook = Art("Facebook Connected", 64, 64, 0.5f);
		ui.DisConnectedImage = Art("Facebook DisConnected", 64, 64, 0.5f);

		GameObject fade = Make("Fade", null, 0, 0);
		fade.AddComponent<GUITexture>().color = Color.black;
		// A black GUITexture paired with SceneFadeInOut set to startScene.
		fade.AddComponent<SceneFadeInOut>().startScene = true;

		GameObject adMob = Make("AdMob", null, 0, 0);
		adMob.tag = "AdMob";
		adMob.AddComponent<AndroidAdMobBanner>();
	}

	/// <summary>
	/// Make sets the parent before the position, so x and y are relative to the parent, or to the
	/// world when the parent is null. z is always 0, and callers needing depth set it afterwards,
	/// as the mode objects do.
	/// </summary>
	static GameObject Make(string name, Transform parent, float x, float y) {
		GameObject made = new GameObject(name);
		made.transform.parent = parent;
		made.transform.localPosition = new Vector3(x, y, 0);
		return made;
	}

	/// <summary>A window whose Open and Close clips scale it up and down.</summary>
	static Transform Window(string name, Transform parent, bool active, bool shown) {
		GameObject window = Make(name, parent, 0, 0);
		// shown chooses the starting scale and active chooses the starting activity; IsOpen reads
		// both.
		window.transform.localScale = shown ? Vector3.one : Vector3.zero;
		Animator animator = window.AddComponent<Animator>();
		animator.clips["Open"] = t => t.localScale = Vector3.one;
		animator.clips["Close"] = t => t.localScale = Vector3.zero;
		window.SetActive(active);
		return window.transform;
	}

	static Button MakeButton(string name, Transform parent) {
		GameObject button = Make(name, parent, 0, 0);
		button.AddComponent<Image>();
		// Each button gets an Image, and SocialCalls.LoggedIn swaps the sprite on the Facebook
		// LogIn button's Image.
		return button.AddComponent<Button>();
	}

	static Text MakeText(string name, Transform parent, string text) {
		Text made = Make(name, parent, 0, 0).AddComponent<Text>();
		made.text = text;
		return made;
	}

	/// <summary>
	/// Art makes a blank texture of the given size with pivot x centred and pivot y as given, at
	/// 100 px a unit, so 640 px is 6.4 units.
	/// </summary>
	static Sprite Art(string name, int width, int height, float pivotY) {
		Texture2D texture = new Texture2D(width, height) { name = name };
		return Sprite.Create(texture, new Rect(0, 0, width, height), new Vector2(0.5f, pivotY), 100);
	}

	static AudioClip Clip(string name, float seconds) {
		// Clips are mono at 44100 samples a second, so Clip("Walk", 0.5f) holds 22050 samples and
		// has a length of 0.5 s.
		return AudioClip.Create(name, (int)(44100 * seconds), 1, 44100, false);
	}
}
