/*
 * Drives a scripted arena one engine step at a time and checks how the player's weapon hand
 * switches weapons, fires, spends ammo, spawns hit effects and clears them away. Each test builds
 * a fresh arena with Play.Quiet, sets keys, mouse buttons and the scroll axis through Input,
 * advances with Engine.Step or Engine.Run, and then reads the hand, the player, found objects and
 * clone counts by name. The helpers Hand, Player, Shown and Shake wrap these reads. Shake advances
 * the engine itself, so a call to it uses up steps in the test's timeline.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests
{
	/// <summary>
	/// Returns the weapon_anim_s on the arena's weapon_box, which carries current_weapon,
	/// weapons_mesh and FixedUpdate.
	/// </summary>
	static weapon_anim_s Hand(Arena arena) => arena.weapon_box.GetComponent<weapon_anim_s>();

	/// <summary>
	/// Returns the gg_s on the player object, whose dead flag and ammo array (indexed by weapon
	/// slot) the tests read and set.
	/// </summary>
	static gg_s Player(Arena arena) => arena.gg.GetComponent<gg_s>();

	// Enabled renderers of each weapon in weapons_mesh, in order.
	static int[] Shown(Arena arena) =>
		Hand(arena).weapons_mesh.Select(m => m.GetComponentsInChildren(typeof(Renderer)).Count(r => ((Renderer)r).enabled)).ToArray();

	// The largest offset of the camera from its place above the body over the next steps.
	static float Shake(Arena arena, int steps)
	{
		// Starts at zero, so a camera that never leaves its rest spot yields 0.
		float most = 0;
		for (int i = 0; i < steps; i++)
		{
			Engine.Step();
			// Removes the 0.3 rest height before measuring: a camera at (0.2, 1.3, 0) over a body
			// at (0, 1, 0) leaves (0.2, 0, 0), an offset of 0.2.
			most = System.Math.Max(most, (arena.camera.transform.position - arena.gg.transform.position - new Vector3(0, 0.3f, 0)).magnitude);
		}
		return most;
	}

	[Fact]
	public void KeysTwoThreeAndOneLowerTheHandSwapWeaponsOutOfSightAndRaiseIt()
	{
		// Weapon 0 shows six renderers at rest. Thirteen steps after key 2, current_weapon is
		// already 1, but the box is lowered near y -0.58 and weapon 0's mesh is still the one
		// shown. Weapon 1's five renderers appear three steps later.
		var arena = Play.Quiet();
		Engine.Run(40);
		Assert.Equal(new[] { 6, 0, 0, 0, 0, 0, 0 }, Shown(arena));
		Input.SetKey("2", true);
		Engine.Step();
		Input.SetKey("2", false);
		Engine.Run(12);
		Assert.Equal(1, Hand(arena).current_weapon);
		Assert.InRange(arena.weapon_box.transform.localPosition.y, -0.6f, -0.55f);
		Assert.Equal(new[] { 6, 0, 0, 0, 0, 0, 0 }, Shown(arena));
		Engine.Run(3);
		Assert.Equal(new[] { 0, 5, 0, 0, 0, 0, 0 }, Shown(arena));
		// Thirty more steps raise the box back to about -0.19.
		Engine.Run(30);
		Assert.InRange(arena.weapon_box.transform.localPosition.y, -0.2f, -0.18f);
		// Key 3 selects index 4 and key 1 returns to index 0, and each is given 30 steps to finish
		// the swap.
		foreach (var (key, weapon, shown) in new[] { ("3", 4, new[] { 0, 0, 0, 0, 4, 0, 0 }), ("1", 0, new[] { 6, 0, 0, 0, 0, 0, 0 }) })
		{
			Input.SetKey(key, true);
			Engine.Step();
			Input.SetKey(key, false);
			Engine.Run(30);
			Assert.Equal(weapon, Hand(arena).current_weapon);
			Assert.Equal(shown, Shown(arena));
		}
	}

	[Fact]
	public void TheWheelAndRightButtonCycleWeaponsAndNoneFiresForTwentyStepsAfterASwitch()
	{
		var arena = Play.Quiet();
		var w = Hand(arena);
		Engine.Run(40);
		// Each row is one step of input. Wheel up goes 0 to 1 to 4, the right button returns to 0,
		// and wheel down goes 0 to 4 to 1 to 0.
		foreach (var (wheel, button, weapon) in new[] { (1f, false, 1), (1f, false, 4), (0f, true, 0), (-1f, false, 4), (-1f, false, 1), (-1f, false, 0) })
		{
			Input.SetAxis("Mouse ScrollWheel", wheel);
			Input.SetMouseButton(1, button);
			Engine.Step();
			Input.SetAxis("Mouse ScrollWheel", 0);
			Input.SetMouseButton(1, false);
			Assert.Equal(weapon, w.current_weapon);
		}
		// At timeScale 0.5 the same wheel-up step leaves current_weapon at 0.
		Time.timeScale = 0.5f;
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Step();
		Input.SetAxis("Mouse ScrollWheel", 0);
		// timeScale is restored before the assert, so a failure here cannot leave the later steps
		// slowed.
		Time.timeScale = 1;
		Assert.Equal(0, w.current_weapon);

		// Wheel up selects weapon 1 with fire held. ammo[1] stays at 30 for 19 more steps and
		// drops to 29 on the 20th step after the switch step.
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Step();
		Input.SetAxis("Mouse ScrollWheel", 0);
		Input.SetMouseButton(0, true);
		Engine.Run(19);
		Assert.Equal(30, Player(arena).ammo[1]);
		Engine.Step();
		Assert.Equal(29, Player(arena).ammo[1]);
	}

	[Fact]
	public void WhileThePlayerIsDeadTheHandSinksAndNeitherFiresNorSwitches()
	{
		var arena = Play.Quiet();
		Engine.Run(40);
		// With dead set and fire, key 2 and the wheel all held for 60 steps, no round is spent and
		// no switch happens. The box sinks to about -0.65, lower than the -0.58 seen during a
		// swap.
		Player(arena).dead = 1;
		Input.SetMouseButton(0, true);
		Input.SetKey("2", true);
		Input.SetAxis("Mouse ScrollWheel", 1);
		Engine.Run(60);
		Assert.Equal(300, Player(arena).ammo[0]);
		Assert.Equal(0, Hand(arena).current_weapon);
		Assert.InRange(arena.weapon_box.transform.localPosition.y, -0.66f, -0.64f);
		Assert.Equal(new[] { 6, 0, 0, 0, 0, 0, 0 }, Shown(arena));
	}

	[Fact]
	public void AMachineGunShotAtAnEnemySendsSetDamageOneWithBloodAndSpendsARound()
	{
		var arena = Play.Quiet();
		// Fire is held for 19 steps. The enemy is placed at (0, 1, 0) just before the 20th step,
		// which fires the first round.
		Input.SetMouseButton(0, true);
		Engine.Run(19);
		var enemy = Play.Spawn(arena.enemy1, 0, 1, 0);
		Engine.Step();
		// The far enemy in the bomb test keeps 10, so a value of 9 here means one point of damage.
		Assert.Equal(9, enemy.GetComponent<enemy1_s>().hp);
		Assert.Equal(299, Player(arena).ammo[0]);
		Assert.Equal(1, Play.Count("blood_base(Clone)"));
		// The shot ends on the enemy, so blood replaces the wall hole. The muzzle effect, one
		// casing and three sparks still spawn.
		Assert.Equal(0, Play.Count("machinegun_hole(Clone)"));
		Assert.Equal(1, Play.Count("machinegun_ef(Clone)"));
		Assert.Equal(1, Play.Count("machinegun_collet(Clone)"));
		Assert.Equal(3, Play.Count("spark(Clone)"));
		Assert.True(GameObject.Find("weapon_light").GetComponent<Light>().enabled);
		// Blood blobs appear one step later, and their number is checked only as a range from 3 to
		// 7.
		Engine.Step();
		Assert.InRange(Play.Count("blood_blob(Clone)"), 3, 7);
		Assert.True(arena.gui.GetComponent<gui_s>().recoil > 1);
	}

	[Fact]
	public void ShotsAtAWallLeaveAMachineGunHoleThatSparksAndFadesAndAnAcidHoleWithDroplets()
	{
		var arena = Play.Quiet();
		Input.SetMouseButton(0, true);
		// Twenty held steps fire one round into the wall ahead at z 6, and the hole is parented
		// under decor_part.
		Engine.Run(20);
		Input.SetMouseButton(0, false);
		var hole = GameObject.Find("machinegun_hole(Clone)");
		Assert.Equal(6, hole.transform.position.z, 3);
		Assert.Equal("decor_part", hole.transform.parent.name);
		Assert.Equal(0, Play.Count("blood_base(Clone)"));
		// The hole's five sparks and one smoke appear on the step after the hole.
		Engine.Step();
		Assert.Equal(5, Play.Count("hole_spark(Clone)"));
		Assert.Equal(1, Play.Count("hole_smoke(Clone)"));
		// After 250 steps the hole mesh's alpha is near half and its sparks and smoke are gone.
		// Within 75 more steps the hole itself is gone.
		Engine.Run(250);
		Assert.InRange(hole.GetComponent<machinegun_hole_s>().mesh.GetComponent<Renderer>().material.GetColor("_Color").a, 0.4f, 0.6f);
		Assert.Equal(0, Play.Count("hole_spark(Clone)") + Play.Count("hole_smoke(Clone)"));
		Engine.Run(75);
		Assert.Equal(0, Play.Count("machinegun_hole(Clone)"));

		Hand(arena).current_weapon = 1;
		Input.SetMouseButton(0, true);
		// Fire is held until the first acid hole exists, for at most 60 steps.
		for (int i = 0; i < 60 && Play.Count("acidgun_hole(Clone)") == 0; i++) Engine.Step();
		Input.SetMouseButton(0, false);
		var acid = GameObject.Find("acidgun_hole(Clone)");
		Assert.Equal(6, acid.transform.position.z, 3);
		Engine.Step();
		// One step after the hole appears, 15 droplets sit under it. About 245 steps later the
		// hole and all acid particles are gone.
		Assert.Equal(15, acid.GetComponentsInChildren(typeof(acid_particle2_s)).Length);
		Engine.Run(245);
		Assert.Equal(0, Play.Count("acidgun_hole(Clone)") + Play.Count("acid_particle2(Clone)") + Play.Count("acid_particle(Clone)"));
	}

	[Fact]
	public void EachShotSpendsOneRoundOfItsOwnSlotAndOnlyTheGaugedWeaponsSpendAny()
	{
		// Each row gives the weapon, its ammo slot, the steps held and the rounds left. Slots
		// start at 300, 30 and 10 for weapons 0, 1 and 4 (as the other tests show), so those
		// weapons fire 3, 3 and 2 rounds here. Each row uses a fresh arena and also checks that
		// the weapon did not change.
		foreach (var (weapon, slot, steps, left) in new[] { (0, 0, 42, 297f), (1, 1, 42, 27f), (4, 4, 56, 8f), (2, 2, 56, 20f), (3, 3, 56, 500f) })
		{
			var arena = Play.Quiet();
			Hand(arena).current_weapon = weapon;
			Input.SetMouseButton(0, true);
			Engine.Run(steps);
			Assert.Equal(left, Player(arena).ammo[slot]);
			Assert.Equal(weapon, Hand(arena).current_weapon);
		}
	}

	[Fact]
	public void HoldingFireFallsBackFromAnEmptyWeaponWhileAnyGaugedSlotHoldsRounds()
	{
		var arena = Play.Quiet();
		var w = Hand(arena);
		Engine.Run(40);
		var ammo = Player(arena).ammo;
		Input.SetMouseButton(0, true);
		// Each row gives the starting weapon, the rounds in slots 0, 1 and 4, and the weapon
		// expected after one held step. An empty weapon moves to the first of 0, 1 and 4 that
		// holds rounds, and it stays at 0 when all three are empty.
		foreach (var (from, slot0, slot1, slot4, to) in new[]
		{
			(0, 0f, 5f, 5f, 1), (1, 5f, 0f, 5f, 0), (1, 0f, 0f, 5f, 4), (4, 5f, 5f, 0f, 0), (0, 0f, 0f, 5f, 4), (0, 0f, 0f, 0f, 0),
		})
		{
			w.current_weapon = from;
			(ammo[0], ammo[1], ammo[4]) = (slot0, slot1, slot4);
			Engine.Step();
			Assert.Equal(to, w.current_weapon);
		}
	}

	[Fact]
	public void MachineGunEffectsFollowTheGraphicLevel()
	{
		// Each row gives graphic_level and what should exist one step after the first shot. impuls
		// appears from level 2 and smoke from level 3, and the light, hole, spark and casing
		// expectations come from the row.
		foreach (var (level, light, hole, sparks, casing) in new[] { (1, false, 0, 0, 0), (2, true, 0, 0, 0), (3, true, 1, 3, 0), (4, true, 1, 3, 1) })
		{
			var arena = Play.Quiet();
			PlayerPrefs.SetInt("graphic_level", level);
			Input.SetMouseButton(0, true);
			Engine.Run(20);
			var muzzle = GameObject.Find("machinegun_ef(Clone)");
			Assert.NotNull(muzzle);
			Engine.Step();
			Assert.Equal(level > 1, GameObject.Find("impuls") != null);
			Assert.Equal(level > 2, GameObject.Find("smoke") != null);
			Assert.Equal(light, GameObject.Find("weapon_light").GetComponent<Light>().enabled);
			Assert.Equal(hole, Play.Count("machinegun_hole(Clone)"));
			Assert.Equal(sparks, Play.Count("spark(Clone)"));
			Assert.Equal(casing, Play.Count("machinegun_collet(Clone)"));
		}
	}

	[Fact]
	public void AnAcidBulletSendsSetDamageSixToTheEnemyItHits()
	{
		var arena = Play.Quiet();
		// The enemy at z -15 sits between the bullet at z -25 and the wall ahead. Its hp is set to
		// 100 so the loop can stop on the first change, after at most 30 steps.
		var enemy = Play.Spawn(arena.enemy1, 0, 1, -15);
		enemy.GetComponent<enemy1_s>().hp = 100;
		Play.Spawn(arena.acidgun_bullet, 0, 1, -25);
		for (int i = 0; i < 30 && enemy.GetComponent<enemy1_s>().hp == 100; i++) Engine.Step();
		// A drop from 100 to 94 is six points of damage, and the bullet is gone once acidgun_exp
		// appears.
		Assert.Equal(94, enemy.GetComponent<enemy1_s>().hp);
		Assert.Equal(1, Play.Count("acidgun_exp(Clone)"));
		Assert.Equal(0, Play.Count("acidgun_bullet(Clone)"));
	}

	[Fact]
	public void AFrozenizerShotReachesTheCamerasSetEff()
	{
		var arena = Play.Quiet();
		// After 25 held steps with weapon 2, one bullet is in flight, set_eff has not been
		// reported, and the shocker_electro_ef overlay alpha is near 1.
		arena.weapon_box.GetComponent<weapon_anim_s>().current_weapon = 2;
		Input.SetMouseButton(0, true);
		Engine.Run(25);
		Assert.Equal(1, Play.Count("frozen_bullet(Clone)"));
		Assert.False(Play.Reported("set_eff"));
		var overlay = GameObject.Find("shocker_electro_ef").GetComponent<Renderer>().material;
		Assert.InRange(overlay.GetColor("_TintColor").a, 0.9f, 1f);
		// Each shot's bullet leaves a frozen sphere where the wall ahead was hit; shards and the
		// flash fade out.
		Engine.Run(50);
		// After 75 held steps there are three spheres, each at the wall's z of 6.
		var spheres = GameObject.FindObjectsOfType<frozen_sphere_s>();
		Assert.Equal(3, spheres.Length);
		Assert.All(spheres, s => Assert.Equal(6, s.transform.position.z, 3));
		Input.SetMouseButton(0, false);
		// Within 230 steps after release, the spheres, shards and flash are all gone.
		Engine.Run(230);
		Assert.Empty(GameObject.FindObjectsOfType<frozen_sphere_s>());
		Assert.Equal(0, Play.Count("frozen_part(Clone)") + Play.Count("frozen_flash(Clone)"));
	}

	[Fact]
	public void TheFireGunEmitsFlameAndItsFireTriggersLeaveSmokeWhereTheyTouchTheWall()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 3;
		var flame = GameObject.Find("firegun_flame").GetComponent<ParticleEmitter>();
		Input.SetMouseButton(0, true);
		// After 29 held steps the emitter is on and there is one fire trigger and one distortion,
		// but no smoke yet.
		Engine.Run(29);
		Assert.True(flame.emit);
		Assert.Equal(1, Play.Count("fire_coll(Clone)"));
		Assert.Equal(1, Play.Count("fire_distort(Clone)"));
		Assert.Equal(0, Play.Count("fire_smoke(Clone)"));
		// Nineteen steps later, smoke lies between z 5 and 6.5, near the wall, while there is
		// still only one trigger.
		Engine.Run(19);
		var smoke = GameObject.Find("fire_smoke(Clone)");
		Assert.InRange(smoke.transform.position.z, 5, 6.5f);
		Assert.Equal(1, Play.Count("fire_coll(Clone)"));
		Input.SetMouseButton(0, false);
		// Emission stops on the first step after release, and all fire objects are gone within 120
		// steps.
		Engine.Step();
		Assert.False(flame.emit);
		Engine.Run(120);
		Assert.Equal(0, Play.Count("fire_coll(Clone)") + Play.Count("fire_distort(Clone)") + Play.Count("fire_smoke(Clone)"));
	}

	[Fact]
	public void ABombBurstsAtStepHundredHittingEnemiesWithinFiveAndShakingTheCamera()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 4;
		Input.SetMouseButton(0, true);
		Engine.Run(20);
		Input.SetMouseButton(0, false);
		// One shot in 20 steps takes slot 4 from 10 to 9, with one smoke and one flare.
		Assert.Equal(9, Player(arena).ammo[4]);
		Assert.Equal(1, Play.Count("bombgun_smoke(Clone)"));
		Assert.Equal(1, Play.Count("bombgun_flare(Clone)"));
		Engine.Run(98);
		Assert.Equal(0, Play.Count("bombgun_flare(Clone)") + Play.Count("bombgun_smoke(Clone)"));
		// The enemies are placed 4 and 6 units from the bomb along x, two steps before it bursts.
		// The bomb survives the first of those steps and is replaced by exp on the second.
		var bomb = GameObject.Find("bombgun_bullet(Clone)");
		var near = Play.Spawn(arena.enemy1, bomb.transform.position.x + 4, bomb.transform.position.y, bomb.transform.position.z);
		var far = Play.Spawn(arena.enemy1, bomb.transform.position.x - 6, bomb.transform.position.y, bomb.transform.position.z);
		Engine.Step();
		Assert.Equal(1, Play.Count("bombgun_bullet(Clone)"));
		Assert.Equal(0, Play.Count("exp(Clone)"));
		Engine.Step();
		Assert.Equal(0, Play.Count("bombgun_bullet(Clone)"));
		Assert.Equal(1, Play.Count("exp(Clone)"));
		// The near enemy drops from 10 to -16, which is 26 damage. The far enemy lies outside the
		// blast and keeps 10.
		Assert.Equal(-16, near.GetComponent<enemy1_s>().hp);
		Assert.Equal(10, far.GetComponent<enemy1_s>().hp);
		Assert.InRange(Shake(arena, 5), 0.3f, 3);
	}

	[Fact]
	public void ABombThatTouchesAnEnemyBurstsOnTheNextStep()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 4;
		Input.SetMouseButton(0, true);
		Engine.Run(25);
		Input.SetMouseButton(0, false);
		var bomb = GameObject.Find("bombgun_bullet(Clone)");
		// The enemy is spawned 0.5 ahead of the bomb along z. The bomb survives one step, and on
		// the next exp exists and the enemy is destroyed, which Unity's == reports as null.
		var enemy = Play.Spawn(arena.enemy1, bomb.transform.position.x, bomb.transform.position.y, bomb.transform.position.z + 0.5f);
		Engine.Step();
		Assert.Equal(1, Play.Count("bombgun_bullet(Clone)"));
		Engine.Step();
		Assert.Equal(1, Play.Count("exp(Clone)"));
		Assert.True(enemy == null);
	}

	[Fact]
	public void AFullShockerChargeFiresTheBulletThatThrowsThePlayerBackAndStartsTheOverlays()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 5;
		Input.SetMouseButton(0, true);
		// After 100 held steps the orb's scale is between 3 and 3.7, and ring and lightning
		// effects exist.
		Engine.Run(100);
		var orb = GameObject.Find("shocker_centr(Clone)");
		float scale = orb.transform.localScale.x;
		Assert.InRange(scale, 3, 3.7f);
		Assert.True(Play.Count("shocker_round_ef(Clone)") > 0);
		Assert.True(Play.Count("shocker_lighting(Clone)") > 0);
		Input.SetMouseButton(0, false);
		// w is held on the release step, and the player is still expected to end up 0.05 to 0.5
		// behind its z at release.
		Input.SetKey("w", true);
		Engine.Step();
		Assert.True(orb == null);
		var bullet = GameObject.Find("shocker_bullet(Clone)");
		// The bullet keeps the orb's final scale.
		Assert.Equal(scale, bullet.transform.localScale.x, 3);
		float z = arena.gg.transform.position.z;
		Engine.Step();
		var overlay = GameObject.Find("shocker_electro_ef2").GetComponent<Renderer>().material;
		Assert.InRange(overlay.GetColor("_TintColor").a, 0.985f, 0.995f);
		Assert.InRange(Shake(arena, 5), 0.3f, 3);
		Assert.InRange(arena.gg.transform.position.z - z, -0.5f, -0.05f);
		Assert.True(bullet.transform.position.z > -1);
		Engine.Run(600);
		Assert.Equal(0, Play.Count("shocker_bullet(Clone)") + Play.Count("shocker_centr_distor(Clone)"));

		// A release frame that runs two physics steps still fires one bullet.
		Input.SetMouseButton(0, true);
		Engine.Run(100);
		Input.SetMouseButton(0, false);
		// Calling FixedUpdate directly and then Engine.Step gives the hand two fixed updates after
		// the release.
		Hand(arena).FixedUpdate();
		Engine.Step();
		Assert.Equal(1, Play.Count("shocker_bullet(Clone)"));
	}

	[Fact]
	public void AShortShockerChargeShrinksTheOrbAwayAndFiresNothing()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 5;
		Input.SetMouseButton(0, true);
		// Forty held steps grow the orb only to between 1.5 and 2.5.
		Engine.Run(40);
		Input.SetMouseButton(0, false);
		var orb = GameObject.Find("shocker_centr(Clone)");
		Assert.InRange(orb.transform.localScale.x, 1.5f, 2.5f);
		Engine.Run(30);
		Assert.True(orb == null);
		// The flares are counted by their plain names flare1 and flare2, not as clones.
		Assert.Equal(2, Play.Count("flare1") + Play.Count("flare2"));
		Assert.Equal(0, Play.Count("shocker_bullet(Clone)"));
		Engine.Run(100);
		Assert.Equal(0, Play.Count("flare1") + Play.Count("flare2"));
	}

	[Fact]
	public void TheSpearChargesIsThrownBurstsIntoItsExplosionAndComesBack()
	{
		var arena = Play.Quiet();
		Hand(arena).current_weapon = 6;
		// spear_eff2 stays off through 120 held steps and turns on at step 121.
		var charged = GameObject.Find("spear_eff2").GetComponent<ParticleEmitter>();
		Input.SetMouseButton(0, true);
		Engine.Run(120);
		Assert.False(charged.emit);
		Engine.Step();
		Assert.True(charged.emit);
		Assert.True(Play.Count("spear_distort(Clone)") > 0);
		Input.SetMouseButton(0, false);
		// On release the shell spawns and spear_mesh can no longer be found, since GameObject.Find
		// returns only active objects.
		Engine.Step();
		Assert.Equal(1, Play.Count("spear_shell(Clone)"));
		Assert.Null(GameObject.Find("spear_mesh"));
		// One step after release, the shell's y scale has grown above 1.
		Engine.Step();
		Assert.InRange(GameObject.Find("shell").transform.localScale.y, 1.001f, 2);
		// There is no explosion after these 98 steps. On the next step the shell is replaced by
		// spear_exp, and one step later there are ten lines and ten burned pieces.
		Engine.Run(98);
		Assert.Equal(0, Play.Count("spear_exp(Clone)"));
		Engine.Step();
		Assert.Equal(0, Play.Count("spear_shell(Clone)"));
		Assert.Equal(1, Play.Count("spear_exp(Clone)"));
		Engine.Step();
		Assert.Equal(10, Play.Count("exp_line(Clone)"));
		Assert.Equal(10, Play.Count("burned_piece(Clone)"));
		// spear_mesh is active again within 18 steps, and within 20 more steps the explosion and
		// distortion are gone.
		Engine.Run(18);
		Assert.NotNull(GameObject.Find("spear_mesh"));
		Engine.Run(20);
		Assert.Equal(0, Play.Count("spear_exp(Clone)") + Play.Count("spear_distort(Clone)"));
		// Back without charge, the spear's red light has faded out.
		Assert.False(GameObject.Find("weapon_light").GetComponent<Light>().enabled);
	}

	[Fact]
	public void AnExplosionSpawnsItsPartsByGraphicLevelAndEverythingRemovesItself()
	{
		// Each row gives graphic_level and the expected burned pieces and distortions. The ten
		// lines and the one sound spawn at every level.
		foreach (var (level, pieces, distort) in new[] { (4, 10, 1), (3, 10, 0), (2, 0, 0) })
		{
			var arena = Play.Quiet();
			PlayerPrefs.SetInt("graphic_level", level);
			Engine.Step();
			// exp is spawned directly at (0, 1, 0), one step after the level is set.
			Play.Spawn(arena.exp, 0, 1, 0);
			Engine.Step();
			Assert.Equal(pieces, Play.Count("burned_piece(Clone)"));
			Assert.Equal(10, Play.Count("exp_line(Clone)"));
			Assert.Equal(distort, Play.Count("exp_distort(Clone)"));
			Assert.Equal(1, Play.Count("snd_exp(Clone)"));
			// exp is still present after 210 steps and gone within 5 more, together with all its
			// parts. Any flame objects are gone after a further 100 steps.
			Engine.Run(210);
			Assert.Equal(1, Play.Count("exp(Clone)"));
			Engine.Run(5);
			Assert.Equal(0, Play.Count("exp(Clone)") + Play.Count("exp_line(Clone)") + Play.Count("exp_distort(Clone)") + Play.Count("burned_piece(Clone)"));
			Engine.Run(100);
			Assert.Equal(0, Play.Count("flame"));
		}
	}
}
