/*
 * Tests enemy spawning, attacks, death and remains. Each test builds an arena with Play.Quiet,
 * spawns enemies or bosses at chosen points, steps the engine and checks spawn frames, player hp,
 * score and leftover objects. Spawned records each new object tagged enemy with the frame in which
 * it first appears; enemies present before the call are never listed. Hits reads the attack clip's
 * phase and playing flag before each step and records any hp drop after it, asserting that each
 * drop came while that clip played.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests
{
	static int Enemies() => GameObject.FindGameObjectsWithTag("enemy").Length;

	// Runs the steps and lists each enemy as it appears: the frame, its name and where it stood.
	static List<(int step, string name, Vector3 at)> Spawned(int steps)
	{
		var seen = new HashSet<GameObject>(GameObject.FindGameObjectsWithTag("enemy"));
		var list = new List<(int, string, Vector3)>();
		for (int i = 0; i < steps; i++)
		{
			Engine.Step();
			foreach (var e in GameObject.FindGameObjectsWithTag("enemy"))
				if (seen.Add(e)) list.Add((Engine.Frame, e.name, e.transform.position));
		}
		return list;
	}

	// Steps while recording each hp drop of the player with the attack clip's phase it came in.
	static List<(float drop, float phase)> Hits(GameObject enemy, string clip, int steps)
	{
		var gg = GameObject.Find("gg").GetComponent<gg_s>();
		// The first Animation found among the enemy's own and child components.
		var anim = (Animation)enemy.GetComponentsInChildren(typeof(Animation))[0];
		var hits = new List<(float, float)>();
		for (int i = 0; i < steps; i++)
		{
			float hp = gg.hp;
			var attack = anim[clip];
			// The position within the current loop of the clip: time 2.6 of a clip of length 2
			// gives 1.3 % 1 = 0.3; it is 0 when there is no such clip.
			float phase = attack == null ? 0 : attack.time / attack.length % 1;
			// Read before the step, since the hit is applied during it.
			bool attacking = anim.IsPlaying(clip);
			Engine.Step();
			if (gg.hp == hp) continue;
			Assert.True(attacking, $"step {i} hp {hp}->{gg.hp}");
			hits.Add((hp - gg.hp, phase));
		}
		return hits;
	}

	[Fact]
	public void TheControllerSpawnsAtCreatePointsOnAShorteningTimerAndTheSpecialEnemyAt500()
	{
		var arena = Play.Quiet();
		arena.enemy_controller.SetActive(true);
		var points = GameObject.FindGameObjectsWithTag("create_point").Select(p => p.transform.position).ToList();
		var spawns = Spawned(600);
		// The gaps between regular spawns shrink by one step each time: 199, 198, then 197, with
		// the special enemy added at 500.
		Assert.Equal(new[] { 1, 200, 398, 500, 595 }, spawns.Select(s => s.step));
		// Each kind stands at a create point's x and z, at its own height.
		var heights = new Dictionary<string, float> { ["enemy1(Clone)"] = 0.43f, ["enemy2(Clone)"] = 0.83f, ["enemy4(Clone)"] = 1, ["enemy3(Clone)"] = 1.5f };
		foreach (var (step, name, p) in spawns)
		{
			Assert.Contains(points, c => c.x == p.x && c.z == p.z);
			Assert.Equal(heights[name], p.y, 3);
			// The spawn at step 500 is enemy3, and no other spawn is.
			Assert.Equal(step == 500, name == "enemy3(Clone)");
		}
		// One info object for the one enemy3.
		Assert.Equal(1, Play.Count("enemy3_info(Clone)"));

		// At the class's own jagg_need_rel of 500, below the counter's start of 2000, the special
		// enemy comes at once and then every 500 steps.
		arena = Play.Quiet();
		arena.enemy_controller.SetActive(true);
		arena.enemy_controller.GetComponent<enemy_controller_s>().jagg_need_rel = 500;
		Assert.Equal(new[] { 1, 501 }, Spawned(600).Where(s => s.name == "enemy3(Clone)").Select(s => s.step));
	}

	[Fact]
	public void WhileThePlayerIsDeadTheIntervalStaysAt200AndNoSpecialEnemyComes()
	{
		var arena = Play.Quiet();
		arena.enemy_controller.SetActive(true);
		arena.gg.GetComponent<gg_s>().dead = 1;
		// While the player is dead the gap stays 200: spawns on 1, 201, 401 and 601.
		Assert.Equal(new[] { 1, 201, 401, 601 }, Spawned(700).Select(s => s.step));
		Assert.Equal(0, Play.Count("enemy3_info(Clone)"));
	}

	[Fact]
	public void BossesGrowBy20AndHoldRegularSpawnsWhichStopAt30Enemies()
	{
		var arena = Play.Quiet();
		arena.enemy_controller.SetActive(true);
		Engine.Step();
		for (int i = 0; i < 3; i++) arena.enemy_controller.SendMessage("create_boss");
		var bosses = Object.FindObjectsOfType<boss_s>();
		Assert.Equal(new[] { 100, 120, 140 }, bosses.Select(b => b.hp));
		// Spawned starts after frame 101 here, and its first spawn comes only at 300.
		Engine.Run(99);
		foreach (var b in bosses) Object.Destroy(b.gameObject);
		Assert.Equal(new[] { 300, 498, 500 }, Spawned(420).Select(s => s.step));
		// 25 enemy3 in a row at z -26, x from -26 to 22.
		for (int i = 0; i < 25; i++) Play.Spawn(arena.enemy3, -26 + 2 * i, 1, -26);
		Engine.Step();
		// The 25 placed plus the four spawned since the start make 29.
		Assert.Equal(29, Enemies());
		// One more spawn reaches 30, after which none come in 250 steps.
		Assert.Single(Spawned(200));
		Assert.Equal(30, Enemies());
		Assert.Empty(Spawned(250));
	}

	[Fact]
	public void Enemy1HitsForFourOnlyInsideItsAttackWindow()
	{
		var arena = Play.Quiet();
		var enemy = Play.Spawn(arena.enemy1, 0, 0.43f, -3.5f);
		Engine.Step();
		var hits = Hits(enemy, "anim_attack", 300);
		Assert.True(hits.Count >= 3);
		Assert.All(hits, h => Assert.Equal(4, h.drop));
		// Each hit lands while the clip is 45 to 50 percent through a loop.
		Assert.All(hits, h => Assert.InRange(h.phase, 0.45f, 0.5f));
	}

	[Fact]
	public void Enemy2RunsToThePlayerAndHitsForThreeInItsLongWindow()
	{
		var arena = Play.Quiet();
		var enemy = Play.Spawn(arena.enemy2, 0, 0.83f, 5);
		Engine.Step();
		var hits = Hits(enemy, "anim_attack", 400);
		Assert.InRange(Vector3.Distance(enemy.transform.position, arena.gg_collider.transform.position), 0, 1.5f);
		Assert.True(hits.Count >= 5);
		Assert.All(hits, h => Assert.Equal(3, h.drop));
		// Each hit lands between 25 and 60 percent of the loop, a wider window than enemy1's.
		Assert.All(hits, h => Assert.InRange(h.phase, 0.25f, 0.6f));
	}

	[Fact]
	public void KillsAddTheEnemysScoreOnGui()
	{
		var arena = Play.Quiet();
		var score = arena.gui.GetComponent<gui_s>();
		var enemy = Play.Spawn(arena.enemy1, 10, 0.43f, 10);
		var boss = Play.Spawn(arena.boss, -10, 1.65f, 10);
		Engine.Step();
		enemy.SendMessage("set_damage", 11);
		// The score rises inside the set_damage call itself, before any step.
		Assert.Equal(100, score.score);
		boss.SendMessage("set_damage", 100);
		Engine.Step();
		// The boss's 5000 is added only after a step.
		Assert.Equal(5100, score.score);
		Assert.True(enemy == null && boss == null);
		// Play.Reported searches the logged messages; none says a SendMessage had no receiver.
		Assert.False(Play.Reported("no receiver"));
	}

	[Fact]
	public void EnemiesAreKnockedBackAndDieOnlyBelowZeroHpLeavingRemainsBloodSoundAndScore()
	{
		var arena = Play.Quiet();
		var score = arena.gui.GetComponent<gui_s>();
		// Each case gives the prefab, damage that the enemy survives, the knock-back speed, the
		// remains name and the score.
		var cases = new[] { (arena.enemy1, 10, 1.4f, "enemy1_dead", 100), (arena.enemy2, 10, 1.4f, "enemy2_dead", 150), (arena.enemy4, 100, 16f, "enemy4_dead", 300) };
		foreach (var (prefab, hp, push, remains, points) in cases)
		{
			var enemy = Play.Spawn(prefab, 10, 1, 10);
			Engine.Step();
			int before = score.score;
			enemy.SendMessage("set_damage", hp);
			// The velocity is set during set_damage: the arena camera's forward times the push.
			Assert.Equal(arena.camera.transform.forward * push, enemy.GetComponent<Rigidbody>().velocity);
			Engine.Step();
			Assert.True(enemy != null);
			Assert.Equal(0, Play.Count(remains + "(Clone)"));
			var at = enemy.transform.position;
			// One more point of damage kills it on the next step.
			enemy.SendMessage("set_damage", 1);
			Engine.Step();
			Assert.True(enemy == null);
			Assert.Equal(at, GameObject.Find(remains + "(Clone)").transform.position);
			// The blood appears one unit above the body.
			Assert.Equal(at + Vector3.up, GameObject.Find("blood_exp(Clone)").transform.position);
			Assert.Equal(points, score.score - before);
			// enemy4, the 300-point case, leaves no death sound.
			Assert.Equal(points < 300, GameObject.Find("snd_enemy_dead(Clone)") != null);
			// 150 steps after the death, the blood and the sound are both gone.
			Engine.Run(149);
			Assert.Equal(0, Play.Count("blood_exp(Clone)") + Play.Count("snd_enemy_dead(Clone)"));
		}
	}

	[Fact]
	public void Enemy3IdlesRunsStrikesOnceAndDiesInFixedUpdateWhenHpIsNotPositive()
	{
		var arena = Play.Quiet();
		var enemy = Play.Spawn(arena.enemy3, 0, 1, 3);
		Engine.Run(5);
		// It stands still for 5 steps and moves on the 6th.
		Assert.Equal(new Vector3(0, 1, 3), enemy.transform.position);
		Engine.Step();
		Assert.NotEqual(new Vector3(0, 1, 3), enemy.transform.position);
		var hits = Hits(enemy, "anim_attack", 294);
		// Exactly one hit of 10 in 294 steps.
		Assert.Equal(10, hits.Single().drop);
		Assert.InRange(hits.Single().phase, 0.2f, 0.3f);
		var stands = enemy.transform.position;
		Engine.Run(40);
		Assert.Equal(stands, enemy.transform.position);
		// set_damage alone does not remove it; removal comes during the next step.
		enemy.SendMessage("set_damage", 100);
		Assert.True(enemy != null);
		Engine.Step();
		Assert.True(enemy == null);
		// The remains sit 0.6 below where it stood.
		Assert.Equal(stands + new Vector3(0, -0.6f, 0), GameObject.Find("enemy3_dead(Clone)").transform.position);
		Assert.Equal(1000, arena.gui.GetComponent<gui_s>().score);
	}

	[Fact]
	public void Enemy4RisesAndFiresOnlyWithAClearLineToThePlayer()
	{
		var arena = Play.Quiet();
		var hidden = Play.Spawn(arena.enemy4, 0, 1, 27);
		var seen = Play.Spawn(arena.enemy4, 6, 1, -5);
		var shots = new List<(int step, Vector3 from)>();
		var known = new HashSet<enemy4_bullet_s>();
		for (int step = 1; step <= 430; step++)
		{
			Engine.Step();
			foreach (var b in Object.FindObjectsOfType<enemy4_bullet_s>())
				if (known.Add(b)) shots.Add((step, b.transform.position));
		}
		Assert.Equal(5.6f, seen.transform.position.y, 1);
		Assert.Equal(5.6f, hidden.transform.position.y, 1);
		// Three shots in this order, each starting at its shooter's final position.
		Assert.Equal(new[] { seen.transform.position, hidden.transform.position, seen.transform.position }, shots.Select(s => s.from));
		Assert.True(shots[0].step > 300);
		// The same unit fires again 100 steps later.
		Assert.Equal(100, shots[2].step - shots[0].step);
	}

	[Fact]
	public void Enemy4AndBossBulletsBurstOnDecorAndHitThePlayerForTen()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Step();
		var toWall = Play.Spawn(arena.enemy4.GetComponent<enemy4_s>().enemy4_bullet, 0, 1, 12);
		var toPlayer = Play.Spawn(arena.enemy4.GetComponent<enemy4_s>().enemy4_bullet, 6, 1, -5);
		var bossToWall = Play.Spawn(arena.boss.GetComponent<boss_s>().bullet, 3, 1, 14);
		Engine.Run(40);
		Assert.True(toWall == null && toPlayer == null && bossToWall == null);
		// Only the bullet at (6, 1, -5) reaches the player: 100 - 10 = 90.
		Assert.Equal(90, gg.hp);
		var bursts = Object.FindObjectsOfType<boss_bullet_exp_s>();
		Assert.Equal(2, bursts.Length);
		// The two bullets sent toward the decor burst between z 8 and 11.
		Assert.All(bursts, b => Assert.InRange(b.transform.position.z, 8, 11));
		Engine.Run(60);
		Assert.Empty(Object.FindObjectsOfType<boss_bullet_exp_s>());
	}

	[Fact]
	public void TheBossChasesThenAfter500StepsShootsFromAFreeCell()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		var boss = Play.Spawn(arena.boss, 10, 1.65f, 10);
		var s = boss.GetComponent<boss_s>();
		Engine.Step();
		// hp is raised so that the player survives 498 steps of melee.
		gg.hp = 1000;
		var melee = Hits(boss, "anim_attack1", 498);
		Assert.Equal(1, s.mode);
		Assert.NotEmpty(melee);
		Assert.All(melee, h => Assert.Equal(10, h.drop));
		Engine.Step();
		Assert.Equal(2, s.mode);
		var target = s.target_obj.transform.position;
		// A free-cell centre on the arena grid gives a whole (x + 29) / 2; for example, x -29
		// gives cell 0.
		float i = (target.x + 29) / 2, j = (target.z + 29) / 2;
		Assert.True(i == (int)i && j == (int)j && target.y == 1);
		Assert.Equal(0, grid.grid_array[(int)i, (int)j]);
		// The boss is moved onto its chosen cell, so its shots start within 5 units of it.
		boss.transform.position = new Vector3(target.x, 1.65f, target.z);
		float hp = gg.hp;
		var from = new List<Vector3>();
		var known = new HashSet<boss_bullet_s>();
		for (int step = 501; step < 999; step++)
		{
			Engine.Step();
			foreach (var b in Object.FindObjectsOfType<boss_bullet_s>())
				if (known.Add(b)) from.Add(b.transform.position);
		}
		Assert.True(from.Count >= 5);
		Assert.All(from, p => Assert.InRange(Vector3.Distance(p, target), 0, 5));
		int landed = known.Count(b => b == null);
		Assert.True(landed >= 3);
		// hp falls by exactly 10 for each bullet that is gone, so each destroyed bullet hit the
		// player.
		Assert.Equal(hp - 10 * landed, gg.hp);
		Engine.Step();
		// mode is back to 1 after step 999.
		Assert.Equal(1, s.mode);
	}

	[Fact]
	public void ABossAtZeroHpLeavesItsRemainsAndResetsTheBossTime()
	{
		var arena = Play.Quiet();
		var timer = arena.boss_time.GetComponent<boss_time_s>();
		var boss = Play.Spawn(arena.boss, -10, 1.65f, 10);
		Engine.Run(61);
		// 61 steps count the timer down from 100 to 98.
		Assert.Equal("Boss Time: 98", timer.one_string);
		boss.SendMessage("set_damage", 100);
		Assert.True(boss != null);
		var at = boss.transform.position;
		Engine.Run(2);
		Assert.True(boss == null);
		Assert.Equal(at, GameObject.Find("boss_dead(Clone)").transform.position);
		// Killing the boss resets the timer to 100.
		Assert.Equal("Boss Time: 100", timer.one_string);
	}

	[Fact]
	public void RemainsThrowTheirPartsThenSinkAwayAndBloodFades()
	{
		var arena = Play.Quiet();
		var enemy = Play.Spawn(arena.enemy1, 10, 0.43f, 10);
		Engine.Step();
		enemy.SendMessage("set_damage", 11);
		Engine.Step();
		var remains = GameObject.Find("enemy1_dead(Clone)");
		var parts = remains.GetComponentsInChildren(typeof(enemy_death_part_s)).Select(p => p.GetComponent<BoxCollider>()).ToList();
		Assert.Equal(3, parts.Count);
		// At the default graphic level the remains' particle emitter is on.
		Assert.True(((ParticleEmitter)remains.GetComponentsInChildren(typeof(ParticleEmitter)).Single()).emit);
		Engine.Run(188);
		// The parts stay solid and above y 3 for 189 steps after the remains appear, then turn
		// into triggers.
		Assert.All(parts, p => Assert.True(!p.isTrigger && p.transform.position.y > 3));
		Engine.Step();
		Assert.All(parts, p => Assert.True(p.isTrigger));
		Engine.Run(10);
		Assert.Equal(0.43f, remains.transform.position.y, 3);
		Engine.Step();
		// Sinking starts 200 steps after the remains appear, at 0.01 per step.
		Assert.Equal(0.42f, remains.transform.position.y, 3);
		Engine.Run(142);
		Assert.True(remains != null);
		Engine.Step();
		// The remains are removed 143 steps after sinking starts.
		Assert.True(remains == null);

		var blood = arena.weapon_box.GetComponent<weapon_anim_s>().blood_base;
		Play.Spawn(blood, 0, 1, 0);
		Engine.Step();
		// Each blood spawn makes 3 to 6 blobs, all gone within 120 steps.
		Assert.InRange(Play.Count("blood_blob(Clone)"), 3, 6);
		Engine.Run(120);
		Assert.Equal(0, Play.Count("blood_blob(Clone)"));
	}

	[Fact]
	public void AtLowGraphicLevelsRemainsStopDrippingAndNoBloodBlobsAppearAndEnemy3RemainsSinkAfter300()
	{
		var arena = Play.Quiet();
		Engine.Step();
		// graphic_level 2 is set after the first step and before anything is spawned.
		arena.weapon_box.GetComponent<weapon_anim_s>().graphic_level = 2;
		var enemy = Play.Spawn(arena.enemy1, 10, 0.43f, 10);
		Play.Spawn(arena.weapon_box.GetComponent<weapon_anim_s>().blood_base, 0, 1, 0);
		var e3 = Play.Spawn(arena.enemy3.GetComponent<enemy3_s>().enemy3_dead, -10, 0, 10);
		Engine.Step();
		enemy.SendMessage("set_damage", 11);
		Engine.Run(2);
		Assert.False(((ParticleEmitter)GameObject.Find("enemy1_dead(Clone)").GetComponentsInChildren(typeof(ParticleEmitter)).Single()).emit);
		Assert.Equal(0, Play.Count("blood_blob(Clone)"));
		Engine.Run(297);
		// The enemy3 remains first move down on the 301st step after spawning and are removed 100
		// steps later.
		Assert.Equal(0, e3.transform.position.y, 3);
		Engine.Step();
		Assert.Equal(-0.01f, e3.transform.position.y, 3);
		Engine.Run(99);
		Assert.True(e3 != null);
		Engine.Step();
		Assert.True(e3 == null);
	}
}
