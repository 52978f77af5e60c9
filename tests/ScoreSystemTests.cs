/*
 * Tests ScoreSystem in each mode, either as a new component on its own object beside the loaded
 * hero or, for the named slots, as the component already on the hero. Add loads the level, sets
 * the mode and runs one frame before the test moves the hero or lets time pass.
 */
using UnityEngine;
using Xunit;

// ScoreSystem as a component beside the hero of the level.
public class ScoreSystemTests {
	static ScoreSystem Add(ScoreSystem.ScoreMode mode) {
		Play.Load();
		ScoreSystem score = new GameObject("Score Keeper").AddComponent<ScoreSystem>();
		score.scoreMode = mode;
		Engine.Frame();
		return score;
	}

	[Theory]
	[InlineData(ScoreSystem.ScoreMode.DistanceX, 1, 0, 0)]
	[InlineData(ScoreSystem.ScoreMode.DistanceY, 0, 1, 0)]
	[InlineData(ScoreSystem.ScoreMode.DistanceZ, 0, 0, 1)]
	public void DistanceScoresEachWholeUnitAndNotGroundCoveredBackwards(ScoreSystem.ScoreMode mode, float x, float y, float z) {
		ScoreSystem score = Add(mode);
		Transform hero = Player.instance.transform;
		Vector3 step = new Vector3(x, y, z);
		// Kinematic so physics doesn't move the hero between frames. Forward steps of 0.6, 0.6 and
		// 1.1 add up to 2.3 and score 2, and the backward move of 3 in between is not subtracted.
		hero.GetComponent<Rigidbody2D>().isKinematic = true;
		hero.position = hero.position + step * 0.6f;
		Engine.Frame();
		Assert.Equal(0, score.YourScore);
		hero.position = hero.position + step * 0.6f;
		Engine.Frame();
		Assert.Equal(1, score.YourScore);
		hero.position = hero.position - step * 3;
		Engine.Frame();
		hero.position = hero.position + step * 1.1f;
		Engine.Frame();
		Assert.Equal(2, score.YourScore);
	}

	[Fact]
	public void TimeScoresEachFullSecondOnceTheGameIsOn() {
		ScoreSystem score = Add(ScoreSystem.ScoreMode.Time);
		// Two seconds before IsGameOn score nothing; 3.1 seconds after it count 3 whole seconds.
		Engine.Run(2);
		Assert.Equal(0, score.YourScore);
		score.IsGameOn = true;
		Engine.Run(3.1f);
		Assert.Equal(3, score.YourScore);
	}

	[Fact]
	public void ObjectCollectAddsTheDefaultOrTheGivenValue() {
		ScoreSystem score = Add(ScoreSystem.ScoreMode.ObjectCollect);
		// The default value 1 and then 5 give totals of 1 and 6, and collectedObject counts the
		// two calls. In this mode no key is saved, even with true passed.
		Assert.Equal(1, score.ObjectCollect("Anything", true));
		Assert.Equal(6, score.ObjectCollect("Anything", true, 5));
		Assert.Equal(2, score.collectedObject);
		Assert.False(PlayerPrefs.HasKey("Anything"));
	}

	[Fact]
	public void MultipleCollectUpdatesTheNamedSlotSavesOnRequestAndLoadsBack() {
		Play.Load();
		// On the hero's own ScoreSystem, Score is updated without saving, Chocklate is saved as 4,
		// and an unknown name returns 0. OnLoadSocres refills slot 1 from saved data and gives 0
		// for a name never saved.
		ScoreSystem score = Player.instance.GetComponent<ScoreSystem>();
		Assert.Equal(1, score.ObjectCollect("Score", false));
		Assert.Equal(4, score.ObjectCollect("Chocklate", true, 4));
		Assert.Equal(0, score.ObjectCollect("Missing", true));
		Assert.False(PlayerPrefs.HasKey("Score"));
		Assert.Equal(4, PlayerPrefs.GetFloat("Chocklate"));
		score.MultipleScore[1] = 0;
		Assert.Equal(new float[] { 4, 0 }, score.OnLoadSocres("Chocklate", "Unknown"));
		Assert.Equal(4, score.MultipleScore[1]);
	}
}
