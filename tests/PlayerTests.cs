/*
 * Tests for the player: movement, sprinting and stamina, throws, mouse look, camera quake and head
 * bob, death, and the HUD parts (crosshair, blood flash, stamina bar, HP box, ammo gauges, restore
 * text and the boss timer). Each test builds a quiet arena through Play.Quiet, sets keys, axes,
 * fields or messages, and steps the Engine. It then checks body velocity, camera transforms,
 * PlayerPrefs-driven behaviour, or the draws each HUD script makes. Several HUD tests also check
 * that a save_string layout is read and written back unchanged under a German culture.
 */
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
		// Fifty steps at walking speed 5 are expected to cover about 5 units. After W is released
		// the body slides a little further, then stops.
		Assert.InRange(moved, 4.5f, 5.1f);
		Input.SetKey("w", false);
		Engine.Run(60);
		Assert.InRange(arena.gg.transform.position.z - start - moved, 0.1f, 1f);
		Assert.InRange(arena.gg.GetComponent<Rigidbody>().velocity.magnitude, 0, 0.01f);
	}

	static Vector3 Velocity(Arena arena) => arena.gg.GetComponent<Rigidbody>().velocity;

	[Fact]
	public void ShiftSprintsUntilTheStaminaRunsOutAndDiagonalsAreSlower()
	{
		var arena = Play.Quiet();
		var stamina = arena.gui.GetComponent<gui_run_s>();
		Engine.Step();
		// Stamina is nearly empty so the sprint ends within a few steps: each sprinting step takes
		// 0.0015 (0.01 to 0.0085), so it runs out after about six.
		stamina.run = 0.01f;
		Input.SetKey(KeyCode.LeftShift, true);
		Input.SetKey(KeyCode.UpArrow, true);
		Engine.Step();
		Assert.Equal(new Vector3(0, 0, 9), Velocity(arena));
		Assert.Equal(0.0085f, stamina.run, 5);
		// Bounded at ten steps so the test cannot hang if stamina never reaches zero.
		for (int i = 0; i < 10 && stamina.run > 0; i++) Engine.Step();
		Engine.Step();
		Assert.Equal(new Vector3(0, 0, 5), Velocity(arena));

		Input.SetKey(KeyCode.LeftShift, false);
		Input.SetKey(KeyCode.UpArrow, false);
		Input.SetKey("s", true);
		Input.SetKey("a", true);
		Engine.Step();
		// Diagonal speed is divided by 1.5, giving a magnitude of about 4.71 instead of 5.
		Assert.Equal(new Vector3(-5, 0, -5) / 1.5f, Velocity(arena));
	}

	[Fact]
	public void AThrowPushesThePlayerAndShockIgnoresTheKeysForItsSteps()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Step();
		gg.set_throw(new Vector3(10, 0, 0), 0.1f, 5);
		Input.SetKey("w", true);
		Engine.Step();
		// The throw loses a tenth per step (10 to 9), and W is ignored: z stays 0.
		Assert.Equal(new Vector3(9, 0, 0), Velocity(arena));
		Engine.Run(4);
		Assert.Equal(0, Velocity(arena).z);
		Engine.Step();
		// W takes effect again on the sixth step, and by then x has decayed to 10 * 0.9^6.
		Assert.Equal(5, Velocity(arena).z);
		Assert.Equal(10 * System.Math.Pow(0.9, 6), Velocity(arena).x, 4);
	}

	[Fact]
	public void TheMouseTurnsTheViewWithThePitchClampedAndTheSavedSensitivity()
	{
		var arena = Play.Quiet();
		var camera = arena.camera.transform;
		Input.SetAxis("Mouse X", 10);
		Input.SetAxis("Mouse Y", 100);
		Engine.Step();
		// With the default mouse_value 0.5, a large upward Mouse Y is clamped to a pitch of 300
		// (-60) degrees, and Mouse X 10 gives a yaw of 30.
		Assert.Equal(new Vector3(300, 30, 0), camera.rotation.eulerAngles);
		Assert.Equal(30, arena.gg.GetComponent<gg_s>().rot_obj.transform.rotation.eulerAngles.y, 3);
		// The camera follows the body at 0.3 units above its position.
		Assert.Equal(arena.gg.transform.position + new Vector3(0, 0.3f, 0), camera.position);

		PlayerPrefs.SetFloat("mouse_value", 1);
		arena.gg.SendMessage("update_settings");
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", -30);
		Engine.Step();
		Assert.Equal(new Vector3(60, 60, 0), camera.rotation.eulerAngles);
		// Past 90 degrees of pitch the body still faces the way the view does.
		Engine.Step();
		Assert.Equal(60, arena.gg.GetComponent<gg_s>().rot_obj.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void AQuakeShakesTheCameraAndWalkingBobsIt()
	{
		var arena = Play.Quiet();
		var camera = arena.camera.transform;
		float Offset() => (camera.position - arena.gg.transform.position - new Vector3(0, 0.3f, 0)).magnitude;
		Engine.Step();
		arena.gg.SendMessage("camera_quake", 1f);
		Engine.Step();
		// The quake offsets the camera from its rest point, and the step after adds roll; 150
		// steps later it is back within 1e-4.
		Assert.InRange(Offset(), 0.05f, 2);
		Engine.Step();
		Assert.NotEqual(0, camera.rotation.eulerAngles.z);
		Engine.Run(150);
		Assert.InRange(Offset(), 0, 1e-4f);

		Input.SetKey("d", true);
		var heights = Enumerable.Range(0, 30).Select(_ => { Engine.Step(); return camera.position.y - arena.gg.transform.position.y; }).ToList();
		// Strafing makes the camera height vary by 0.05 to 0.2 over 30 steps. Once the key is
		// released the height holds still.
		Assert.InRange(heights.Max() - heights.Min(), 0.05f, 0.2f);
		Input.SetKey("d", false);
		Engine.Step();
		float rest = camera.position.y;
		Engine.Run(5);
		Assert.Equal(rest, camera.position.y);
	}

	[Fact]
	public void LethalDamageKillsThePlayerAndStep100BringsTheEndScreen()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Step();
		arena.gg.SendMessage("get_damage", 30);
		Engine.Step();
		Assert.Equal(70, gg.hp);
		// A damage hit that leaves the player alive also tilts the camera.
		Assert.NotEqual(Quaternion.identity, arena.camera.transform.rotation);
		arena.gg.SendMessage("get_damage", 80);
		arena.gg.SendMessage("get_damage", 10);
		// hp stops at 0 instead of going below it. The second lethal hit spawns no second death
		// sound, and dead is 1.
		Assert.Equal((0f, 1, 1), (gg.hp, gg.dead, Play.Count("sound_dead(Clone)")));
		Engine.Run(99);
		Assert.Equal(0.505f, AudioListener.volume, 3);
		Assert.NotNull(GameObject.Find("weapon_ico"));
		Assert.Equal(0, Play.Count("end_gui(Clone)"));
		Engine.Step();
		// The weapon icon is removed exactly on the hundredth step after death, and the end-screen
		// background is drawn full width on the next one.
		Assert.Null(GameObject.Find("weapon_ico"));
		Engine.Step();
		Assert.Contains(Engine.Draws, d => d.script is background_drawer_s && d.texture.name == "end_screen" && d.rect.width == Screen.width);
		Engine.Run(300);
		// Volume keeps falling after death toward about 0.1, and end_gui is spawned once.
		Assert.InRange(AudioListener.volume, 0.09f, 0.1f);
		Assert.Equal(1, Play.Count("end_gui(Clone)"));
	}

	[Fact]
	public void WithSoundSetToZeroTheDeathIsSilent()
	{
		var arena = Play.Quiet();
		Engine.Step();
		PlayerPrefs.SetInt("sound", 0);
		arena.gg.SendMessage("update_settings");
		arena.gg.SendMessage("get_damage", 100);
		Assert.Equal(1, arena.gg.GetComponent<gg_s>().dead);
		// With sound at 0 (read through update_settings), death spawns no sound object.
		Assert.Equal(0, Play.Count("sound_dead(Clone)"));
	}

	static GUIDraw Cross() => Engine.Draws.SingleOrDefault(d => d.texture?.name == "cross");
	static GUIDraw Blood() => Engine.Draws.Single(d => d.texture?.name == "blood_screen");

	[Fact]
	public void AShotWidensTheCrosshairByItsRecoilUpTo1Point5AndItShrinksBack()
	{
		var arena = Play.Quiet();
		Input.SetMouseButton(0, true);
		Engine.Run(20);
		// Holding fire for 20 steps spends only one of the 300 rounds of slot 0.
		Assert.Equal(299, arena.gg.GetComponent<gg_s>().ammo[0]);
		Assert.Equal(1.12f, Cross().matrix.m00, 4);
		Assert.Equal(Screen.height * 0.1f, Cross().rect.width);
		Input.SetMouseButton(0, false);
		arena.gui.SendMessage("add_recoil", 0.3f);
		arena.gui.SendMessage("add_recoil", 0.3f);
		Engine.Step();
		// Two recoils of 0.3 push the scale to 1.47 after one step; title and 1.5 give the upper
		// bound.
		Assert.Equal(1.47f, Cross().matrix.m00, 4);
		Engine.Run(40);
		// Forty steps without recoil bring the crosshair back to scale 1.
		Assert.Equal(1f, Cross().matrix.m00);
	}

	[Fact]
	public void AnyHpDropFlashesBloodAndShakesTheViewUntilDeathDimsIt()
	{
		var arena = Play.Quiet();
		var camera = arena.camera.transform;
		Engine.Step();
		Assert.InRange(Blood().color.a, -0.01f, 0);
		arena.gg.SendMessage("get_damage", 1);
		Engine.Step();
		// Any hp drop sets the blood alpha to 0.95 for the next frame. It fades back to about 0
		// within 20 steps.
		Assert.Equal(0.95f, Blood().color.a, 4);
		Engine.Step();
		Assert.NotEqual(arena.gg.transform.position.y + 0.3f, camera.position.y);
		Engine.Run(19);
		Assert.InRange(Blood().color.a, -0.01f, 0);
		arena.gg.SendMessage("get_damage", 99);
		Engine.Run(5);
		// Once dead, the blood stays at 0.2 and the crosshair is no longer drawn.
		Assert.Equal(0.2f, Blood().color.a);
		Assert.Null(Cross());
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
		// m03 = 512 * 0.5 on a 1024-wide screen: the x scaling of run keeps the bar centred on the
		// screen.
		Assert.Equal(Screen.width / 2 * 0.5f, bar.matrix.m03, 0);
		Assert.Equal(0.5f, bar.color.a, 3);
	}

	[Fact]
	public void StaminaRefillsBelowOneThenTheBarFadesAndDeathHidesIt()
	{
		var arena = Play.Quiet();
		var stamina = arena.gui.GetComponent<gui_run_s>();
		GUIDraw Bar() => Engine.Draws.SingleOrDefault(d => d.script is gui_run_s);
		Engine.Step();
		stamina.run = 0.999f;
		Engine.Step();
		// Refill adds 0.0005 per step below 1 (0.999, then 0.9995, then 1) and stops at 1.
		Assert.Equal(0.9995f, stamina.run, 5);
		Engine.Step();
		Assert.Equal(1, stamina.run, 5);
		Assert.Equal(0.5f, Bar().color.a);
		Engine.Run(2);
		// At full stamina the alpha drops by 0.05 per step, from 0.5 to 0.4 in two steps.
		Assert.Equal(0.4f, Bar().color.a, 4);
		arena.gg.SendMessage("get_damage", 100);
		Engine.Step();
		Assert.Null(Bar());
	}

	static GUIDraw[] Hp() => Engine.Draws.Where(d => d.script is gui_hp_s).ToArray();

	[Fact]
	public void TheHpBoxShowsRoundedHpAtTheLowerLeftUntilDeath()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Run(3);
		// Two draws: the shadow first, then the label, both with the same text.
		Assert.Equal(new[] { "HP: 100", "HP: 100" }, Hp().Select(d => d.text));
		gg.hp = 57.6f;
		Engine.Step();
		var label = Hp().Last();
		// 57.6 is rounded to 58 for display.
		Assert.Equal("HP: 58", label.text);
		Assert.Equal(new Rect(0, 630, 270, 90).ToString(), label.rect.ToString());
		Assert.Equal(0.9f, label.matrix.m00, 4);
		gg.hp = 1;
		arena.gg.SendMessage("get_damage", 1);
		Engine.Step();
		Assert.Empty(Hp());
	}

	[Fact]
	public void TheHpBoxLoadsItsLayoutFromSaveStringAndSlidesIn()
	{
		var arena = Play.Quiet();
		var hp = arena.gui.GetComponent<gui_hp_s>();
		// Fields six to nine are the text colour (1, 0, 0, 1), then font size 30 and MiddleLeft
		// alignment, as the asserts below check.
		hp.save_string = "200*50*20*-70*LowerLeft*1*0*0*1*30*MiddleLeft*4*0*0*0*0*1*False*True*False*True*False*False*1*1*3*3*";
		Engine.Run(3);
		var first = Hp().Last();
		// On the third frame the box is still off screen to the left and enlarged; 200 steps later
		// it has settled.
		Assert.InRange(first.rect.x, -230, -100);
		Assert.InRange(first.matrix.m00, 1.5f, 1.9f);
		Engine.Run(200);
		var label = Hp().Last();
		Assert.Equal(new Rect(18, 657, 180, 45).ToString(), label.rect.ToString());
		Assert.Equal(0.9f, label.matrix.m00, 4);
		Assert.Equal((30, TextAnchor.MiddleLeft, new Color(1, 0, 0, 1)), (label.style.fontSize, label.style.alignment, label.style.normal.textColor));
		// The shadow draw carries the content offset.
		Assert.Equal(new Vector2(7, 3), Hp()[0].style.contentOffset);
		// The editor writes the layout with a decimal point whatever the machine's culture.
		Application.platform = RuntimePlatform.WindowsEditor;
		hp.color_text.g = 0.5f;
		Play.InGerman(Engine.Step);
		// Only the green field changes, and it is written as 0.5 even under the German culture.
		Assert.StartsWith("200*50*20*-70*LowerLeft*1*0.5*0*1*", hp.save_string);
	}

	[Fact]
	public void TheAmmoGaugesShowTheirShareOfAmmoInThreeSlots()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Step();
		gg.ammo[0] = 150;
		gg.ammo[1] = 0;
		gg.ammo[4] = 9;
		Engine.Step();
		var fills = Engine.Draws.Where(d => d.texture?.name.Contains("_scale") == true).ToArray();
		// Slot 0 at 150 shows scale8 and slot 1 at 0 shows scale0; slot 4 at 9 is shown in the
		// third gauge as scale14.
		Assert.Equal(new[] { "machinegun_scale8", "acidgun_scale0", "bombgun_scale14" }, fills.Select(d => d.texture.name));
		float side = Screen.height * 0.12f;
		// Gauges are squares of 0.12 of the screen height, placed at 0.1, 1.1 and 2.1 sides from
		// the left and a tenth of a side from the top.
		Assert.Equal(new[] { 0.1f, 1.1f, 2.1f }.Select(s => new Rect(s * side, side / 10, side, side).ToString()), fills.Select(d => d.rect.ToString()));
		var icon = Engine.Draws.Where(d => d.script is bombgun_ico_s).Select(d => d.texture.name);
		// Draw order for an icon: back, fill, frame, then the weapon image.
		Assert.Equal(new[] { "ico_back", "bombgun_scale14", "ico_frame", "bombgun" }, icon);
	}

	[Fact]
	public void TheRestoreTextShowsAtARestorePointAndFadesOnceThePlayerLeaves()
	{
		var arena = Play.Quiet();
		Play.Spawn(arena.restore_point, 0, 0.1f, -5);
		Engine.Run(4);
		Assert.Equal(1, Play.Count("restore_text(Clone)"));
		Assert.Equal("Restoring...", Play.RestoreText()?.text);
		arena.gg.transform.position = new Vector3(0, 1, 5);
		Engine.Run(2);
		// Two steps after the player leaves, the text is fading; 30 steps later its clone is
		// destroyed.
		Assert.InRange(Play.RestoreText().color.a, 0.9f, 0.99f);
		Engine.Run(30);
		Assert.Equal(0, Play.Count("restore_text(Clone)"));
		Assert.Null(Play.RestoreText());

		// A saved layout is read and written with a decimal point whatever the machine's culture.
		arena.restore_text.GetComponent<restore_text_s>().save_string = HalfRedShadow;
		// OSXEditor is an editor platform too, so the layout is written back.
		Application.platform = RuntimePlatform.OSXEditor;
		arena.gg.transform.position = new Vector3(0, 1, -5);
		Play.InGerman(() => Engine.Run(4));
		// The first text draw is the shadow, whose red is the 0.5 in HalfRedShadow.
		Assert.Equal(0.5f, Play.RestoreText().style.normal.textColor.r);
		Assert.Equal(HalfRedShadow, GameObject.Find("restore_text(Clone)").GetComponent<restore_text_s>().save_string);
	}

	// A text layout whose shadow is half red.
	const string HalfRedShadow = "300*100*0*-120*LowerCenter*1*1*1*1*25*MiddleCenter*0*0*0.5*0*0*1*False*False*False*False*False*False*1*1*2*2*";

	[Fact]
	public void TheRestoreTextGoesWhenTheLastRestorePointIsGone()
	{
		var arena = Play.Quiet();
		var point = Play.Spawn(arena.restore_point, 0, 0.1f, -5);
		Engine.Run(4);
		// Removing the only point must remove the text within 40 steps even though the player
		// never moved.
		Object.Destroy(point);
		Engine.Run(40);
		Assert.Equal(0, Play.Count("restore_text(Clone)"));
	}

	static string BossTime() => Engine.Draws.LastOrDefault(d => d.script is boss_time_s)?.text;

	[Fact]
	public void TheBossTimerCountsDownToTheBossAndResetTimeRestartsIt()
	{
		var arena = Play.Quiet();
		Engine.Run(3);
		// The first second of steps shows 100, and after 33 steps it shows 99.
		Assert.Equal("Boss Time: 100", BossTime());
		Engine.Run(30);
		Assert.Equal("Boss Time: 99", BossTime());
		Engine.Run(2960);
		Assert.Equal("Boss Time: 1", BossTime());
		arena.enemy_controller.SetActive(true);
		Engine.Run(6);
		// Counting from the build, the boss appears on step 3000 (3 + 30 + 2960 + 6 + 1) and not
		// on the step before.
		Assert.Equal(0, Play.Count("boss(Clone)"));
		Engine.Step();
		Assert.Equal((1, 1), (Play.Count("boss(Clone)"), Play.Count("boss_arrived(Clone)")));
		// Once the boss is spawned, the timer draws no text until reset_time restarts it at 100.
		Assert.Null(BossTime());
		arena.boss_time.SendMessage("reset_time");
		Engine.Step();
		Assert.Equal("Boss Time: 100", BossTime());
		Assert.False(Play.Reported("Error"));

		// Its saved layout, too, is read and written with a decimal point in any culture.
		var timer = Play.Quiet().boss_time.GetComponent<boss_time_s>();
		timer.save_string = HalfRedShadow;
		Application.platform = RuntimePlatform.WindowsEditor;
		Play.InGerman(() => Engine.Run(3));
		Assert.Equal(0.5f, Engine.Draws.First(d => d.script == timer && d.text != null).style.normal.textColor.r);
		Assert.Equal(HalfRedShadow, timer.save_string);
	}
}
