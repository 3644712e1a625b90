using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
	[Fact]
	public void TheBodyMovesForwardWhileWIsHeld()
	{
		var arena = Play.Quiet();
		Engine.Run(2);
		float start = arena.gg.transform.position.z;
		Input.SetKey("w", true);
		Engine.Run(50);
		float moved = arena.gg.transform.position.z - start;
		Assert.InRange(moved, 4.5f, 5.1f);
		Input.SetKey("w", false);
		Engine.Run(60);
		Assert.InRange(arena.gg.transform.position.z - start - moved, 0.1f, 1f);
		Assert.InRange(arena.gg.GetComponent<Rigidbody>().velocity.magnitude, 0, 0.01f);
	}

	[Fact]
	public void TheStaminaBarIsDrawnScaledByRun()
	{
		var arena = Play.Quiet();
		Engine.Step();
		arena.gui.GetComponent<gui_run_s>().run = 0.5f;
		Engine.Step();
		var bar = Engine.Draws.Single(d => d.script is gui_run_s);
		Assert.Equal(Screen.height * 0.4f, bar.rect.width, 3);
		Assert.Equal(0.5f, bar.matrix.m00, 2);
		Assert.Equal(Screen.width / 2 * 0.5f, bar.matrix.m03, 0);
		Assert.Equal(0.5f, bar.color.a, 3);
	}
}
