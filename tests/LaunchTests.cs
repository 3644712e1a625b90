using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void GraphicLevelOneTurnsCamera2OffAndLevelThreeBackOn()
	{
		var arena = Play.Quiet();
		PlayerPrefs.SetInt("graphic_level", 1);
		Engine.Step();
		var camera2 = arena.camera2.GetComponent<Camera>();
		Assert.False(camera2.enabled);
		PlayerPrefs.SetInt("graphic_level", 3);
		GameObject.Find("quality_controller").SendMessage("update_by_options");
		Assert.True(camera2.enabled);
		Assert.Equal(3, arena.weapon_box.GetComponent<weapon_anim_s>().graphic_level);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}
}
