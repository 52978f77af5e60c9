using UnityEngine;

// Shows the chosen hero on this SpriteRenderer. (Attach With The Hero Sprite Child).
public class ReSkinAnimation : MonoBehaviour {

	void Start () {
		LoadSprite();
	}

	/// <summary>
	/// Reads the hero saved by UICalls.CheckBought ("H" + id, H1 when none) and takes the sprite
	/// of that name from Resources/Heroes.
	/// </summary>
	public void LoadSprite () {
		string heroName = PlayerPrefs.GetString("Hero","H1");
		Sprite[] heroSprites = Resources.LoadAll<Sprite>("Heroes");
		Sprite heroSprite = System.Array.Find<Sprite>(heroSprites, item => item.name == heroName);
		if(heroSprite){
			GetComponent<SpriteRenderer>().sprite = heroSprite;
		}
	}
}
