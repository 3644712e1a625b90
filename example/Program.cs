// The start: loads the game scene as the engine would, then plays it with scripted input (walk
// and look, fire at the nearest enemy with the machine gun, the acid gun and the bomb gun, stand
// at restore points) and prints a status line every 100 frames.
// Usage: dotnet run --project example [frames]
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	public static int Main(string[] args)
	{
		int frames = args.Length > 0 ? int.Parse(args[0]) : 4000;
		Engine.Reset();
		UnityEngine.Random.InitState(1);
		Application.SetLoadedLevel("scene_game");
		var arena = Arena.Build();
		var gg = arena.gg.GetComponent<gg_s>();
		var gui = arena.gui.GetComponent<gui_s>();
		var weapons = arena.weapon_box.GetComponent<weapon_anim_s>();
		var timer = arena.boss_time.GetComponent<boss_time_s>();
		var seen = Roots();
		int f = 0;
		while (f < frames && gg.dead == 0)
		{
			f++;
			Play(f, arena);
			Engine.Step();
			if (f % 100 != 0) continue;
			var now = Roots();
			Console.WriteLine($"frame {f} | hp {gg.hp} | ammo {gg.ammo[0]}/{gg.ammo[1]}/{gg.ammo[4]} | weapon {weapons.current_weapon} | score {gui.score}"
				+ $" | enemies {GameObject.FindGameObjectsWithTag("enemy").Length} | {timer.one_string} | restore points {Object.FindObjectsOfType<restore_point_s>().Length}"
				+ $" | spawned {Count(now.Except(seen))} | destroyed {Count(seen.Except(now))}");
			seen = now;
		}
		Console.WriteLine(gg.dead == 1 ? $"The player died at frame {f}; score {gui.score}." : $"{f} frames ran out; score {gui.score}.");
		foreach (var line in Engine.Log.Where(l => l.StartsWith("Error")).Distinct().Take(10)) Console.WriteLine(line);
		return 0;
	}

	static HashSet<GameObject> Roots() => Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => t.gameObject).ToHashSet();

	static string Count(IEnumerable<GameObject> objects)
	{
		var groups = objects.GroupBy(g => g.name).OrderByDescending(g => g.Count()).Select(g => g.Count() > 1 ? $"{g.Key} x{g.Count()}" : g.Key).ToList();
		return groups.Count == 0 ? "-" : string.Join(", ", groups);
	}

	// The scripted player. Keys 2 and 3 pick the acid gun and the bomb gun for a while, 1 the machine
	// gun again; a restore point is visited when hp or machine gun ammo runs low, and the player
	// fights on while it stands there.
	static void Play(int f, Arena arena)
	{
		var gg = arena.gg.GetComponent<gg_s>();
		Input.SetKey("2", f == 1200);
		Input.SetKey("3", f == 1800);
		Input.SetKey("1", f == 2400);
		Input.SetKey("w", false);
		Input.SetMouseButton(0, false);
		Input.SetAxis("Mouse X", 0);
		Input.SetAxis("Mouse Y", 0);
		if (f < 100)
		{
			Input.SetKey("w", true);
			Input.SetAxis("Mouse X", 0.3f);
			return;
		}
		var here = arena.gg.transform.position;
		var point = Object.FindObjectsOfType<restore_point_s>().OrderBy(p => Vector3.Distance(p.transform.position, here)).FirstOrDefault();
		if (point != null && (gg.hp < 60 || gg.ammo[0] < 100) && Vector3.Distance(point.transform.position, here) > 2)
		{
			Turn(arena, point.transform.position);
			Input.SetKey("w", true);
			return;
		}
		var enemy = GameObject.FindGameObjectsWithTag("enemy").OrderBy(e => Vector3.Distance(e.transform.position, here)).FirstOrDefault();
		if (enemy != null && Turn(arena, enemy.transform.position) < 3) Input.SetMouseButton(0, true);
	}

	// Turns the view toward a point through the mouse axes; returns the angle still to go.
	static float Turn(Arena arena, Vector3 target)
	{
		var cam = arena.camera.transform;
		var to = target - cam.position;
		float yaw = Mathf.Rad2Deg * (float)Math.Atan2(to.x, to.z);
		float pitch = -Mathf.Rad2Deg * (float)Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z));
		var now = cam.rotation.eulerAngles;
		float dyaw = Wrap(yaw - now.y), dpitch = Wrap(pitch - now.x);
		// gg_s multiplies the axes by the saved sensitivity, 6 x 0.5 by default.
		Input.SetAxis("Mouse X", dyaw / 3);
		Input.SetAxis("Mouse Y", -dpitch / 3);
		return Math.Abs(dyaw) + Math.Abs(dpitch);
	}

	static float Wrap(float a) => ((a % 360) + 540) % 360 - 180;
}
