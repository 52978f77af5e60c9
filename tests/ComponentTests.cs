/*
 * Loads the level through Play.Load, advances it with Engine.Frame or Engine.Run, then checks the
 * camera size, the background's sorting, the background scroll and the camera shake.
 */
using UnityEngine;
using Xunit;

// ScaleWidthCamera, SetSortingOrder and CameraShake in the level; the round and menu
// tests load and reload through SceneFadeInOut.
public class ComponentTests {
	[Fact]
	public void ScaleWidthCameraKeepsTheViewWidthForAnyScreen() {
		Play.Load();
		Assert.Equal(5.69f, Camera.main.orthographicSize, 3);
		Screen.SetResolution(1080, 2400, true);
		try {
			Engine.Frame();
			// 2400/1920 is 1.25, and 5.69 × 1.25 ≈ 7.11, so the orthographic size grows with the
			// height-to-width ratio while the visible width stays the same.
			Assert.Equal(7.11f, Camera.main.orthographicSize, 3);
		} finally {
			// Screen is static, so the 1080×1920 default is put back even when an assertion fails;
			// otherwise the tests that follow would start with the tall screen.
			Screen.SetResolution(1080, 1920, true);
		}
	}

	[Fact]
	public void SetSortingOrderPutsTheBackgroundBehind() {
		Play.Load();
		Renderer back = Camera.main.transform.FindChild("VillageMode").FindChild("AllBGs").FindChild("Back1").GetComponent<Renderer>();
		Assert.Equal(-10, back.sortingOrder);
		Assert.Equal("Default", back.sortingLayerName);
	}

	[Fact]
	public void ABackgroundRightOfTheOriginScrollsTheWholeStep() {
		Transform backGrounds = null;
		Play.Load(1, null, () => {
			backGrounds = Camera.main.transform.FindChild(PlatFormGenerate.instance.backMode.ToString()).FindChild("AllBGs");
			backGrounds.localPosition = new Vector3(0.5f, 0, 0);
		});
		ScrollingBackGround scrolling = backGrounds.GetComponent<ScrollingBackGround>();
		Player.instance.gameState = Player.GameState.Playing;
		scrolling.MoveBackGround = true;
		Engine.Run(3);
		Assert.False(scrolling.MoveBackGround);
		Assert.InRange(backGrounds.localPosition.x, 3.9f, 4.05f);
	}

	[Fact]
	public void CameraShakeShakesThenPutsTheCameraBackAndStops() {
		Play.Load();
		Transform camera = Camera.main.transform;
		Vector3 stood = camera.position;
		CameraShake shake = camera.GetComponent<CameraShake>();
		shake.enabled = true;
		Engine.Run(0.1f);
		Assert.NotEqual(stood, camera.position);
		Engine.Run(0.5f);
		// An exact match is expected, so the shake must restore the stored position rather than
		// drift back near it.
		Assert.Equal(stood, camera.position);
		Assert.False(shake.enabled);
	}
}
