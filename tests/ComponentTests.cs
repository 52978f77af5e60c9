using UnityEngine;
using Xunit;

// Job 20: ScaleWidthCamera, SetSortingOrder, SceneFadeInOut and CameraShake in the level.
public class ComponentTests {
	[Fact]
	public void ScaleWidthCameraKeepsTheViewWidthForAnyScreen() {
		Play.Load();
		Assert.Equal(5.69f, Camera.main.orthographicSize, 3);
		Screen.SetResolution(1080, 2400, true);
		try {
			Engine.Frame();
			Assert.Equal(7.11f, Camera.main.orthographicSize, 3);
		} finally {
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
}
