/*
 * Plays whole rounds of the loaded level through keys, touches and UICalls, with the Play helpers
 * loading the level, growing and dropping the stick, and reading the front and next platforms.
 * Stick lengths come from the next platform's collider bounds minus StickBase, the front
 * platform's right edge, so a chosen length lands short, mid-platform or past the platform. After
 * each drop the engine runs for a fixed time before scores, states, windows and saved keys are
 * read. AssertDied holds the shared checks for a lost round.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Loading the level and playing rounds through keys, touches and UICalls.
public class RoundTests {
	static Vector3 Hero { get { return Player.instance.transform.position; } }

	[Fact]
	public void LoadSetsTheRandomBackgroundAndTheSavedSettings() {
		HashSet<PlatFormGenerate.BackGroundMode> seen = new HashSet<PlatFormGenerate.BackGroundMode>();
		// The seed picks the background mode, so seeds are tried, at most 30, until three modes
		// have been seen; for each one, only the camera child named after that mode is active.
		for (int seed = 0; seed < 30 && seen.Count < 3; seed++) {
			Play.Load(seed, () => {
				PlayerPrefs.SetInt("Music", 1);
				PlayerPrefs.SetFloat("Chocklate", 7);
				PlayerPrefs.SetInt("Hero3", 1);
			});
			UICalls ui = UICalls.instance;
			PlatFormGenerate.BackGroundMode mode = PlatFormGenerate.instance.backMode;
			seen.Add(mode);
			foreach (PlatFormGenerate.BackGroundMode other in System.Enum.GetValues(typeof(PlatFormGenerate.BackGroundMode))) {
				Assert.Equal(other == mode, Camera.main.transform.FindChild(other.ToString()).gameObject.activeSelf);
			}
			// Night mode uses slot 1 of the atmosphere and music clip arrays; the other modes use
			// slot 0.
			int slot = mode == PlatFormGenerate.BackGroundMode.NightMode ? 1 : 0;
			Assert.Contains(ui.backGroundSound.clip, new[] { ui.atmosphereFiles[slot], ui.musicFiles[slot] });
			// The stick sprite is indexed by the mode's enum value.
			Assert.Equal(StickSystem.instance.StickSprites[(int)mode], StickSystem.instance.tempObj[0].GetComponent<SpriteRenderer>().sprite);
			Assert.Equal(mode == PlatFormGenerate.BackGroundMode.CityMode, ui.craneHolder1.gameObject.activeSelf);
			Assert.Equal(mode == PlatFormGenerate.BackGroundMode.CityMode, Play.Front.transform.FindChild("Crane") != null);
			Material effect = PlatFormGenerate.instance.queueOfEffects.Peek().GetComponent<Renderer>().material;
			Assert.Equal(mode == PlatFormGenerate.BackGroundMode.NightMode, effect == PlatFormGenerate.instance.NightMode);
			// The saved Music 1 mutes the background at load, the saved 7 shows in the count, and
			// with hero 3 owned LockImage[1] is hidden while LockImage[0] stays shown.
			Assert.True(ui.backGroundSound.mute);
			Assert.False(ui.loopPlay.mute);
			Assert.Equal(ui.MusicOff, ui.musicButton.GetComponent<UnityEngine.UI.Image>().sprite);
			Assert.Equal("7", ui.chocklateText.text);
			Assert.True(ui.LockImage[0].activeSelf);
			Assert.False(ui.LockImage[1].activeSelf);
			Assert.Contains("[ad] banner shown", Play.Log.ToString());
			Assert.True(ui.BeginUIWindow.gameObject.activeSelf);
		}
		Assert.Equal(3, seen.Count);
		// The screen fade is on right after load and is off with alpha 0 half a second later.
		GUITexture fade = SceneFadeInOut.instance.guiTexture;
		Assert.True(fade.enabled);
		Engine.Run(0.5f);
		Assert.False(fade.enabled);
		Assert.Equal(0, fade.color.a);
	}

	[Fact]
	public void StartGameWalksTheHeroToTheFirstEnd() {
		Play.Load();
		GameObject second = PlatFormGenerate.instance.secondRamp;
		Assert.False(second.activeSelf);
		// StartGame activates the second ramp without moving it left, and three seconds bring the
		// hero onto the first end with a score of 1.
		Play.StartGame();
		UICalls ui = UICalls.instance;
		Assert.False(ui.BeginUIWindow.gameObject.activeSelf);
		Assert.True(ui.scoreText.transform.parent.gameObject.activeSelf);
		Assert.True(second.activeSelf);
		Assert.False(second.GetComponent<RampMoveLeft>().IsLeftMove);
		Assert.Equal(Player.GameState.Playing, Player.instance.gameState);
		Assert.Equal(LayerMask.NameToLayer("Ground"), Play.Front.layer);
		Assert.True(Player.instance.TouchedEnd);
		Assert.InRange(Hero.x, -2.5f, Play.Front.collider2D.bounds.max.x);
		Assert.Equal("1", ui.scoreText.text);
		// The camera sits 2.8 units ahead of the hero, compared to one decimal place, and is no
		// longer moving.
		Assert.Equal(Hero.x + 2.8f, Camera.main.transform.position.x, 1);
		Assert.False(PlayerForwardMoveOnly.instance.MoveCamera);
	}

	[Fact]
	public void HowToPlayShowsTheTutorialUntilTheFirstBonus() {
		// Even with Tutorial saved as 1, the tutorial starts only through HowToPlay.
		Play.Load(5, () => PlayerPrefs.SetInt("Tutorial", 1));
		Assert.False(Player.instance.IsTutrial);
		UICalls.instance.HowToPlay();
		Engine.Run(3);
		Assert.True(Player.instance.tutorialObject.activeSelf);
		Assert.Equal("Stretch", Player.instance.tutorialObject.GetComponent<Animator>().lastTrigger);
		// Rounds are played until the tutorial flag clears, at most 20, so a tutorial that never
		// ends fails the next assertion instead of looping.
		for (int round = 0; round < 20 && Player.instance.IsTutrial; round++) Play.DropOnNext();
		Assert.False(Player.instance.IsTutrial);
		Assert.True(Player.instance.IsCollectTut);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		Assert.True(PlatFormGenerate.instance.gmePoints.activeSelf);
	}

	[Fact]
	public void SpaceRoundsScoreAndRecycleThePassedPlatform() {
		Play.Load();
		Play.StartGame();
		GameObject first = Play.Front;
		// Rounds 2 and 3 each land mid-platform: the score becomes the round number, the landed
		// platform becomes the front, and the hero stops between its center and its right edge.
		for (int round = 2; round <= 3; round++) {
			GameObject next = Play.Next;
			Play.DropOnNext();
			Assert.Equal(round + "", UICalls.instance.scoreText.text);
			Assert.Same(next, Play.Front);
			Assert.InRange(Hero.x, next.collider2D.bounds.center.x, next.collider2D.bounds.max.x);
			Assert.True(Player.instance.TouchedEnd);
		}
		// The passed first platform is recycled to the second-last queue entry, inactive and with
		// a larger xVals than the entry ahead of it.
		GameObject[] queue = PlatFormGenerate.instance.WorkingPlatForms.ToArray();
		Assert.Same(first, queue[queue.Length - 2]);
		Assert.False(first.activeSelf);
		Assert.True(first.GetComponent<RampMoveLeft>().xVals > queue[queue.Length - 3].GetComponent<RampMoveLeft>().xVals);
		Assert.True(Play.Next.activeSelf);
	}

	[Fact]
	public void AStickIsJudgedAgainstThePlatformWhereverTheGeneratorStands() {
		// The awake hook shifts both the generator and the hero one unit right; a stick ending 0.3
		// past the next platform's near edge must still score 2.
		Play.Load(1, null, () => {
			PlatFormGenerate.instance.transform.position = new Vector3(1, 0, 0);
			Player.instance.transform.position = Hero + new Vector3(1, 0, 0);
		});
		Play.StartGame();
		Play.Drop(Play.Next.collider2D.bounds.min.x + 0.3f - Play.StickBase);
		Assert.Equal("2", UICalls.instance.scoreText.text);
	}

	[Fact]
	public void TouchGrowsAndDropsTheStick() {
		Play.Load();
		Play.StartGame();
		float length = Play.Next.collider2D.bounds.center.x - Play.StickBase;
		// The stick's scale is read two frames after touch down, and growth is measured from that
		// value.
		Input.TouchDown();
		Engine.Frame();
		Engine.Frame();
		GameObject stick = StickSystem.instance.gameObj;
		float started = stick.transform.localScale.y;
		while (stick.transform.localScale.y < length) Engine.Frame();
		Assert.True(stick.transform.localScale.y > started);
		Input.TouchUp();
		Engine.Run(4);
		Assert.Equal("On", stick.GetComponent<Animator>().lastTrigger);
		Assert.Equal("2", UICalls.instance.scoreText.text);
		// A tap too short for the recycled stick, then a new touch: the stick waits for its end.
		Play.DropOnNext();
		// A one-frame touch leaves the stick short; 0.3 seconds later Made is set, and the next
		// touch sets Created and grows the same stick object to the new center.
		Input.TouchDown();
		Engine.Frame();
		Input.TouchUp();
		Engine.Run(0.3f);
		Assert.True(StickSystem.instance.Made);
		Input.TouchDown();
		Engine.Frame();
		Assert.True(StickSystem.instance.Created);
		while (stick.transform.localScale.y < Play.Next.collider2D.bounds.center.x - Play.StickBase) Engine.Frame();
		Input.TouchUp();
		Engine.Run(4);
		// The score of 4 shows that the short tap neither ended the round nor scored: the two
		// mid-platform drops after the start score 3 and 4.
		Assert.Equal("4", UICalls.instance.scoreText.text);
	}

	/// <summary>
	/// Runs four seconds, then checks the End state, the gray camera animation, the end window and
	/// the end score text; callers drop with a 0.4-second wait so they can read mid-fall flags
	/// first.
	/// </summary>
	static void AssertDied(string score) {
		Engine.Run(4);
		Assert.Equal(Player.GameState.End, Player.instance.gameState);
		Assert.True(Camera.main.GetComponent<Animation>().IsPlaying("CameraGrayEffect"));
		Assert.True(UICalls.instance.EndUIWindow.gameObject.activeSelf);
		Assert.Equal("Score : " + score, UICalls.instance.endScoreText.text);
	}

	[Fact]
	public void AShortStickDropsTheHeroAndEndsTheRound() {
		// Setup: a saved high score of 5 and a Died count of 5; ShowLeaderBoard connects so the
		// round's score is reported.
		Play.Load(1, () => {
			PlayerPrefs.SetFloat("HighScore", 5);
			PlayerPrefs.SetInt("Died", 5);
		});
		UICalls.instance.ShowLeaderBoard();
		Play.StartGame();
		// Half the gap falls short, and the 0.4-second wait lets StickNotCross be read before
		// AssertDied runs on.
		Play.Drop((Play.Next.collider2D.bounds.min.x - Play.StickBase) / 2, 0.4f);
		Assert.True(Player.instance.StickNotCross);
		AssertDied("1");
		// A score of 1 leaves the high score at 5 but is still sent to the leaderboard; the
		// interstitial is shown and Died is 0 afterwards.
		Assert.Equal("HighScore : 5", UICalls.instance.HighScoreText.text);
		Assert.Equal(1, GooglePlayManager.instance.bestScores["YOUR_LEADERBOARD_ID"]);
		Assert.Contains("[ad] interstitial shown", Play.Log.ToString());
		Assert.Equal(0, PlayerPrefs.GetInt("Died"));
	}

	[Fact]
	public void AHeroLostBelowTheWorldDiesOnce() {
		Play.Load();
		// The hero is put 600 units below the world with no round started; "Bug In Game" must be
		// logged once, not every frame, and Died counts one.
		Player.instance.transform.position = new Vector3(Hero.x, -600, 0);
		Engine.Run(2);
		Assert.Equal(1, Play.Log.ToString().Split("Bug In Game").Length - 1);
		Assert.Equal(1, PlayerPrefs.GetInt("Died"));
	}

	[Fact]
	public void ALongStickCarriesTheHeroPastThePlatform() {
		Play.Load();
		Play.StartGame();
		Play.DropOnNext();
		// A stick one unit past the next platform's right edge sets StickCross and disables that
		// platform's collider. The score of 2 becomes the saved high score, and Died counts 1.
		Play.Drop(Play.Next.collider2D.bounds.max.x - Play.StickBase + 1, 0.4f);
		Assert.True(Player.instance.StickCross);
		Assert.False(Play.Next.collider2D.enabled);
		AssertDied("2");
		Assert.Equal("HighScore : 2", UICalls.instance.HighScoreText.text);
		Assert.Equal(2, PlayerPrefs.GetFloat("HighScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("Died"));
	}

	/// <summary>Lets go of the stick, then runs until the hero walks on it clear of the platform.</summary>
	static void OnTheStick() {
		// Clear means 0.4 past the front platform's edge; the 200-frame cap ends the wait if the
		// hero never gets there.
		float clear = Play.StickBase + 0.4f;
		Input.Release(KeyCode.Space);
		for (int i = 0; i < 200 && Hero.x < clear; i++) Engine.Frame();
	}

	/// <summary>
	/// A one-frame press and release of A toggles the flip, so calling it twice goes under the
	/// stick and back.
	/// </summary>
	static void Flip() {
		Input.Press(KeyCode.A);
		Engine.Frame();
		Input.Release(KeyCode.A);
		Engine.Frame();
	}

	[Fact]
	public void FlippingPicksUpTheBonusUnderTheStick() {
		// With seed 5, rounds are played, at most 20, until an active bonus lies below the hero's
		// height.
		Play.Load(5);
		Play.StartGame();
		GameObject bonus = null;
		for (int round = 0; round < 20 && bonus == null; round++) {
			Play.DropOnNext();
			GameObject points = PlatFormGenerate.instance.gmePoints;
			if (points != null && points.activeSelf && points.transform.position.y < Hero.y) bonus = points;
		}
		Assert.NotNull(bonus);
		// The kept height is used twice: the flip must put the hero at least 0.1 below it, and the
		// second flip must bring the hero back to it within one decimal place.
		float height = Hero.y;
		Play.Grow(Play.Next.collider2D.bounds.center.x - Play.StickBase);
		OnTheStick();
		Flip();
		Assert.True(PlayerForwardMoveOnly.instance.Flip);
		Assert.True(Hero.y < height - 0.1f);
		// Frames run until GotTheCollect is set, at most 200; after the round, the bonus counts as
		// 1 in the text and in the saved Chocklate.
		for (int i = 0; i < 200 && !Player.instance.GotTheCollect; i++) Engine.Frame();
		Assert.False(bonus.activeSelf);
		Flip();
		Assert.False(PlayerForwardMoveOnly.instance.Flip);
		Assert.Equal(height, Hero.y, 1);
		Engine.Run(4);
		Assert.Equal("1", UICalls.instance.chocklateText.text);
		Assert.Equal(1, PlayerPrefs.GetFloat("Chocklate"));
	}

	[Fact]
	public void AFlippedHeroMeetingThePlatformFalls() {
		Play.Load();
		Play.StartGame();
		// Flipped under the stick, the hero meets the next platform while its collider is still
		// on. Once the state leaves Playing, one more frame stops PlayerMove and the round ends at
		// score 1.
		Play.Grow(Play.Next.collider2D.bounds.center.x - Play.StickBase);
		OnTheStick();
		Flip();
		Assert.True(PlayerForwardMoveOnly.instance.Flip);
		Assert.True(Play.Next.collider2D.enabled);
		while (Player.instance.gameState == Player.GameState.Playing) Engine.Frame();
		Engine.Frame();
		Assert.False(PlayerForwardMoveOnly.instance.PlayerMove);
		AssertDied("1");
	}
}
