/*
 * Tests for the launch settings, the menu buttons, the background, music, graphics quality, the
 * frame-rate cap and the cursor lock, all driven through the test Engine. Each test first starts
 * from a fresh state with Engine.Reset or Play.Quiet. It then sets input, platform or PlayerPrefs,
 * advances frames with Engine.Step or Engine.Run, and checks what was drawn (Engine.Draws), logged
 * (Engine.Log) or stored. PlayerPrefs are not cleared between Launch calls within one test, and
 * that is how a first launch is told apart from later ones.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	/// <summary>
	/// Adds a fresh start_variable_s each time it is called, so every call acts as one more game
	/// launch against whatever PlayerPrefs the earlier calls left behind.
	/// </summary>
	static GameObject Launch() => new GameObject("start_variable").AddComponent<start_variable_s>().gameObject;

	[Fact]
	public void TheFirstLaunchSeedsTheDefaultsAndGoesFullscreenAt1280x720()
	{
		Play.Quiet();
		// The flag written on the first launch; the next test clears it through the key
		// combination and expects the defaults to be seeded again.
		Assert.Equal("1", PlayerPrefs.GetString("second_launch"));
		// The method group PlayerPrefs.GetInt reads each key in order, so the expected array lines
		// up with the key names.
		Assert.Equal(new[] { 1, 1, 4, 1 }, new[] { "sound", "music", "graphic_level", "screen" }.Select(PlayerPrefs.GetInt));
		Assert.Equal(new[] { 0.5f, 1f, 0.3f }, new[] { "mouse_value", "graph_value", "resolution" }.Select(PlayerPrefs.GetFloat));
		Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
	}

	[Fact]
	public void LaterLaunchesKeepThePreferencesAndTakeTheResolutionFromThem()
	{
		// Here the launches run without building the arena, so the only prefs are those the first
		// Launch seeds.
		Engine.Reset();
		Launch();
		PlayerPrefs.SetInt("music", 0);
		PlayerPrefs.SetFloat("resolution", 1);
		Launch();
		Assert.Equal(0, PlayerPrefs.GetInt("music"));
		// A stored resolution of 1 gives 1920 x 1200, 0 gives 800 x 600, and the default 0.3 gives
		// 1280 x 720 (see the first test).
		Assert.Equal((1920, 1200, true), (Screen.width, Screen.height, Screen.fullScreen));
		PlayerPrefs.SetFloat("resolution", 0);
		Launch();
		Assert.Equal((800, 600), (Screen.width, Screen.height));
		PlayerPrefs.SetInt("screen", 0);
		Launch();
		// With screen set to 0 the window is expected to be 960 x 540 and not fullscreen, even
		// though resolution is still 0.
		Assert.Equal((960, 540, false), (Screen.width, Screen.height, Screen.fullScreen));

		// C alone changes nothing. Only C held together with DownArrow reports memory_clear and
		// empties second_launch, so the next Launch counts as a first launch again.
		Input.SetKey(KeyCode.C, true);
		Engine.Step();
		Assert.Equal(0, PlayerPrefs.GetInt("screen"));
		Input.SetKey(KeyCode.DownArrow, true);
		Engine.Step();
		Assert.True(Play.Reported("memory_clear"));
		Assert.Equal("", PlayerPrefs.GetString("second_launch"));
		Input.SetKey(KeyCode.C, false);
		Launch();
		Assert.Equal((1, 1280), (PlayerPrefs.GetInt("music"), Screen.width));
	}

	[Fact]
	public void TheBackgroundCoversTheWholeScreen()
	{
		Engine.Reset();
		var image = new Texture2D();
		new GameObject("background").AddComponent<background_drawer_s>().image = image;
		Engine.Step();
		Screen.SetResolution(1600, 900, true);
		Engine.Step();
		// Exactly one draw is expected, and its rect follows the resolution set after the first
		// step, so the background reads the screen size every frame.
		var draw = Engine.Draws.Single();
		Assert.Same(image, draw.texture);
		Assert.Equal(new Rect(0, 0, 1600, 900), draw.rect);
	}

	// A menu button as the menu scene has it: 200 x 80 units anchored 20 units in from the lower
	// right corner, no intro effects.
	const string Layout = "200*80*-220*-100*LowerRight*1*1*1*1*20*MiddleCenter*0*0*0*0*0*1*False*False*False*False*False*False*";

	static button_s Button(string name, string layout)
	{
		var button = new GameObject(name).AddComponent<button_s>();
		button.image1 = new Texture2D();
		button.text = new[] { name };
		button.save_string = layout;
		return button;
	}

	/// <summary>
	/// Picks the button's textured draw and skips its text draw, which has no texture.
	/// </summary>
	static GUIDraw Image(button_s button) => Engine.Draws.Single(d => d.script == button && d.texture != null);

	// The pointer over the middle of a drawn rect (the pointer's y counts from the bottom).
	static Vector3 Over(Rect r) => new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0);

	[Fact]
	public void AMenuButtonLoadsItsLayoutAndALeftClickOnItCallsPress()
	{
		Engine.Reset();
		var button = Button("play", Layout);
		Engine.Run(3);
		// 1024 x 768: a unit is 0.96 pixels.
		Assert.Equal(new Rect(1024 - 211.2f, 768 - 96, 192, 76.8f).ToString(), Image(button).rect.ToString());
		// The middle of the button in pointer coordinates: x = 812.8 + 192 / 2, and y from the
		// bottom = 96 - 76.8 / 2 = 57.6.
		Input.mousePosition = new Vector3(1024 - 211.2f + 96, 96 - 38.4f, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Equal("press play", Engine.Log.Single());

		// A button added with no saved layout yet keeps its defaults and plays none of its intro.
		Engine.Reset();
		button = Button("new", "");
		Engine.Run(3);
		// With an empty layout the matrix stays identity (no scaling or turning), and nothing is
		// logged because no click happens.
		Assert.Equal(Matrix4x4.identity, Image(button).matrix);
		Assert.Empty(Engine.Log);
	}

	[Fact]
	public void AButtonPlaysItsIntroAndGrowsOnHoverAndPress()
	{
		Engine.Reset();
		// Turns the first four intro flags of the layout on and leaves the last two off.
		var button = Button("play", Layout.Replace("False*False*False*False*False*False", "True*True*True*True*False*False"));
		Engine.Run(3);
		var first = Image(button);
		// On the third frame the intro has only just begun: the image is almost transparent and
		// rotated.
		Assert.InRange(first.color.a, 0.01f, 0.1f);
		Assert.NotEqual(0, first.matrix.m01); // turned
		Engine.Run(150);
		var rest = Image(button);
		Assert.Equal(Matrix4x4.identity, rest.matrix);
		Assert.Equal(1024 - 211.2f, rest.rect.x, 1);

		Input.mousePosition = Over(rest.rect);
		Engine.Step();
		// The scale is 1.05 while hovered and 1.1 while pressed, and it falls back to 1 once the
		// pointer leaves. The press is logged once even though the button stays held across steps.
		Assert.Equal(1.05f, Image(button).matrix.m00, 4);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Equal(1.1f, Image(button).matrix.m00, 4);
		Input.mousePosition = Vector3.zero;
		Engine.Step();
		Assert.Equal(1f, Image(button).matrix.m00, 4);
		Assert.Single(Engine.Log, "press play");

		// A stacked button takes clicks only once its row's turn has come.
		Engine.Reset();
		Button("options", "200*80*0*0*MiddleCenter*1*1*1*1*20*MiddleCenter*0*0*0*0*0*1*False*False*False*False*False*True*").vertical_number = 1;
		// 307.2 = 384 - 76.8: the pointer sits one button height below the screen centre, where
		// row 1 of the stack is expected.
		Input.mousePosition = new Vector3(512, 307.2f, 0);
		Engine.Step();
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Empty(Engine.Log);
		Input.SetMouseButton(0, false);
		// Ten frames are expected to be enough for row 1's turn; before that the same click is
		// ignored.
		Engine.Run(10);
		Input.SetMouseButton(0, true);
		Engine.Step();
		Assert.Single(Engine.Log, "press options");
	}

	[Fact]
	public void OnlyTheWindowsEditorDragsAButtonAndSavesTheLayoutItLoadsFrom()
	{
		Engine.Reset();
		var button = Button("play", Layout);
		Engine.Run(3);
		var at = Image(button).rect;
		Input.mousePosition = Over(at);
		// The right button starts the drag. On the default platform the rect and save_string must
		// stay unchanged.
		Input.SetMouseButton(1, true);
		Engine.Step();
		Input.mousePosition = new Vector3(300, 500, 0);
		Engine.Run(2);
		Assert.Equal(at, Image(button).rect);
		Assert.Equal(Layout, button.save_string);

		Application.platform = RuntimePlatform.WindowsEditor;
		Input.mousePosition = Over(at);
		// The right button is still held from before, so on the editor platform the button now
		// follows the pointer and its centre lands at (300, 500).
		Engine.Step();
		Input.mousePosition = new Vector3(300, 500, 0);
		Engine.Run(2);
		Assert.Equal(300, Over(Image(button).rect).x, 3);
		Assert.Equal(500, Over(Image(button).rect).y, 3);
		Input.SetMouseButton(1, false);
		// A new button loaded from the rewritten save_string must sit exactly where the dragged
		// one ended, so the saved layout round-trips.
		var copy = Button("copy", button.save_string);
		Engine.Run(3);
		Assert.Equal(Image(button).rect, Image(copy).rect);
		Input.SetMouseButton(1, true);

		// A stacked button cannot be dragged: the editor says so.
		copy.vertical_number = 1;
		// One button height (76.8) below the drag point, where the copy now sits as row 1, so the
		// drag attempt hits it and is refused.
		Input.mousePosition = new Vector3(300, 500 - 76.8f, 0);
		Engine.Run(2);
		Assert.True(Play.Reported("Edit not allowed!"));

		// Whatever the machine's culture, the layout is read and written with a decimal point.
		Engine.Reset();
		Application.platform = RuntimePlatform.WindowsEditor;
		// The sixth layout field is the text colour's red, so 0.5 must come back as 0.5 under a
		// culture with a decimal comma and be written back unchanged.
		var half = Layout.Replace("LowerRight*1*", "LowerRight*0.5*");
		Play.InGerman(() => { copy = Button("half", half); Engine.Run(3); });
		Assert.Equal(0.5f, Engine.Draws.Last(d => d.script == copy && d.text != null).style.normal.textColor.r);
		Assert.Equal(half, copy.save_string);
	}

	[Fact]
	public void TheGameMusicIsARandomTrackThatIsFollowedByAnotherAndObeysTheSetting()
	{
		var arena = Play.Quiet();
		var music = GameObject.Find("music_controller").GetComponent<AudioSource>();
		Engine.Step();
		Assert.Contains(music.clip.name, new[] { "mus1", "mus2", "mus3" });
		Assert.True(music.isPlaying);
		Assert.False(music.loop);
		// Stopping playback stands in for the end of a track; the next step is expected to start
		// another one.
		music.Stop(); // the track is over
		Engine.Step();
		Assert.True(music.isPlaying);

		PlayerPrefs.SetInt("music", 0);
		music.gameObject.SendMessage("update_settings");
		Engine.Run(2);
		Assert.False(music.isPlaying);
		PlayerPrefs.SetInt("music", 1);
		music.gameObject.SendMessage("update_settings");
		// No step is needed here: update_settings restarts playback right away, while turning
		// music off only shows after frames run.
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void TheMenuLoopsItsOwnClipAndMusicOffStaysSilent()
	{
		Play.Quiet();
		// On the menu scene the controller picks mus_menu and loops it, unlike the single in-game
		// tracks.
		Application.SetLoadedLevel("scene_menu");
		var music = GameObject.Find("music_controller").GetComponent<AudioSource>();
		Engine.Step();
		Assert.Equal(("mus_menu", true, true), (music.clip.name, music.loop, music.isPlaying));

		Play.Quiet();
		// Music is turned off before the controller's first step, so it must never start.
		PlayerPrefs.SetInt("music", 0);
		music = GameObject.Find("music_controller").GetComponent<AudioSource>();
		Engine.Run(2);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void GraphicLevelOneTurnsCamera2OffAndLevelThreeBackOn()
	{
		var arena = Play.Quiet();
		PlayerPrefs.SetInt("graphic_level", 1);
		Engine.Step();
		var camera2 = arena.camera2.GetComponent<Camera>();
		Assert.False(camera2.enabled);
		PlayerPrefs.SetInt("graphic_level", 3);
		// update_by_options applies the level at once. Level 3 turns camera2 back on, passes 3 to
		// weapon_anim_s and sets quality level 1.
		GameObject.Find("quality_controller").SendMessage("update_by_options");
		Assert.True(camera2.enabled);
		Assert.Equal(3, arena.weapon_box.GetComponent<weapon_anim_s>().graphic_level);
		Assert.Equal(1, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void OnlyLevelFourKeepsTheFogAndLevelsOutsideOneToFourChangeNothing()
	{
		var arena = Play.Quiet();
		var fog = GameObject.Find("fog_effect").GetComponent<ParticleEmitter>();
		var quality = GameObject.Find("quality_controller");
		Engine.Step();
		// The default graphic_level 4 keeps the fog emitting at quality level 0.
		Assert.Equal((true, 0), (fog.emit, QualitySettings.GetQualityLevel()));
		PlayerPrefs.SetInt("graphic_level", 2);
		quality.SendMessage("update_by_options");
		Assert.Equal((false, 2), (fog.emit, QualitySettings.GetQualityLevel()));
		Assert.Equal(2, arena.weapon_box.GetComponent<weapon_anim_s>().graphic_level);
		PlayerPrefs.SetInt("graphic_level", 4);
		quality.SendMessage("update_by_options");
		Assert.Equal((true, 0), (fog.emit, QualitySettings.GetQualityLevel()));
		PlayerPrefs.SetInt("graphic_level", 5);
		quality.SendMessage("update_by_options");
		// Level 5 is outside 1 to 4, so weapon_anim_s keeps 4 and the quality stays 0, while the
		// stored pref is left as 5.
		Assert.Equal((4, 0), (arena.weapon_box.GetComponent<weapon_anim_s>().graphic_level, QualitySettings.GetQualityLevel()));
		Assert.Equal(5, PlayerPrefs.GetInt("graphic_level"));
	}

	[Fact]
	public void TheFrameRateIsCappedAt60AndTheFramesOfEachSecondAreCounted()
	{
		Play.Quiet();
		Engine.Run(200);
		Assert.Equal(60, Application.targetFrameRate);
		// fps is private, so it is read by reflection. After 200 steps it must hold 50, the frames
		// counted in one second of steps.
		var fps = typeof(fps_s).GetField("fps", BindingFlags.Instance | BindingFlags.NonPublic);
		Assert.Equal(50f, fps.GetValue(GameObject.Find("fps").GetComponent<fps_s>()));
	}

	/// <summary>
	/// Null when cursor_lock draws no text this frame, as while paused.
	/// </summary>
	static string Hint() => Engine.Draws.SingleOrDefault(d => d.script is cursor_lock)?.text;

	[Fact]
	public void AMiddleClickLocksAndUnlocksTheCursorAndTheHintFollows()
	{
		Play.Quiet();
		Engine.Step();
		Assert.Equal("Press L to LOCK Cursor", Hint());
		Input.SetMouseButton(2, true);
		Engine.Step();
		Assert.Equal((CursorLockMode.Locked, "Press L to UNLOCK Cursor"), (Cursor.lockState, Hint()));
		Engine.Step();
		// Holding the middle button does not toggle again; the button must be released and pressed
		// anew.
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Input.SetMouseButton(2, false);
		Input.SetMouseButton(2, true);
		Engine.Step();
		Assert.Equal((CursorLockMode.None, "Press L to LOCK Cursor"), (Cursor.lockState, Hint()));
	}

	[Fact]
	public void PauseAndDeathUnlockTheCursor()
	{
		var arena = Play.Quiet();
		Engine.Step();
		Cursor.lockState = CursorLockMode.Locked;
		Time.timeScale = 0;
		Engine.Step();
		// While timeScale is 0 the cursor is freed, no hint is drawn, and a middle click has no
		// effect.
		Assert.Equal((CursorLockMode.None, null), (Cursor.lockState, Hint()));
		Input.SetMouseButton(2, true);
		Engine.Step();
		Assert.Equal(CursorLockMode.None, Cursor.lockState);
		Time.timeScale = 1;
		Engine.Step();
		Assert.Equal("Press L to LOCK Cursor", Hint());

		Cursor.lockState = CursorLockMode.Locked;
		Engine.Step();
		// Lethal damage to the player must free a locked cursor and bring the lock hint back.
		arena.gg.SendMessage("get_damage", 100);
		Engine.Step();
		Assert.Equal((CursorLockMode.None, "Press L to LOCK Cursor"), (Cursor.lockState, Hint()));
	}
}
