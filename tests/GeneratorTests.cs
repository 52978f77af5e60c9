/*
 * Builds levels through Play.Load, whose callback sets PlatFormGenerate options, then lands the
 * hero with Play.DropOnNext and checks the score text, the platform queue, positions and
 * colliders.
 */
using UnityEngine;
using Xunit;

// A long run, and the options of PlatFormGenerate.
public class GeneratorTests {
	static PlatFormGenerate Generator { get { return PlatFormGenerate.instance; } }

	[Fact]
	public void ALongRunMovesEverythingBackAndTheVillageScrolls() {
		Play.Load(3);
		Assert.Equal(PlatFormGenerate.BackGroundMode.VillageMode, Generator.backMode);
		Transform backGrounds = Camera.main.transform.FindChild("VillageMode").FindChild("AllBGs");
		Play.StartGame();
		int round = 1;
		// Lands on one platform after another until the log shows Resetting or 20 rounds have
		// passed; round counts the platforms reached, so the score text must equal it.
		while (round < 20 && !Play.Log.ToString().Contains("Resetting")) {
			Play.DropOnNext();
			round++;
		}
		Assert.Equal(round + "", UICalls.instance.scoreText.text);
		float hero = Player.instance.transform.position.x;
		Assert.InRange(hero, -5, 0);
		Assert.InRange(hero, Play.Front.collider2D.bounds.min.x, Play.Front.collider2D.bounds.max.x);
		Assert.True(Generator.XForwardValue < Generator.ReGenerateXPoint);
		Play.DropOnNext();
		Assert.Equal(round + 1 + "", UICalls.instance.scoreText.text);
		Assert.True(backGrounds.localPosition.x < -4);
		Assert.Equal(12.8f, backGrounds.FindChild("Back1").localPosition.x, 3);
	}

	/// <summary>Three platform prefabs, 1, 1.5 and 2 units wide, each with its End trigger.</summary>
	static GameObject[] Prefabs() {
		GameObject holder = new GameObject("Prefabs");
		// The holder is inactive, so the prefabs are not activeInHierarchy and the physics step
		// skips them; their clones have no parent and their own flag is true, so the clones are
		// active.
		holder.SetActive(false);
		Sprite[] sprites = Resources.LoadAll<Sprite>("Village/Village Work");
		GameObject[] prefabs = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			prefabs[i] = new GameObject("P" + (i + 1));
			prefabs[i].transform.parent = holder.transform;
			prefabs[i].transform.localPosition = new Vector3(0, -4, 0);
			prefabs[i].AddComponent<SpriteRenderer>().sprite = sprites[i];
			// The collider goes on after the SpriteRenderer because BoxCollider2D.OnAdded fits the
			// box to the sprite already present.
			prefabs[i].AddComponent<BoxCollider2D>();
			prefabs[i].AddComponent<RampMoveLeft>();
			GameObject end = new GameObject("End");
			end.transform.parent = prefabs[i].transform;
			// Half the sprite width minus 0.15, which is half the trigger's 0.3 width, puts the
			// trigger's right edge on the platform's right edge: a 1-wide sprite gives x 0.35, so
			// the trigger spans 0.2 to 0.5.
			end.transform.localPosition = new Vector3(sprites[i].bounds.size.x / 2 - 0.15f, 1.8f, 0);
			BoxCollider2D trigger = end.AddComponent<BoxCollider2D>();
			trigger.size = new Vector2(0.3f, 0.5f);
			trigger.isTrigger = true;
		}
		return prefabs;
	}

	[Theory]
	[InlineData(PlatFormGenerate.GenerateMode.AscendingSequence, "P1(Clone)", "P2(Clone)", "P3(Clone)")]
	[InlineData(PlatFormGenerate.GenerateMode.DesendingSequence, "P3(Clone)", "P2(Clone)", "P1(Clone)")]
	public void PrefabsAreLaidInSequence(PlatFormGenerate.GenerateMode mode, string first, string second, string third) {
		Play.Load(1, null, () => {
			Generator.generateSystem = PlatFormGenerate.GenerateSystem.UsePrefab;
			Generator.PlatFormPrefabs = Prefabs();
			Generator.generateMode = mode;
		});
		GameObject[] platforms = Generator.WorkingPlatForms.ToArray();
		// Instantiate appends (Clone) to each name, and the queue order must follow the mode.
		Assert.Equal(new[] { first, second, third }, System.Array.ConvertAll(platforms, platform => platform.name));
		Assert.Equal(-4, platforms[0].transform.position.y, 3);
		Play.StartGame();
		Assert.Equal("1", UICalls.instance.scoreText.text);
	}

	[Fact]
	public void RandomOrderKeepsTheChosenPlatformInFront() {
		// The order is random, so one load could pass by chance; five loads make a lucky pass
		// unlikely.
		for (int load = 0; load < 5; load++) {
			Play.Load(1, null, () => {
				Generator.ChangeIndex = true;
				Generator.IndexOfFront = 2;
			});
			Assert.Equal("3", Play.Front.name);
		}
	}

	[Theory]
	[InlineData(PlatFormGenerate.WidthType.Random, 0.4f, 1)]
	[InlineData(PlatFormGenerate.WidthType.None, 1, 1)]
	public void RecycledPlatformsTakeTheirWidth(PlatFormGenerate.WidthType width, float min, float max) {
		Play.Load(1, null, () => Generator.WidthSystem = width);
		GameObject first = Play.Front;
		Play.StartGame();
		Play.DropOnNext();
		Assert.NotSame(first, Play.Front);
		Assert.InRange(first.transform.localScale.x, min, max);
		GameObject[] queue = Generator.WorkingPlatForms.ToArray();
		GameObject before = queue[queue.Length - 2];
		Assert.Same(first, queue[queue.Length - 1]);
		// xVals minus half its width gives the recycled platform's left edge, and xVals plus half
		// its width gives the right edge of the platform before it; their difference must be
		// GapTwoPlatForms.
		float gap = first.GetComponent<RampMoveLeft>().xVals - first.renderer.bounds.size.x / 2 - before.GetComponent<RampMoveLeft>().xVals - before.renderer.bounds.size.x / 2;
		Assert.Equal(Generator.GapTwoPlatForms, gap, 3);
	}

	[Fact]
	public void PlatformsLeftWhereTheyStandAreRecycledToo() {
		Play.Load(1, null, () => Generator.MakeGenerationToThisGameObject = false);
		// Moving the camera far to the right leaves every platform behind it, and the queue must
		// still hold 10 afterwards.
		Camera.main.transform.position = new Vector3(100, 0, -10);
		Engine.Run(0.5f);
		Assert.Equal(10, Generator.WorkingPlatForms.Count);
	}

	[Fact]
	public void PolygonCollidersCarryTheHero() {
		Play.Load(1, null, () => Generator.ColliderSystem = PlatFormGenerate.CollisionType.PolyGonColliderType);
		Assert.NotNull(Play.Front.GetComponent<PolygonCollider2D>());
		Assert.Null(Play.Front.GetComponent<BoxCollider2D>());
		Play.StartGame();
		Play.DropOnNext();
		Assert.Equal("2", UICalls.instance.scoreText.text);
	}
}
