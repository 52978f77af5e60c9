/*
 * Drives the menu and in-game UI of a single-scene game. Awake picks a random background and
 * starts a matching ambient or music clip. If a restart flag is saved in PlayerPrefs, Awake skips
 * the menu and sets the player straight to Playing. Buttons call the public methods, which play a
 * click and then animate windows, toggle mute flags saved in PlayerPrefs, call the social and
 * Google Play singletons, or reload the scene. Hero ownership is stored as "Hero"+id flags, and
 * the "Chocklate" balance is a float; LockImage icons are hidden to match.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class UICalls : MonoBehaviour 
{
	/// <summary>
	/// Assigned in Awake, so other scripts can only rely on it after this object has woken.
	/// </summary>
	public static UICalls instance;
	public ReSkinAnimation reskinHero;
	public Transform DisableThis;
	public Button playButton;
	public Button characterButton;
	public Button FacebookPageLikeButton;
	public Button TwitterFollowButton;
	public Button FacebookLogIn;
	public Button soundButton;
	public Button musicButton;
	public Text scoreText;
	public Text HighScoreText;
	public Text chocklateText;
	public Text endScoreText;
	public Text TutorialText;
	public Transform characterWindow;
	public Transform chocklateOptionBuyWindow;
	public Transform BeginUIWindow;
	public Transform EndUIWindow;
	public Transform craneHolder1;
	public Transform craneHolder2;
	public AudioSource backGroundSound;
	public AudioSource heroSound;
	public AudioSource loopPlay; 
	public AudioSource CameraButtonSound;
	/// <summary>
	/// True means on. These flags are saved inverted, 0 for on and 1 for off, so a missing key
	/// means on.
	/// </summary>
	public bool sound;
	public bool music;
	/// <summary>
	/// Awake uses index 0 for CityMode or the enum's default, and index 1 for NightMode.
	/// </summary>
	public AudioClip[] atmosphereFiles;
	public AudioClip[] musicFiles;
	public AudioClip buttonClip;	
	public AudioClip collectSound;
	public Text CandyInfo;
	/// <summary>
	/// Every key listed here is deleted from PlayerPrefs on each Start.
	/// </summary>
	public string[] YourKeyToDelete;
	/// <summary>
	/// HeroUnlock[id-1] is the chocolate price of hero id, read by CheckBought.
	/// </summary>
	public int[] HeroUnlock;
	public Sprite SoundOn;
	public Sprite SoundOff;
	public Sprite MusicOn;
	public Sprite MusicOff;
	public Sprite ConnectedFacebook;
	public Sprite DisConnectedImage;
	/// <summary>
	/// LockImage[k] is the lock for hero k+2; hero 1 has no lock entry.
	/// </summary>
	public GameObject[] LockImage;
	/// <summary>
	/// Never reset, so the first Escape press shows a toast and any later press quits.
	/// </summary>
	private int totalBackTouch;
	#region Start Functions
	void Awake()
	{
		instance=this;
		// Replaces backMode with a random mode before the tests below, so those tests see the new
		// mode.
		BackGroundChange();
		// The int overload of Random.Range excludes its maximum, so this is 0 or 1.
		int coinFlip = Random.Range(0,2);
		// Any mode other than these and NightMode starts no background clip.
		if(PlatFormGenerate.instance.backMode==PlatFormGenerate.BackGroundMode.CityMode||PlatFormGenerate.instance.backMode==default(PlatFormGenerate.BackGroundMode))
		{
			if(coinFlip == 0)
			{
				backGroundSound.clip = atmosphereFiles[0];
			}
			else{
				backGroundSound.clip = musicFiles[0];
			}
			backGroundSound.Play();
		}
		else if(PlatFormGenerate.instance.backMode==PlatFormGenerate.BackGroundMode.NightMode)
		{
			if(coinFlip == 0)
			{
				backGroundSound.clip = atmosphereFiles[1];
			}
			else{
				backGroundSound.clip = musicFiles[1];
			}
			
			backGroundSound.Play();
		}
		
		// Set by Retry before a reload. These steps repeat the end of StartGamePlay without the
		// menu animation.
		if(PlayerPrefs.GetInt("RestartLevel",0)==1)
		{
			GameObject target = GameObject.FindGameObjectWithTag("Player");
			if(target!=null)
			{
				target.GetComponentInChildren<ReSkinAnimation>().LoadSprite();
				Destroy(target.GetComponentInChildren<ReSkinAnimation>());
				Destroy(target.GetComponentInChildren<ChildAlpha>());
			}
			BeginUIWindow.gameObject.SetActive(false);
			Camera.main.camera.transform.GetComponent<Animation>().Play("MoveCameraEffect");
			scoreText.transform.parent.gameObject.SetActive(true);
			if(DisableThis!=null)
			{
				DisableThis.gameObject.SetActive(false);
			}
			Player.instance.gameState = Player.GameState.Playing;
		}
		GameObject bannerController = GameObject.FindGameObjectWithTag("AdMob");
		if(bannerController!=null)
		{
			bannerController.GetComponent<AndroidAdMobBanner>().ShowBanner();
		}
	}
	public void Retry()
	{
		// Awake reads this flag after the reload. Home and OnApplicationQuit reset it to 0, so a
		// fresh launch shows the menu.
		PlayerPrefs.SetInt("RestartLevel",1);
		StartCoroutine(LoadLevel());
	}
	void OnApplicationQuit()
	{
		PlayerPrefs.SetInt("RestartLevel",0);
	}
	/// <summary>
	/// After 1.2 s the animator is switched off so it stops driving the window. After another 0.75
	/// s the window accepts input again.
	/// </summary>
	IEnumerator AnimatorDisabled()
	{
		BeginUIWindow.GetComponent<Animator>().SetTrigger("OpenBegin");
		yield return new WaitForSeconds(1.2f);
		BeginUIWindow.gameObject.GetComponent<Animator>().enabled=false;
		yield return new WaitForSeconds(.75f);
		BeginUIWindow.gameObject.GetComponent<CanvasGroup>().blocksRaycasts=true;
		}
	void Start () 
	{
		StartCoroutine(AnimatorDisabled());
		if(ScoreSystem.instance!=null)
		{
			// Shows the first value OnLoadSocres returns for the "Chocklate" key; adding
			// string.Empty turns it into text.
			chocklateText.text = ScoreSystem.instance.OnLoadSocres(new string[]{"Chocklate"})[0]+string.Empty;
		}

		if(PlatFormGenerate.instance.backMode == PlatFormGenerate.BackGroundMode.CityMode)
		{
			craneHolder1.gameObject.SetActive(true);
			craneHolder2.gameObject.SetActive(true);
		}
		
		music = PlayerPrefs.GetInt("Music",0)==0?true:false;
		sound = PlayerPrefs.GetInt("Sound",0)==0?true:false;
		SoundImageChange();
		
		foreach(string key in YourKeyToDelete)
		{
			if(PlayerPrefs.HasKey(key))
			{
				PlayerPrefs.DeleteKey(key);
			}
		}
		
		if(backGroundSound!=null)
		{
			backGroundSound.mute = !music;	
		}
		
		// The effect mutes only apply when loopPlay is assigned; otherwise CameraButtonSound and
		// heroSound keep their state.
		if(loopPlay!=null)
		{
			loopPlay.mute = !sound;	
			if(CameraButtonSound!=null)
			{
				CameraButtonSound.mute = !sound;
			}
			if(heroSound!=null)
			{
				heroSound.mute = !sound;
			}
		}
		HeroLockUnlock();	
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			totalBackTouch++;
			if(totalBackTouch>=2)
			{
				Application.Quit();
			}
			else if(totalBackTouch==1)
			{
				AndroidToast.ShowToastNotification("Press Again To Quit");
			}
		}
	}
	
	void HeroLockUnlock()
	{
		// j runs from 2 to Length+1, so j-2 covers every LockImage index. For example, 3 locks
		// check Hero2, Hero3 and Hero4. Locks are only ever hidden here, never shown again.
		for(int j=2; j<=LockImage.Length+1; j++)
		{
			int hasBought = PlayerPrefs.GetInt("Hero"+j,0);
			if(hasBought == 1)
			{
				LockImage[j-2].SetActive(false);
			}
		}
	}
	#endregion
	#region Public Functions
	public void SoundImageChange()
	{
		if(sound)
		{
			soundButton.GetComponent<Image>().sprite = SoundOn;
		}
		else
		{
			soundButton.GetComponent<Image>().sprite = SoundOff;
		}
		
		if(music)
		{
			musicButton.GetComponent<Image>().sprite = MusicOn;
		}
		else
		{
			musicButton.GetComponent<Image>().sprite = MusicOff;
		}
	}
	IEnumerator LoadLevel()
	{
		SoundPlay(buttonClip);
		// Waits for the click to finish before reloading; buttonClip must be assigned, because its
		// length is read directly.
		yield return new WaitForSeconds(buttonClip.length);
		Application.LoadLevel(Application.loadedLevel);
	}
	public void Home()
	{
		PlayerPrefs.SetInt("RestartLevel",0);
		StartCoroutine(LoadLevel());
	}
	
	public void ScoreUpdateToLeaderBoard()
	{
		// Submits only while connected, sending the first MultipleScore entry cast to int.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayManager.instance.SubmitScoreById("YOUR_LEADERBOARD_ID", (int)Player.instance.GetComponent<ScoreSystem>().MultipleScore[0]);
		}	
	}
	
	public void ScoreShare()
	{
		SoundPlay(buttonClip);
		SocialCalls.instance.ShareScore();
	}
	
	public void ShareTheGame()
	{
		SoundPlay(buttonClip);
		SocialCalls.instance.ShareGame();
	}
	
	public void HowToPlay()
	{
		SoundPlay(buttonClip);
		Player.instance.IsTutrial = true;
		StartCoroutine(StartGamePlay());
	}
	
	public void GoogleLogOut()
	{
		SoundPlay(buttonClip);
		GooglePlusAPI.instance.ClearDefaultAccount();
		GooglePlayConnection.instance.disconnect();
	}
	
	public void ShowLeaderBoard()
	{
		SoundPlay(buttonClip);
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			GooglePlayManager.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
		}
		else
		{
			// The leaderboard is requested right after connect is called, without waiting for the
			// connection.
			GooglePlayConnection.instance.connect();
			GooglePlayManager.instance.ShowLeaderBoardById("YOUR_LEADERBOARD_ID");
		}
		
	}
	
	public void Music()
	{
		SoundPlay(buttonClip);
		music = !music;
		if(backGroundSound!=null)
		{
			backGroundSound.mute = !music;
		}
		PlayerPrefs.SetInt("Music",music==true?0:1);
		SoundImageChange();
	}
	
	public void Sound()
	{
		SoundPlay(buttonClip);
		sound = !sound;
		if(loopPlay!=null)
		{
			loopPlay.mute = !sound;	
			if(CameraButtonSound!=null)
			{
				CameraButtonSound.mute = !sound;
			}
			if(heroSound!=null)
			{
				heroSound.mute = !sound;
			}
		}

		PlayerPrefs.SetInt("Sound",sound==true?0:1);
		SoundImageChange();	
	}
	
	public void SoundPlay(AudioClip yourClip)
	{
		if(yourClip!=null)
		{
			Camera.main.GetComponent<AudioSource>().PlayOneShot(yourClip);
		}
	}
	
	PlatFormGenerate.BackGroundMode RandomBackGround()
	{
 		// This hits a member only while the enum's values run from 0 to count-1 with no gaps.
 		return (PlatFormGenerate.BackGroundMode)Random.Range(0,System.Enum.GetNames(typeof(PlatFormGenerate.BackGroundMode)).Length);
	}
	
	public void BackGroundChange()
	{
		// The camera needs one child named exactly like each mode, or FindChild finds nothing.
		Camera.main.transform.FindChild(PlatFormGenerate.instance.backMode.ToString()).gameObject.SetActive(false);
		PlatFormGenerate.instance.backMode = RandomBackGround();
		BackGroundChoose();
	}
	
	void BackGroundChoose()
	{
		Camera.main.transform.FindChild(PlatFormGenerate.instance.backMode.ToString()).gameObject.SetActive(true);
	}
	
	IEnumerator StartGamePlay()
	{
		Destroy(Player.instance.GetComponentInChildren<ReSkinAnimation>());
		Destroy(Player.instance.GetComponentInChildren<ChildAlpha>());
		// The animator is re-enabled because AnimatorDisabled switched it off. The 0.6 s wait lets
		// the Close animation play before the window is hidden.
		BeginUIWindow.GetComponent<Animator>().enabled=true;
		yield return new WaitForSeconds(.01f);
		BeginUIWindow.GetComponent<CanvasGroup>().blocksRaycasts=false;
		BeginUIWindow.GetComponent<Animator>().SetTrigger("Close");
		yield return new WaitForSeconds(.6f);
		PlatFormGenerate.instance.secondRamp.SetActive(true);
		Camera.main.camera.transform.GetComponent<Animation>().Play("MoveCameraEffect");
		BeginUIWindow.gameObject.SetActive(false);
		scoreText.transform.parent.gameObject.SetActive(true);
		if(DisableThis!=null)
		{
			DisableThis.gameObject.SetActive(false);
		}
		Player.instance.gameState = Player.GameState.Playing;
	}
	public void StartGame()
	{
		SoundPlay(buttonClip);
		StartCoroutine(StartGamePlay());
	}
	
	public void HeroSelect(int number)
	{
		SoundPlay(buttonClip);
		// When number is 0 or less, short-circuiting skips CheckBought and opens the buy window.
		if(number>0 && CheckBought(number) && reskinHero!=null)
		{
			SceneFadeInOut.instance.endScene=true;
		}
		else
		{
			StartCoroutine(CloseAndOpen());
		}
	}
	
	IEnumerator CloseAndOpen()
	{
		// Waits 0.5 s for the character window's close animation before opening the buy window.
		characterWindow.GetComponent<Animator>().SetTrigger("Close");
		yield return new WaitForSeconds(.5f);
		OpenCharacterBuy();
	}
	
	public void LikeFacebookPage()
	{
		SoundPlay(buttonClip);
		SocialCalls.instance.ClickLikeFacebookPage();
	}
	
	public void FollowTwitterPage()
	{
		SoundPlay(buttonClip);
		SocialCalls.instance.ClickFollowTwitterPage();
	}
	
	public void FaceBookLogIn()
	{
		SoundPlay(buttonClip);
		SocialCalls.instance.LogInFacebook();
	}
	#endregion
	#region Character Select And Buy Functions
	public void OpenCharacterBuy()
	{
		SoundPlay(buttonClip);
		StartCoroutine(CharacterBuyOpen());
	}
	
	IEnumerator CharacterBuyOpen()
	{
		yield return new WaitForSeconds(.01f);
		chocklateOptionBuyWindow.gameObject.SetActive(true);
		chocklateOptionBuyWindow.GetComponent<Animator>().SetTrigger("Open");
	}
	
	public void OpenCharacterChooseWindow()
	{
		SoundPlay(buttonClip);
		characterWindow.GetComponent<Animator>().SetTrigger("Open");
	}
	
	public void CloseChocklateBuyWindow()
	{
		SoundPlay(buttonClip);
		chocklateOptionBuyWindow.GetComponent<Animator>().SetTrigger("Close");
	}
	
	public void CloseCharacterChooseWindow()
	{
		SoundPlay(buttonClip);
		characterWindow.GetComponent<Animator>().SetTrigger("Close");
	}
	
	//Check Unlocked or not!!
	bool CheckBought(int yourID)
	{
		// Hero 1 always counts as owned. An owned hero is saved as the selected "H"+id and true is
		// returned. Otherwise the price is paid if the balance covers it: price 50 with balance 80
		// leaves 30, marks the hero bought and selected, and refreshes the locks. The float
		// balance is truncated first, so 49.9 counts as 49.
		int hasBought = PlayerPrefs.GetInt("Hero"+yourID,0);
		if(hasBought == 1 || yourID == 1)
		{	
			PlayerPrefs.SetString("Hero","H"+yourID);
			return true;
		}
		else
		{
			int chocklate = (int)PlayerPrefs.GetFloat("Chocklate",0);
			if(HeroUnlock!=null)
			{
				// yourID must lie between 1 and HeroUnlock.Length, or this index is out of range.
				if(HeroUnlock[yourID-1]<=chocklate)
				{
					chocklate-=HeroUnlock[yourID-1];
					PlayerPrefs.SetFloat("Chocklate",chocklate);
					PlayerPrefs.SetInt("Hero"+yourID,1);
					PlayerPrefs.SetString("Hero","H"+yourID);
					HeroLockUnlock();
					return true;
				}
				else return false;
			}
			else return false;
		}
	}
	#endregion	
}
