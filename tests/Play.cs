using System.Globalization;
using System.Linq;
using UnityEngine;

// Test helpers on top of the example's arena.
static class Play
{
	// The example's scene with nothing spawned on timers: no regular enemies, no restore points.
	public static Arena Quiet()
	{
		Engine.Reset();
		Random.InitState(7);
		var arena = Arena.Build();
		arena.enemy_controller.SetActive(false);
		arena.restore_point_controller.SetActive(false);
		return arena;
	}

	public static GameObject Spawn(GameObject prefab, float x, float y, float z) =>
		Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);

	public static int Count(string name) => GameObject.FindObjectsOfType<Transform>().Count(t => t.name == name);

	public static GUIDraw RestoreText() => Engine.Draws.FirstOrDefault(d => d.script is restore_text_s && d.text != null);

	public static bool Reported(string text) => Engine.Log.Any(l => l.Contains(text));

	// Runs steps on a machine whose culture writes a decimal comma.
	public static void InGerman(System.Action steps)
	{
		var was = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try { steps(); }
		finally { CultureInfo.CurrentCulture = was; }
	}
}
