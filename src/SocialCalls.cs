/*
 * Opens share and page links through Application.OpenURL and runs the Facebook log-in, whose
 * result sets the log-in button's sprite. instance is set in Awake, and ShareScore reads the
 * hero's first score slot.
 */
using UnityEngine;
using UnityEngine.UI;

// Sharing, Pages And Facebook Log In. (Attach With UI GameObject).
public class SocialCalls : MonoBehaviour {

	public static SocialCalls instance;

	public string gameURL = "https://play.google.com/store/apps/details?id=com.yourcompany.yourgame";
	public string shareURL = "https://twitter.com/intent/tweet?text=";
	public string facebookPageURL = "https://www.facebook.com/YourPage";
	public string twitterPageURL = "https://twitter.com/YourPage";
	public string shareScoreText = "I scored {0} in this game! ";
	public string shareGameText = "Play this game! ";

	void Awake () {
		instance = this;
	}

	public void ShareScore () {
		int score = (int)Player.instance.GetComponent<ScoreSystem>().MultipleScore[0];
		// The filled-in score text and the game link are escaped together as one piece, so their
		// spaces, ? and = travel inside the text parameter.
		Application.OpenURL(shareURL + System.Uri.EscapeDataString(string.Format(shareScoreText,score) + gameURL));
	}

	public void ShareGame () {
		Application.OpenURL(shareURL + System.Uri.EscapeDataString(shareGameText + gameURL));
	}

	public void ClickLikeFacebookPage () {
		Application.OpenURL(facebookPageURL);
	}

	public void ClickFollowTwitterPage () {
		Application.OpenURL(twitterPageURL);
	}

	public void LogInFacebook () {
		FacebookSignIn.LogIn(LoggedIn);
	}

	// The button shows whether the log in worked.
	void LoggedIn (bool success) {
		UICalls.instance.FacebookLogIn.GetComponent<Image>().sprite = success ? UICalls.instance.ConnectedFacebook : UICalls.instance.DisConnectedImage;
	}
}
