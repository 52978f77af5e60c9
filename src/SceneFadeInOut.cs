/*
 * Fades a full-screen GUITexture. startScene lerps it toward clear and hides it once alpha drops
 * to 0.5. endScene lerps it toward black and reloads the current level once alpha reaches 0.5.
 * Only one fade runs per frame, and startScene wins if both flags are set.
 */
using UnityEngine;

public class SceneFadeInOut : MonoBehaviour {
	
	public static SceneFadeInOut instance;
	
	public bool startScene = false;
	public bool endScene = false;
	
	public float fadeSpeedS = 3.5f;

	void Start () {
		instance = this;
		guiTexture.pixelInset = new Rect(0 , 0, Screen.width , Screen.height);
	}
	
	void Update () {
		if(startScene)
			StartScene();
		else if(endScene)
			EndScene();
	}
	
	void FadeToClear(){
		// At 60 fps with fadeSpeedS 3.5, each frame covers about 6% of the remaining distance.
		guiTexture.color = Color.Lerp(guiTexture.color , Color.clear , fadeSpeedS * Time.deltaTime);
	}
	
	void FadeToBlack(){
		guiTexture.color = Color.Lerp(guiTexture.color , Color.black , fadeSpeedS * Time.deltaTime);
	}
	
	void StartScene(){
		FadeToClear();
		if(guiTexture.color.a <= 0.5f){
			guiTexture.color = Color.clear;
			guiTexture.enabled = false;
			startScene = false;
		}
	}
	
	public void EndScene(){
		guiTexture.enabled = true;
		FadeToBlack();
		if(guiTexture.color.a >= 0.5f){
			endScene = false;
		
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
