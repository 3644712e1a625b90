/*
 * Tests the arena's path grid, gate, restore points and decor. Each test gets an arena from
 * Play.Quiet, spawns or moves objects, advances the game with Engine.Step or Engine.Run and
 * asserts on positions, grid contents, hp, text and object counts. The arena grid uses the mapping
 * in Cell: world x or z of -30 starts cell 0, and each cell is two units wide, so cell centres sit
 * at odd coordinates from -29. DevGrid builds a small second grid for the setup-mode tests, and
 * PointAt aims the mouse so that the stub physics' OnMouseOver reaches a chosen cell. Many
 * assertions name exact step counts, so a change in any script's timing shows up here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
	// A development-mode grid of 4 x 4 two-unit cells built as the example builds its grid, from the
	// arena's prefabs; it lies across the inner wall's south face (cells of rows 2 and 3 overlap it).
	static grid_creator_s DevGrid(Arena arena)
	{
		var g = new GameObject("dev_grid");
		// With cell_size 2 the four cells span x -4 to 4 and z 1.5 to 9.5; the open-grid check in
		// the path test subtracts these same offsets to turn path points back into cells.
		g.transform.position = new Vector3(-4, 0.3f, 1.5f);
		var grid = g.AddComponent<grid_creator_s>();
		grid.cell_size = 2;
		grid.size_x = grid.size_y = 4;
		grid.grid_cell = arena.grid_cell;
		grid.my_collider = arena.pps_collider;
		grid.pps_camera = arena.camera_obj_prefab;
		grid.start_point = new GameObject("dev_start");
		grid.colliders = new GameObject("dev_colliders");
		// Two steps run before returning, and the callers then find all 16 cells present.
		Engine.Run(2);
		return grid;
	}

	// Points the mouse at the centre of a cell through the first enabled camera.
	static void PointAt(grid_creator_s grid, int i, int j)
	{
		var cam = Object.FindObjectsOfType<Camera>().First(c => c.enabled);
		// A cell's centre is the grid origin plus (2i + 1, 0, 2j + 1); cell (1, 0) of DevGrid
		// gives (-1, 0.3, 2.5).
		var v = cam.WorldToViewportPoint(grid.transform.position + new Vector3(2 * i + 1, 0, 2 * j + 1));
		// Viewport values run from 0 to 1, so scaling by the screen size gives the pixel position
		// that Camera.MouseRay turns back into a ray through that point.
		Input.mousePosition = new Vector3(v.x * Screen.width, v.y * Screen.height, 0);
	}

	/// <summary>
	/// The tests read a cell's state from this colour: white while free and red while blocked, both
	/// at the grid's alpha.
	/// </summary>
	static Color Paint(cell_s cell) => cell.plane.GetComponent<Renderer>().material.GetColor("_Color");

	// The arena grid's cell under a world point (x, z).
	static (int i, int j) Cell(float x, float z) => ((int)((x + 30) / 2), (int)((z + 30) / 2));

	/// <summary>
	/// Sums each row j over the first n columns, so a 4 x 4 grid with only cell (1, 0) blocked
	/// gives {1, 0, 0, 0}.
	/// </summary>
	static int[] Rows(grid_creator_s grid, int n) =>
		Enumerable.Range(0, n).Select(j => Enumerable.Range(0, n).Sum(i => grid.grid_array[i, j])).ToArray();

	[Fact]
	public void AnEnemyWalksRoundTheInnerWallToThePlayer()
	{
		var arena = Play.Quiet();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		// The enemy starts at z 20, north of the inner wall band that the loop below checks.
		var enemy = Play.Spawn(arena.enemy1, 0, 0.43f, 20);
		for (int i = 0; i < 480; i++)
		{
			Engine.Step();
			var p = enemy.transform.position;
			// Checked on each of the 480 steps, so a unit that passes through the wall for even
			// one step fails.
			Assert.False(Mathf.Abs(p.x) < 8 && p.z > 6 && p.z < 8, $"inside the wall at {p}");
		}
		// Cell (15, 12) covers x 0 to 2 and z -6 to -4: (0 + 30) / 2 = 15 and (-6 + 30) / 2 = 12.
		Assert.Equal((15, 12), (grid.target_x, grid.target_y));
		// Being within two units of the player's collider counts as arrival.
		Assert.InRange(Vector3.Distance(enemy.transform.position, arena.gg_collider.transform.position), 0, 2);
	}

	[Fact]
	public void AUnitOnAPathShorterThanTheCornerCutKeepsToItAndReachesThePlayer()
	{
		var arena = Play.Quiet();
		// The gate trigger stops the unit's ray to the player, so it walks a grid path of 3 points.
		arena.gg.transform.position = new Vector3(20, 1, 22);
		// The start (16.2, 22.3) is cell (23, 26) and the player's (20, 22) is cell (25, 26), two
		// cells apart on one row.
		var enemy = Play.Spawn(arena.enemy1, 16.2f, 0.43f, 22.3f);
		Engine.Run(100);
		Assert.InRange(Vector3.Distance(enemy.transform.position, arena.gg_collider.transform.position), 0, 2);
	}

	[Fact]
	public void AUnitGoesStraightAtATargetInSightStaysPutOffTheGridAndRepathsAtOnceOnTheNearestGridWhenForced()
	{
		var arena = Play.Quiet();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		// This second grid's origin is two units east of the arena grid's, so its cell indices use
		// x + 28 instead of x + 30.
		var nearer = Object.Instantiate(arena.grid_creator, new Vector3(-28, 0, -30), Quaternion.identity).GetComponent<grid_creator_s>();
		var seen = Play.Spawn(arena.enemy1, 10, 0.43f, -5);
		var off = Play.Spawn(arena.enemy1, 0, 0.43f, 40);
		Engine.Run(100);
		Assert.InRange(seen.transform.position.x, 2, 6);
		// The unit at z 40 is off both grids: it must not move at all, and a message naming it is
		// reported.
		Assert.Equal(new Vector3(0, 0.43f, 40), off.transform.position);
		Assert.True(Play.Reported("Incorrect position for: enemy1(Clone)"));
		// No search has been set on either grid yet, so all four indices are still 0.
		Assert.Equal((0, 0, 0, 0), (grid.object_x, nearer.object_x, grid.target_x, nearer.target_x));
		Object.Destroy(off);
		arena.gg.transform.position = new Vector3(0, 1, 20);
		// After this call, two steps are enough for the unit to fill in the second grid's indices.
		seen.GetComponent<pps_obj_s>().force_intervals();
		Engine.Run(2);
		var p = seen.transform.position;
		// The target (14, 25) is the player's new spot (0, 20) on the second grid: (0 + 28) / 2 =
		// 14 and (20 + 30) / 2 = 25.
		Assert.Equal(((int)((p.x + 28) / 2), (int)((p.z + 30) / 2), 14, 25), (nearer.object_x, nearer.object_y, nearer.target_x, nearer.target_y));
		// The arena grid stays untouched, so the search ran on the other grid only.
		Assert.Equal((0, 0), (grid.object_x, grid.target_x));
	}

	[Fact]
	public void GetPathFindsTheShortestWayRoundTheWallOnlyInReleaseMode()
	{
		var arena = Play.Quiet();
		Engine.Step();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		// Cells (14, 25) and (14, 12) are world z 20 to 22 and -6 to -4, on opposite sides of the
		// wall band at z 6 to 8.
		grid.object_x = 14; grid.object_y = 25; grid.target_x = 14; grid.target_y = 12;
		var path = grid.get_path();
		// Path points are Vector2 (x, z) in world units, mapped back to arena cells with Cell.
		var cells = Enumerable.Range(0, path.length).Select(k => (Vector2)path[k]).Select(v => Cell(v.x, v.y)).ToList();
		Assert.Equal(22, cells.Count);
		// The path runs from target to object: it starts on the target cell and ends one step
		// short of the object cell.
		Assert.Equal((14, 12), cells[0]);
		Assert.Equal(1, System.Math.Abs(cells[^1].i - 14) + System.Math.Abs(cells[^1].j - 25));
		for (int k = 1; k < cells.Count; k++)
			Assert.InRange(System.Math.Abs(cells[k].i - cells[k - 1].i) + System.Math.Abs(cells[k].j - cells[k - 1].j), 0, 1);
		Assert.All(cells, c => Assert.NotEqual(1, grid.grid_array[c.i, c.j]));
		// Row 18 is world z 6 to 8, the wall band, so the path must cross it at a free cell and go
		// round the blocked run.
		Assert.Contains(cells, c => c.j == 18);
		var again = grid.get_path();
		// A second call with the same indices returns the same points, so nothing left over from
		// the first call changes the answer.
		Assert.Equal(Enumerable.Range(0, path.length).Select(k => path[k]), Enumerable.Range(0, again.length).Select(k => again[k]));
		grid.release = false;
		// With release false the same search returns an empty array.
		Assert.Equal(0, grid.get_path().length);

		// On a grid whose edge cells are free the wave keeps inside the grid.
		var open = DevGrid(arena);
		open.release = true;
		open.object_x = 0; open.object_y = 0; open.target_x = 3; open.target_y = 0;
		path = open.get_path();
		// The cast truncates toward zero, which agrees with flooring only for points inside the
		// grid.
		cells = Enumerable.Range(0, path.length).Select(k => (Vector2)path[k]).Select(v => ((int)(v.x + 4) / 2, (int)(v.y - 1.5f) / 2)).ToList();
		// Searching from (0, 0) to (3, 0) along a free row gives a path that starts at the target
		// and ends at (1, 0), one short of the object.
		Assert.Equal(((3, 0), (1, 0)), (cells[0], cells[^1]));
	}

	[Fact]
	public void GetFreeCoordGivesCentresOfFreeCellsOnly()
	{
		var arena = Play.Quiet();
		Engine.Step();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		var picked = new HashSet<(int, int)>();
		for (int k = 0; k < 400; k++)
		{
			var v = grid.get_free_coord();
			// A centre is odd in both axes: (v.x + 31) % 2 == 0 holds for -29, -27 and so on.
			Assert.True((v.x + 31) % 2 == 0 && (v.y + 31) % 2 == 0, $"{v} is no cell centre");
			var c = Cell(v.x, v.y);
			Assert.Equal(0, grid.grid_array[c.i, c.j]);
			picked.Add(c);
		}
		// 400 draws landing on more than 200 distinct cells show that the pick is spread out, not
		// fixed.
		Assert.True(picked.Count > 200);
	}

	[Fact]
	public void CreateCollidersMergesRunsOfBlockedCellsIntoFiveBoxes()
	{
		var arena = Play.Quiet();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		grid.build_colliders = true;
		Engine.Step();
		// Each merged box is read from its transform's position and scale, not from the
		// BoxCollider's own size.
		var boxes = grid.colliders.GetComponentsInChildren(typeof(BoxCollider)).Select(b => (b.transform.position, b.transform.localScale)).ToList();
		// The expected boxes are two with x scale 0.2 at x -30 and x 28, two with z scale 0.2 at z
		// -30 and z 28, and one at (-8, 0, 6) for the inner wall.
		var expected = new[]
		{
			(new Vector3(-30, 0, -30), new Vector3(0.2f, 1, 6)), (new Vector3(28, 0, -30), new Vector3(0.2f, 1, 6)),
			(new Vector3(-28, 0, -30), new Vector3(5.6f, 1, 0.2f)), (new Vector3(-28, 0, 28), new Vector3(5.6f, 1, 0.2f)),
			(new Vector3(-8, 0, 6), new Vector3(1.6f, 1, 0.2f)),
		};
		Assert.Equal(expected.Length, boxes.Count);
		// Order is not checked, only that the counts match and each expected box is present.
		Assert.All(expected, e => Assert.Contains(e, boxes));
	}

	[Fact]
	public void SetupModeBuildsCellsMirrorsBlocksClampsAndShowsATopDownCameraWhileTheKeyIsHeld()
	{
		var arena = Play.Quiet();
		var grid = DevGrid(arena);
		var cells = Object.FindObjectsOfType<cell_s>();
		Assert.Equal(16, cells.Length);
		// Cell objects sit at 2-unit steps from the grid origin, with no half-cell offset.
		Assert.All(cells, c => Assert.Equal(grid.transform.position + new Vector3(2 * c.pos_x, 0, 2 * c.pos_y), c.transform.position));
		Assert.All(cells, c => Assert.Same(grid.transform, c.transform.parent));
		grid.grid_array[2, 1] = 1;
		Engine.Step();
		Assert.Equal(1, grid.fill_count);
		// convert_array lists blocked cells as (i, j), and one blocked cell gives fill_count 1.
		Assert.Equal(new Vector2(2, 1), grid.convert_array[0]);

		Input.SetKey(KeyCode.F8, true);
		Engine.Run(2);
		var cam = Object.FindObjectsOfType<Camera>().Single(c => c.enabled);
		Assert.Equal("pps_camera(Clone)", cam.name);
		Assert.True(cam.orthographic);
		Assert.Equal(20, cam.orthographicSize);
		// The setup camera sits above DevGrid's middle: x -4 + 4 = 0, z 1.5 + 4 = 5.5, and 10
		// above the grid's y of 0.3.
		Assert.Equal(new Vector3(0, 10.3f, 5.5f), cam.transform.position);
		Input.SetKey(KeyCode.F8, false);
		Engine.Step();
		Assert.Null(GameObject.Find("pps_camera(Clone)"));
		// Releasing F8 destroys the setup camera and re-enables both arena cameras.
		Assert.True(arena.camera.GetComponent<Camera>().enabled && arena.camera2.GetComponent<Camera>().enabled);

		grid.cell_alpha = 2;
		Engine.Step();
		// A cell_alpha above 1 is clamped to 1 on the next step.
		Assert.Equal(1, grid.cell_alpha);
		grid.size_x = 120;
		grid.size_y = 1;
		Engine.Step();
		// size_x is clamped to 99, and a 99 x 1 grid gets exactly 99 cell objects.
		Assert.Equal(99, grid.size_x);
		Assert.Equal(99, Play.Count("grid_cell(Clone)"));
		// More than 2000 blocked cells are all saved.
		grid.size_y = 21;
		for (int i = 0; i < 99; i++)
			for (int j = 0; j < 21; j++)
				grid.grid_array[i, j] = 1;
		Engine.Step();
		// 99 x 21 is 2079 cells, just over 2000.
		Assert.Equal(99 * 21, grid.fill_count);
	}

	[Fact]
	public void CellsArePaintedWithTheSetupKeyAndTheMouse()
	{
		var arena = Play.Quiet();
		var grid = DevGrid(arena);
		var cell = Object.FindObjectsOfType<cell_s>().Single(c => c.pos_x == 1 && c.pos_y == 0);
		Assert.Equal(new Color(1, 1, 1, 0.4f), Paint(cell));
		PointAt(grid, 1, 0);
		Input.SetMouseButton(0, true);
		Engine.Step();
		// Without F8 held, a left click changes nothing.
		Assert.Equal(0, grid.grid_array[1, 0]);
		Input.SetKey(KeyCode.F8, true);
		Engine.Step();
		// The mouse is aimed again because the setup camera, not the arena camera, is now the
		// first enabled one.
		PointAt(grid, 1, 0);
		Engine.Step();
		Assert.Equal(1, grid.grid_array[1, 0]);
		Assert.Equal(new Color(1, 0, 0, 0.4f), Paint(cell));
		Assert.Equal(1, Rows(grid, 4).Sum());
		Input.SetMouseButton(0, false);
		Input.SetMouseButton(1, true);
		// The right button clears the cell and turns it white again.
		Engine.Step();
		Assert.Equal(0, grid.grid_array[1, 0]);
		Assert.Equal(new Color(1, 1, 1, 0.4f), Paint(cell));
	}

	[Fact]
	public void HelpTogglesBorderClearAndFillCellsForTwoFramesAndAlphaRedrawsThem()
	{
		var arena = Play.Quiet();
		var grid = DevGrid(arena);
		var corner = Object.FindObjectsOfType<cell_s>().Single(c => c.pos_x == 0 && c.pos_y == 0);
		grid.auto_border = true;
		Engine.Step();
		// auto_border stays true for one step and is reset on the next.
		Assert.True(grid.auto_border);
		Engine.Step();
		Assert.False(grid.auto_border);
		Assert.Equal(1, grid.updater);
		// The border of a 4 x 4 grid is both full outer rows plus the two edge cells of each
		// middle row: 12 cells.
		Assert.Equal(new[] { 4, 2, 2, 4 }, Rows(grid, 4));
		Assert.Equal(new Color(1, 0, 0, 0.4f), Paint(corner));
		grid.clear_all = true;
		Engine.Run(2);
		Assert.Equal(new[] { 0, 0, 0, 0 }, Rows(grid, 4));
		Assert.Equal(new Color(1, 1, 1, 0.4f), Paint(corner));
		grid.fill_by_colliders = true;
		Engine.Run(2);
		Assert.False(grid.fill_by_colliders);
		// fill_by_colliders blocks exactly the rows that meet the wall and then resets itself.
		Assert.Equal(new[] { 0, 0, 4, 4 }, Rows(grid, 4));
		grid.cell_alpha = 0.8f;
		Engine.Step();
		// Only the alpha changes; the cleared corner stays white.
		Assert.Equal(new Color(1, 1, 1, 0.8f), Paint(corner));
	}

	[Fact]
	public void TheGateRisesWhileAnEnemyStandsInItsTriggerAndSinksTenStepsAfterItLeaves()
	{
		var arena = Play.Quiet();
		// enemy1_s is disabled, so the enemy stays put in the gate's trigger.
		var enemy = Play.Spawn(arena.enemy1, 22, 0.43f, 22);
		enemy.GetComponent<enemy1_s>().enabled = false;
		Engine.Run(2);
		Assert.Equal(0.2f, arena.gate.transform.position.y, 3);
		Engine.Run(80);
		Assert.InRange(arena.gate.transform.position.y, 11, 11.2f);
		Object.Destroy(enemy);
		// The gate holds for the 11 steps after Destroy and first moves down on the 12th.
		Engine.Run(11);
		Assert.InRange(arena.gate.transform.position.y, 11, 11.2f);
		Engine.Step();
		Assert.InRange(arena.gate.transform.position.y, 10.8f, 11);
		Engine.Run(60);
		Assert.InRange(arena.gate.transform.position.y, -0.2f, 0);
	}

	[Fact]
	public void ThePlayerInTheGateTriggerLosesTenAtMostEvery40Steps()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		Engine.Step();
		// (22, 1, 24) puts the player in the gate's trigger.
		arena.gg.transform.position = new Vector3(22, 1, 24);
		var drops = new List<int>();
		for (int step = 1; step <= 100; step++)
		{
			float hp = gg.hp;
			Engine.Step();
			if (gg.hp != hp) drops.Add(step);
		}
		// Ten is lost on steps 1, 41 and 81, taking hp from 100 to 70.
		Assert.Equal(new[] { 1, 41, 81 }, drops);
		Assert.Equal(70, gg.hp);
	}

	[Fact]
	public void ARestorePointRefillsHpAmmoAndStaminaOnlyWithin4UnitsThenSinksAfter2000Steps()
	{
		var arena = Play.Quiet();
		var gg = arena.gg.GetComponent<gg_s>();
		var run = arena.gui.GetComponent<gui_run_s>();
		Engine.Step();
		gg.hp = 50;
		gg.ammo[0] = gg.ammo[1] = gg.ammo[4] = 0;
		run.run = 0.5f;
		// Only this point is close enough to act; the second one checks that a point out of range
		// does nothing.
		var near = Play.Spawn(arena.restore_point, 0, 0.1f, -1.5f);
		Play.Spawn(arena.restore_point, 4.5f, 0.1f, -5);
		Engine.Run(10);
		// The refill begins on the 11th step: hp + 1 and one more of each checked ammo.
		Assert.Equal(50, gg.hp);
		Engine.Step();
		Assert.Equal(new[] { 51f, 1, 1, 1 }, new[] { gg.hp, gg.ammo[0], gg.ammo[1], gg.ammo[4] });
		// run grows by 0.0105 on each of the 11 steps: 0.5 + 0.1155 = 0.6155.
		Assert.Equal(0.5f + 11 * (0.01f + 0.0005f), run.run, 4);
		// The point out of range leaves the shared text alone while the player stands at the other.
		for (int k = 0; k < 60; k++, Engine.Step())
			Assert.Equal("Restoring...", Play.RestoreText()?.text);
		// This brings the total to 2000 steps since the point was spawned; hp is capped at 100 and
		// the point is still at 0.1.
		Engine.Run(1929);
		Assert.Equal(100, gg.hp);
		Assert.Equal(new[] { 181f, 30, 10 }, new[] { gg.ammo[0], gg.ammo[1], gg.ammo[4] });
		Assert.Equal(0.1f, near.transform.position.y, 3);
		// On step 2001 the point drops 0.03, and it is gone after 103 more steps.
		Engine.Step();
		Assert.Equal(0.07f, near.transform.position.y, 3);
		Engine.Run(103);
		Assert.True(near == null);
	}

	[Fact]
	public void TheControllerPlacesOneRestorePointAtATimeOnFreeCellsOnlyWhileThePlayerLives()
	{
		var arena = Play.Quiet();
		var grid = arena.grid_creator.GetComponent<grid_creator_s>();
		int interval = arena.restore_point_controller.GetComponent<restore_point_controller_s>().create_interval;
		arena.restore_point_controller.SetActive(true);
		// No point exists after interval steps; the first one appears on the next step.
		Engine.Run(interval);
		Assert.Equal(0, Play.Count("restore_point(Clone)"));
		Engine.Step();
		var point = GameObject.Find("restore_point(Clone)");
		var at = point.transform.position;
		Assert.Equal(0.1f, at.y, 3);
		var c = Cell(at.x, at.z);
		// The point sits on a cell centre: x = 2i - 29 and z = 2j - 29.
		Assert.Equal(new Vector2(at.x, at.z), new Vector2(c.i * 2 - 29, c.j * 2 - 29));
		Assert.Equal(0, grid.grid_array[c.i, c.j]);
		// The player stands at the point: the text is drawn on every step until the point sinks.
		arena.gg.transform.position = new Vector3(at.x, 1, at.z);
		Engine.Run(4);
		int steps = 4;
		while (point != null)
		{
			Assert.Equal("Restoring...", Play.RestoreText()?.text);
			Assert.Equal(1, Play.Count("restore_point(Clone)"));
			Engine.Step();
			steps++;
		}
		// steps counts from the move onto the point; the point must last at least 2100 steps and
		// be gone before another interval has passed.
		Assert.InRange(steps, 2100, interval);
		Assert.Equal(0, Play.Count("restore_point(Clone)"));
		arena.gg.GetComponent<gg_s>().dead = 1;
		// With dead set to 1, a full further interval creates no point.
		Engine.Run(interval);
		Assert.Equal(0, Play.Count("restore_point(Clone)"));
	}

	[Fact]
	public void SmallPartsRenameTheDecorDrawPulsesLastAndDeleteSpentSounds()
	{
		var arena = Play.Quiet();
		var sound = Play.Spawn(arena.enemy1.GetComponent<enemy1_s>().snd_enemy1, 0, 0, 0);
		Play.Spawn(arena.restore_point, 10, 0.1f, 10);
		Engine.Run(21);
		// After 21 steps, five objects are named decor_part, none is still named wall, and the
		// gate keeps its name.
		Assert.Equal(5, Play.Count("decor_part"));
		Assert.Equal(0, Play.Count("wall"));
		Assert.Equal("gate", arena.gate.name);
		Assert.NotNull(GameObject.Find("decor"));
		var pulse = GameObject.Find("restore_point_eff(Clone)");
		// A render queue of 50000 puts the pulse after other materials in Unity's draw order.
		Assert.Equal(50000, pulse.GetComponent<Renderer>().material.renderQueue);
		Engine.Run(28);
		// The spent sound object survives 49 steps and is gone on the 50th.
		Assert.True(sound != null);
		Engine.Step();
		Assert.True(sound == null);
	}
}
