/*
 * Exercises the menu buttons of the loaded level by calling UICalls.instance directly, each test
 * starting from Play.Load with fresh saved data, level and log. After a call, the test advances
 * the shared engine with Engine.Run or Engine.Frame before reading windows, PlayerPrefs keys,
 * audio mute flags, button sprites and the lines the game wrote to Play.Log. Some buttons reload
 * the level, so after running the engine a test reads UICalls.instance again rather than keeping
 * an old reference.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The buttons of the windows, through UICalls, and the back key.
public class MenuTests {
	/// <summary>
	/// Starts a round and drops a stick half as long as the gap to the next platform's near edge,
	/// so it falls short and the round ends with a score of 1; the five-second wait lets the end of
	/// the round play out.
	/// </summary>
	static void Die() {
		Play.StartGame();
		Play.Drop((Play.Next.collider2D.bounds.min.x - Play.StickBase) / 2, 5);
	}

	[Fact]
	public void RetryReloadsIntoPlayAndHomeToTheBeginWindow() {
		Play.Load();
		UICalls.instance.StartGame();
		// One second lets the start take hold before Retry; 0.3 seconds after Retry, RestartLevel
		// is 1, the begin window is hidden and the state is already Playing.
		Engine.Run(1);
		UICalls.instance.Retry();
		Engine.Run(0.3f);
		Assert.Equal(1, PlayerPrefs.GetInt("RestartLevel"));
		Assert.False(UICalls.instance.BeginUIWindow.gameObject.activeSelf);
		Assert.Equal(Player.GameState.Playing, Player.instance.gameState);
		Assert.True(PlatFormGenerate.instance.secondRamp.activeSelf);
		Assert.Null(Player.instance.GetComponentInChildren<ReSkinAnimation>());
		// Three more seconds walk the hero to the first end, which scores 1.
		Engine.Run(3);
		Assert.Equal("1", UICalls.instance.scoreText.text);
		// Home saves RestartLevel as 0 and leaves the hero in Started with the begin window open.
		UICalls.instance.Home();
		Engine.Run(0.3f);
		Assert.Equal(0, PlayerPrefs.GetInt("RestartLevel"));
		Assert.True(Level.IsOpen(UICalls.instance.BeginUIWindow));
		Assert.Equal(Player.GameState.Started, Player.instance.gameState);
	}

	[Fact]
	public void MusicAndSoundToggleMuteButtonAndSavedSetting() {
		Play.Load();
		UICalls ui = UICalls.instance;
		// Music mutes only the background track and saves 1 under Music, while Sound mutes the
		// effect sources. Each call toggles, so the second pair restores the On sprites and saves
		// 0 under both keys.
		ui.Music();
		Assert.True(ui.backGroundSound.mute);
		Assert.False(ui.loopPlay.mute);
		Assert.Equal(ui.MusicOff, ui.musicButton.GetComponent<Image>().sprite);
		Assert.Equal(1, PlayerPrefs.GetInt("Music"));
		ui.Sound();
		Assert.True(ui.loopPlay.mute && ui.heroSound.mute && ui.CameraButtonSound.mute);
		Assert.Equal(ui.SoundOff, ui.soundButton.GetComponent<Image>().sprite);
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		ui.Music();
		ui.Sound();
		Assert.False(ui.backGroundSound.mute || ui.loopPlay.mute);
		Assert.Equal(ui.MusicOn, ui.musicButton.GetComponent<Image>().sprite);
		Assert.Equal(ui.SoundOn, ui.soundButton.GetComponent<Image>().sprite);
		// The sum is 0 only if both keys are back at 0; either one left at 1 makes it 1 or 2.
		Assert.Equal(0, PlayerPrefs.GetInt("Music") + PlayerPrefs.GetInt("Sound"));
	}

	[Fact]
	public void CharacterAndBuyWindowsOpenAndClose() {
		Play.Load();
		UICalls ui = UICalls.instance;
		Assert.False(Level.IsOpen(ui.characterWindow) || Level.IsOpen(ui.chocklateOptionBuyWindow));
		ui.OpenCharacterChooseWindow();
		Assert.True(Level.IsOpen(ui.characterWindow));
		ui.CloseCharacterChooseWindow();
		Assert.False(Level.IsOpen(ui.characterWindow));
		// The buy window is checked only after 0.1 seconds of engine time, not at the moment of
		// the call.
		ui.OpenCharacterBuy();
		Engine.Run(0.1f);
		Assert.True(Level.IsOpen(ui.chocklateOptionBuyWindow));
		ui.CloseChocklateBuyWindow();
		Assert.False(Level.IsOpen(ui.chocklateOptionBuyWindow));
	}

	[Fact]
	public void HeroSelectBuysWhatTheChocolatePaysForAndReloadsWithItsSkin() {
		// Setup: 30 chocolate saved and hero 3 already owned.
		Play.Load(1, () => {
			PlayerPrefs.SetFloat("Chocklate", 30);
			PlayerPrefs.SetInt("Hero3", 1);
		});
		// Owned hero 3 is selected for free, so Chocklate stays 30; unowned hero 2 costs 10 (30 to
		// 20), saves Hero2 as owned and hides LockImage[0].
		UICalls.instance.HeroSelect(3);
		Assert.Equal("H3", PlayerPrefs.GetString("Hero"));
		Assert.Equal(30, PlayerPrefs.GetFloat("Chocklate"));
		UICalls.instance.HeroSelect(2);
		Assert.Equal(20, PlayerPrefs.GetFloat("Chocklate"));
		Assert.Equal(1, PlayerPrefs.GetInt("Hero2"));
		Assert.False(UICalls.instance.LockImage[0].activeSelf);
		UICalls before = UICalls.instance;
		// The purchase reloads the level: after one second UICalls.instance is a new object, the
		// hero shows the H2 sprite, and the count and lock image come back from saved data.
		Engine.Run(1);
		Assert.NotSame(before, UICalls.instance);
		Assert.Equal("H2", Player.instance.GetComponentInChildren<SpriteRenderer>().sprite.name);
		Assert.Equal("20", UICalls.instance.chocklateText.text);
		Assert.False(UICalls.instance.LockImage[0].activeSelf);

		// With 20 left, hero 4 isn't bought: nothing is spent, the saved hero stays H2, and the
		// chocolate buy window replaces the character window.
		UICalls.instance.OpenCharacterChooseWindow();
		UICalls.instance.HeroSelect(4);
		Engine.Run(1);
		Assert.Equal(20, PlayerPrefs.GetFloat("Chocklate"));
		Assert.Equal("H2", PlayerPrefs.GetString("Hero"));
		Assert.False(Level.IsOpen(UICalls.instance.characterWindow));
		Assert.True(Level.IsOpen(UICalls.instance.chocklateOptionBuyWindow));
	}

	[Fact]
	public void SharingAndPagesOpenTheirUrls() {
		Play.Load();
		// Dying first gives ScoreShare a score of 1 for its message.
		Die();
		UICalls.instance.ScoreShare();
		UICalls.instance.ShareTheGame();
		UICalls.instance.LikeFacebookPage();
		UICalls.instance.FollowTwitterPage();
		// Each button writes one line starting with "[url] ", and they are picked out in call
		// order, so urls[0] to urls[3] match the four calls.
		string[] urls = System.Array.FindAll(Play.Log.ToString().Split('\n'), line => line.StartsWith("[url] "));
		SocialCalls social = SocialCalls.instance;
		Assert.Equal(4, urls.Length);
		Assert.StartsWith("[url] " + social.shareURL, urls[0]);
		// The score message is percent-escaped inside the share link, so the expected text is
		// escaped the same way.
		Assert.Contains(System.Uri.EscapeDataString("I scored 1 in"), urls[0]);
		Assert.Contains(System.Uri.EscapeDataString(social.gameURL), urls[1]);
		Assert.Equal("[url] " + social.facebookPageURL, urls[2]);
		Assert.Equal("[url] " + social.twitterPageURL, urls[3]);
	}

	[Fact]
	public void FacebookLogInShowsTheConnectedImage() {
		Play.Load();
		// Logging in sets IsLoggedIn and swaps the button to the connected sprite.
		UICalls.instance.FaceBookLogIn();
		Assert.True(FacebookSignIn.IsLoggedIn);
		Assert.Equal(UICalls.instance.ConnectedFacebook, UICalls.instance.FacebookLogIn.GetComponent<Image>().sprite);
	}

	[Fact]
	public void LeaderboardConnectsFirstThenShowsAndLogsOut() {
		Play.Load();
		// Play.Load disconnects, so the test always starts disconnected.
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		// ShowLeaderBoard connects first and then writes the leaderboard line; GoogleLogOut
		// disconnects and clears the default account.
		UICalls.instance.ShowLeaderBoard();
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Contains("[leaderboard] YOUR_LEADERBOARD_ID", Play.Log.ToString());
		UICalls.instance.GoogleLogOut();
		Assert.Equal(GPConnectionState.STATE_DISCONNECTED, GooglePlayConnection.state);
		Assert.False(GooglePlusAPI.instance.hasDefaultAccount);
	}

	[Fact]
	public void TheBackKeyShowsAToastThenQuits() {
		// RestartLevel is saved as 1 so the quit path can be seen resetting it to 0.
		Play.Load(1, () => PlayerPrefs.SetInt("RestartLevel", 1));
		// Each press is a down frame followed by an up frame. The check at the top of the loop
		// proves the first press only shows the toast, and the second press requests the quit.
		for (int press = 0; press < 2; press++) {
			Assert.False(Engine.quitRequested);
			Input.Press(KeyCode.Escape);
			Engine.Frame();
			Input.Release(KeyCode.Escape);
			Engine.Frame();
			Assert.Contains("[toast] Press Again To Quit", Play.Log.ToString());
		}
		Assert.True(Engine.quitRequested);
		Assert.Equal(0, PlayerPrefs.GetInt("RestartLevel"));
	}
}
