// The host's part of loading the game scene: it builds the scene and its prefab templates in code
// from the game's real classes, named and wired the way the scripts look them up. Textures, clips
// and meshes are blank placeholders.
using UnityEngine;

/// <summary>
/// Prefab templates and scene objects are built in code and kept in fields; the host reads the
/// public ones, and Scene and Weapons hand the templates to the scripts that spawn them.
/// </summary>
public class Arena
{
	// Layers: 8 level, 9 player and its shots, 10 enemies, 11 enemy shots.
	public const int Level = 8, Player = 9, Enemies = 10, EnemyShots = 11;

	/// <summary>
	/// Templates that the scene's controllers and the host reach: the five enemies go into
	/// enemy_controller_s.all_enemies in this order, and restore_point goes to the restore-point
	/// controller.
	/// </summary>
	public GameObject enemy1, enemy2, enemy3, enemy4, boss, exp, spear_exp, restore_point, restore_text, acidgun_bullet;
	/// <summary>
	/// Templates handed to grid_creator_s in Scene.
	/// </summary>
	public GameObject grid_cell, pps_collider, camera_obj_prefab;
	/// <summary>
	/// Objects placed in the scene itself by Scene and Weapons, not templates.
	/// </summary>
	public GameObject gg, gg_collider, camera, camera2, weapon_box, gui, enemy_controller, grid_creator,
		restore_point_controller, boss_time, gate, gate_trigger;

	/// <summary>
	/// The position is set after parenting, so it is local to the parent; with no parent the object
	/// is a root and the numbers are world coordinates.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0)
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// A named child with only a Renderer, so scripts can show, hide or tint it; no mesh data is
	/// attached.
	/// </summary>
	static GameObject Mesh(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		var g = Obj(name, parent, x, y, z);
		g.AddComponent<Renderer>();
		return g;
	}

	static GameObject Emitter(string name, GameObject parent)
	{
		var g = Obj(name, parent);
		g.AddComponent<ParticleEmitter>();
		return g;
	}

	/// <summary>
	/// Besides adding the collider this sets the object's layer, so a call without a layer argument
	/// puts the object on layer 0, as with grid_cell.
	/// </summary>
	static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false, int layer = 0)
	{
		var box = g.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		g.layer = layer;
		return box;
	}

	/// <summary>
	/// Textures carry only a name; clips carry a name and the length the scripts read.
	/// </summary>
	static Texture2D Tex(string name) => new Texture2D { name = name };
	static AnimationClip Clip(string name, float length) => new AnimationClip { name = name, length = length };

	// A sound: its source and a deleter that removes it once the clip is over.
	static GameObject Sound(string name, float length)
	{
		var g = Obj(name);
		g.AddComponent<AudioSource>().clip = new AudioClip { name = name, length = length };
		// The deleter counts fixed steps, so the clip length is turned into steps and the cast
		// drops any fraction: a 2 s clip at a 0.02 s fixed step gives 100.
		g.AddComponent<sound_deleter_s>().time = (int)(length / Time.fixedDeltaTime);
		return Engine.Prefab(g);
	}

	// Smoke that stops emitting and removes itself.
	static GameObject Smoke(string name)
	{
		// Smoke has no parent, so the emitter is itself the root of the template.
		var g = Emitter(name, null);
		g.AddComponent<bombgun_smoke_s>();
		return Engine.Prefab(g);
	}

	// A flash that fades itself out.
	static GameObject Flash(string name)
	{
		var g = Mesh(name, null);
		g.AddComponent<sphere_s>();
		return Engine.Prefab(g);
	}

	/// <summary>
	/// A renderer-only template run by one script of type T.
	/// </summary>
	static GameObject Sprite<T>(string name) where T : MonoBehaviour, new()
	{
		var g = Mesh(name, null);
		g.AddComponent<T>();
		return Engine.Prefab(g);
	}

	/// <summary>
	/// Prefabs must run before Scene: Scene hands out end_gui, restore_point, grid_cell and the
	/// other templates, which would still be null in the other order.
	/// </summary>
	public static Arena Build()
	{
		var a = new Arena();
		a.Prefabs();
		a.Scene();
		return a;
	}

	/// <summary>
	/// Templates that only this class uses; Weapons and Scene wire them into weapon_anim_s and the
	/// scene.
	/// </summary>
	GameObject machinegun_ef, machinegun_collet, machinegun_hole, spark, acid_particle,
		acid_smoke, frozen_bullet, frozen_flash, frozen_part, fire_coll, fire_distort, bombgun_bullet, bombgun_flare,
		bombgun_smoke, shocker_ef1, shocker_round_ef, shocker_centr, shocker_bullet, spear_distort, spear_shell,
		blood_base, blood_exp, end_gui, enemy3_info, boss_arrived;

	/// <summary>
	/// Order matters here: each template is built before the one that references it. So
	/// burned_piece, exp_line and exp_distort come before the bursts, exp before the bomb shell,
	/// spear_exp before the spear shell, blood_exp before the enemies, and boss_bullet_exp before
	/// both enemy bullets.
	/// </summary>
	void Prefabs()
	{
		var burned_piece = Obj("burned_piece");
		// The flame is a child of the piece, so it belongs to the same template.
		burned_piece.AddComponent<burned_piece_s>().my_flame = Emitter("flame", burned_piece);
		Engine.Prefab(burned_piece);
		var exp_line = Obj("exp_line");
		exp_line.AddComponent<exp_line_s>().my_plane = Mesh("plane", exp_line);
		Engine.Prefab(exp_line);
		var exp_distort = Obj("exp_distort");
		Mesh("distort", exp_distort).AddComponent<exp_distort_s>();
		Engine.Prefab(exp_distort);

		// Burst does not register its result, so exp gets its sound first and is registered
		// afterwards; spear_exp has no sound and is registered at once.
		exp = Burst<exp_s>("exp", burned_piece, exp_line, exp_distort);
		exp.GetComponent<exp_s>().snd_exp = Sound("snd_exp", 2);
		Engine.Prefab(exp);
		spear_exp = Engine.Prefab(Burst<spear_exp_s>("spear_exp", burned_piece, exp_line, exp_distort));

		// Machine gun: muzzle flash, casing, hole with sparks and smoke, sparks.
		machinegun_ef = Obj("machinegun_ef");
		// The flash child runs its own script and is not referenced from machinegun_ef_s; the
		// impulse and the smoke are.
		var mef = machinegun_ef.AddComponent<machinegun_ef_s>();
		Mesh("flash", machinegun_ef).AddComponent<machinegun_ef1_s>();
		mef.impuls = Mesh("impuls", machinegun_ef);
		mef.smoke = Emitter("smoke", machinegun_ef);
		Engine.Prefab(machinegun_ef);
		machinegun_collet = Obj("machinegun_collet");
		machinegun_collet.AddComponent<machinegun_collet_s>().my_mesh = Mesh("mesh", machinegun_collet);
		Engine.Prefab(machinegun_collet);
		machinegun_hole = Obj("machinegun_hole");
		var mh = machinegun_hole.AddComponent<machinegun_hole_s>();
		mh.mesh = Mesh("mesh", machinegun_hole);
		// The spark and the smoke are separate templates that the hole holds, not children of it.
		mh.spark = Sprite<hole_spark_s>("hole_spark");
		mh.hole_smoke = Smoke("hole_smoke");
		Engine.Prefab(machinegun_hole);
		spark = Obj("spark");
		spark.AddComponent<spark_s>().mesh = Mesh("mesh", spark);
		Engine.Prefab(spark);

		// Acid gun: bullet, droplets, hole and blast.
		var acid_particle2 = Obj("acid_particle2");
		acid_particle2.AddComponent<acid_particle2_s>().mesh = Mesh("mesh", acid_particle2);
		Engine.Prefab(acid_particle2);
		// The hole's root is itself an emitter, with the hole mesh as a child.
		var acidgun_hole = Emitter("acidgun_hole", null);
		var ah = acidgun_hole.AddComponent<acidgun_hole_s>();
		ah.hole = Mesh("hole", acidgun_hole);
		// The hole throws acid_particle2 droplets; acid_particle, below, is a separate droplet
		// template that the weapon gets.
		ah.acid_particle = acid_particle2;
		Engine.Prefab(acidgun_hole);
		acidgun_bullet = Obj("acidgun_bullet");
		var ab = acidgun_bullet.AddComponent<acidgun_bullet_s>();
		Mesh("mesh", acidgun_bullet).AddComponent<acidgun_bullet_ef1>();
		ab.acidgun_hole = acidgun_hole;
		ab.acidgun_exp = Flash("acidgun_exp");
		Engine.Prefab(acidgun_bullet);
		acid_particle = Obj("acid_particle");
		acid_particle.AddComponent<acid_particle_s>().mesh = Mesh("mesh", acid_particle);
		Engine.Prefab(acid_particle);
		acid_smoke = Smoke("acid_smoke");

		// Frozenizer.
		var frozen_sphere = Obj("frozen_sphere");
		var fs = frozen_sphere.AddComponent<frozen_sphere_s>();
		fs.mesh1 = Mesh("mesh1", frozen_sphere); fs.mesh2 = Mesh("mesh2", frozen_sphere);
		Engine.Prefab(frozen_sphere);
		frozen_bullet = Obj("frozen_bullet");
		var fb = frozen_bullet.AddComponent<frozen_bullet_s>();
		fb.mesh1 = Mesh("mesh1", frozen_bullet);
		// The bullet holds the sphere template rather than a child.
		fb.frozen_sphere = frozen_sphere;
		Engine.Prefab(frozen_bullet);
		frozen_flash = Flash("frozen_flash");
		frozen_part = Obj("frozen_part");
		var fp = frozen_part.AddComponent<frozen_part_s>();
		fp.mesh1 = Mesh("mesh1", frozen_part); fp.mesh2 = Mesh("mesh2", frozen_part);
		Engine.Prefab(frozen_part);

		// Fire gun: invisible fire triggers and distortion.
		fire_coll = Obj("fire_coll");
		Box(fire_coll, Vector3.one, true, Player);
		var fc = fire_coll.AddComponent<fire_coll_s>();
		// The trigger and the distortion below both get speed 0.5.
		fc.speed = 0.5f;
		fc.smoke = Smoke("fire_smoke");
		Engine.Prefab(fire_coll);
		fire_distort = Mesh("fire_distort", null);
		fire_distort.GetComponent<Renderer>().enabled = false;
		fire_distort.AddComponent<fire_distort_s>().speed = 0.5f;
		Engine.Prefab(fire_distort);

		// Bomb gun: a lobbed bomb that bursts into the explosion.
		bombgun_bullet = Shell("bombgun_bullet", exp);
		bombgun_flare = Flash("bombgun_flare");
		bombgun_smoke = Smoke("bombgun_smoke");

		// Shocker: charge orb, bullet, rings and lightning.
		var lighting = Obj("shocker_lighting");
		lighting.AddComponent<shocker_lighting_s>().mesh = Mesh("mesh", lighting);
		Engine.Prefab(lighting);
		// lighting, the centre distortion and the centre ring are single templates shared by the
		// charge orb and the bullet.
		var centr_distor = Sprite<shocker_centr_distor_s>("shocker_centr_distor");
		var centr_round = Obj("shocker_centr_round");
		centr_round.AddComponent<shocker_centr_round_s>().mesh1 = Mesh("mesh", centr_round);
		Engine.Prefab(centr_round);
		shocker_round_ef = Sprite<shocker_round_ef_s>("shocker_round_ef");
		shocker_ef1 = Obj("shocker_ef1");
		shocker_ef1.AddComponent<shocker_ef1_s>().particle = Emitter("particle", shocker_ef1);
		Engine.Prefab(shocker_ef1);
		shocker_centr = Mesh("shocker_centr", null);
		var sc = shocker_centr.AddComponent<shocker_centr_s>();
		sc.sphere2 = Mesh("sphere2", shocker_centr);
		sc.flare1_obj = Emitter("flare1", shocker_centr); sc.flare2_obj = Emitter("flare2", shocker_centr);
		sc.lighting = lighting; sc.shocker_centr_distor = centr_distor; sc.centr_round = centr_round;
		Engine.Prefab(shocker_centr);
		shocker_bullet = Obj("shocker_bullet");
		var sb = shocker_bullet.AddComponent<shocker_bullet_s>();
		sb.mesh = Mesh("mesh", shocker_bullet); sb.sphere2 = Mesh("sphere2", shocker_bullet);
		sb.flare1_obj = Emitter("flare1", shocker_bullet); sb.flare2_obj = Emitter("flare2", shocker_bullet);
		sb.fog = Emitter("fog", shocker_bullet);
		// small_lighting gets the same template as lighting.
		sb.lighting = lighting; sb.small_lighting = lighting; sb.shocker_centr_distor = centr_distor; sb.centr_round = centr_round;
		Engine.Prefab(shocker_bullet);

		// Spear: nothing in the scripts flies the thrown shell, so it is a shell like the bomb's
		// whose burst is the spear explosion.
		spear_distort = Sprite<spear_distort_s>("spear_distort");
		spear_shell = Shell("spear_shell", spear_exp);
		// Shell returns only the root, so the mesh child is reached through its bombgun_bullet_s;
		// the distortion is added after Shell has already registered the shell.
		Mesh("shell", spear_shell.GetComponent<bombgun_bullet_s>().mesh).AddComponent<spear_shell_distort_s>();

		// Blood.
		var blood_blob = Obj("blood_blob");
		blood_blob.AddComponent<blood_blob_s>().mesh = Mesh("mesh", blood_blob);
		Engine.Prefab(blood_blob);
		blood_base = Obj("blood_base");
		blood_base.AddComponent<blood_base_s>().blob = blood_blob;
		Engine.Prefab(blood_base);
		blood_exp = Engine.Prefab(Emitter("blood_exp", null));

		// Each lambda calls Sound and Remains afresh, so enemy1 and enemy2 get separate
		// snd_enemy_dead and remains templates with the same names.
		enemy1 = Enemy<enemy1_s>("enemy1", s => { s.death_mesh = Remains("enemy1_dead"); s.blood_exp = blood_exp; s.snd_enemy1 = Sound("snd_enemy1", 1); s.sound_exp = Sound("snd_enemy_dead", 1); });
		enemy2 = Enemy<enemy2_s>("enemy2", s => { s.death_mesh = Remains("enemy2_dead"); s.blood_exp = blood_exp; s.snd_enemy2 = Sound("snd_enemy2", 1); s.sound_exp = Sound("snd_enemy_dead", 1); });
		// enemy3's remains are a single mesh with enemy3_dead_s, not a Remains body.
		var enemy3_dead = Mesh("enemy3_dead", null);
		enemy3_dead.AddComponent<enemy3_dead_s>();
		Engine.Prefab(enemy3_dead);
		enemy3 = Enemy<enemy3_s>("enemy3", s => { s.enemy3_dead = enemy3_dead; s.snd_enemy3 = Sound("snd_enemy3", 1); });
		var enemy4_bullet = Obj("enemy4_bullet");
		// The layer is set directly; unlike boss_bullet, this bullet gets no Box.
		enemy4_bullet.layer = EnemyShots;
		var eb = enemy4_bullet.AddComponent<enemy4_bullet_s>();
		eb.sphere1 = Mesh("sphere1", enemy4_bullet); eb.sphere2 = Mesh("sphere2", enemy4_bullet);
		eb.speed = 0.3f;
		var boss_bullet_exp = Obj("boss_bullet_exp");
		boss_bullet_exp.AddComponent<boss_bullet_exp_s>().sphere = Mesh("sphere", boss_bullet_exp);
		// The same boss_bullet_exp template also serves the boss bullet below.
		eb.exp = Engine.Prefab(boss_bullet_exp);
		Engine.Prefab(enemy4_bullet);
		enemy4 = Enemy<enemy4_s>("enemy4", s => { s.enemy4_bullet = enemy4_bullet; s.enemy4_dead = Remains("enemy4_dead"); s.blood_exp = blood_exp; });
		var boss_bullet = Obj("boss_bullet");
		Box(boss_bullet, Vector3.one, true, EnemyShots);
		var bb = boss_bullet.AddComponent<boss_bullet_s>();
		bb.sphere1 = Mesh("sphere1", boss_bullet); bb.sphere2 = Mesh("sphere2", boss_bullet);
		bb.speed = 0.3f;
		bb.exp = boss_bullet_exp;
		Engine.Prefab(boss_bullet);
		// Enemy has already given the boss its run clip and, where the fields exist, attack and
		// idle clips; this adds its own attack1, attack2 and death clips.
		boss = Enemy<boss_s>("boss", s =>
		{
			s.anim_attack1 = Clip("attack1", 1.2f); s.anim_attack2 = Clip("attack2", 1.5f); s.anim_death = Clip("death", 2);
			s.bullet = boss_bullet; s.boss_dead = Remains("boss_dead");
			s.snd_enemy4 = Sound("snd_boss", 1); s.snd_boss_bullet = Sound("snd_boss_bullet", 1);
			// wire runs before Enemy registers the template, so the target becomes a child of the
			// boss template.
			s.target_obj = Obj("boss_target", s.gameObject);
		});

		// Restore point and its text.
		restore_text = Obj("restore_text");
		var rt = restore_text.AddComponent<restore_text_s>();
		rt.one_string = "Restoring...";
		rt.screen_side = TextAnchor.LowerCenter;
		Engine.Prefab(restore_text);
		restore_point = Obj("restore_point");
		var rp = restore_point.AddComponent<restore_point_s>();
		rp.ef = Sprite<restor_point_eff_s>("restore_point_eff");
		// render_depth_s is added after Sprite has already registered the effect.
		rp.ef.AddComponent<render_depth_s>();
		rp.restore_text = restore_text;
		Engine.Prefab(restore_point);

		end_gui = Obj("end_gui");
		// end_gui is handed to gg_s in Scene.
		end_gui.AddComponent<background_drawer_s>().image = Tex("end_screen");
		Engine.Prefab(end_gui);
		// These two sound templates go to enemy_controller_s and boss_time_s in Scene.
		enemy3_info = Sound("enemy3_info", 3);
		boss_arrived = Sound("boss_arrived", 3);

		// Grid parts: a cell tile (its trigger just inside the cell, so neighbours do not touch), a
		// merged collider and the top-down setup camera.
		grid_cell = Obj("grid_cell");
		// The tile spans 0 to 10, and the trigger is centred at 5 with size 9.8, so it reaches
		// from 0.1 to 9.9; two tiles laid side by side keep a 0.2 gap.
		Box(grid_cell, new Vector3(9.8f, 0.2f, 9.8f), true).center = new Vector3(5, 0, 5);
		grid_cell.AddComponent<cell_s>().plane = Mesh("plane", grid_cell);
		Engine.Prefab(grid_cell);
		pps_collider = Obj("pps_collider");
		// Solid and on the Level layer: the centre at 0.5 with height 1 puts the box from 0 to 1,
		// over the same 0 to 10 square as the cell.
		Box(pps_collider, new Vector3(10, 1, 10), false, Level).center = new Vector3(5, 0.5f, 5);
		var shown = Mesh("pps_collider_mesh", pps_collider);
		// The tag and the hidden renderer are on the child, not on the collider's root.
		shown.tag = "pps_collider";
		shown.GetComponent<Renderer>().enabled = false;
		Engine.Prefab(pps_collider);
		camera_obj_prefab = Obj("pps_camera");
		camera_obj_prefab.AddComponent<Camera>();
		Engine.Prefab(camera_obj_prefab);
	}

	// An explosion: two rings, two spheres and a light, and the debris, flashes and distortion it
	// spawns.
	static GameObject Burst<T>(string name, GameObject piece, GameObject line_ef, GameObject distort) where T : MonoBehaviour, new()
	{
		// Fields are set by reflection, so T must declare public ring1, ring2, sphere1, sphere2,
		// light_obj, piece, line_ef and distort; GetField gives null for a missing name and
		// SetValue then throws. The template is returned unregistered.
		var g = Obj(name);
		var s = g.AddComponent<T>();
		var t = typeof(T);
		foreach (var part in new[] { "ring1", "ring2", "sphere1", "sphere2" }) t.GetField(part).SetValue(s, Mesh(part, g));
		var light = Obj("light", g);
		light.AddComponent<Light>();
		t.GetField("light_obj").SetValue(s, light);
		t.GetField("piece").SetValue(s, piece);
		t.GetField("line_ef").SetValue(s, line_ef);
		t.GetField("distort").SetValue(s, distort);
		return g;
	}

	// A thrown shell (bomb or spear): a trigger body that the bomb script flies and bursts.
	GameObject Shell(string name, GameObject burst)
	{
		// A 0.4 trigger cube on the Player layer with mass 10 and drag 0.5; the burst is whatever
		// template the caller passes.
		var g = Obj(name);
		var body = g.AddComponent<Rigidbody>();
		body.mass = 10;
		body.drag = 0.5f;
		Box(g, new Vector3(0.4f, 0.4f, 0.4f), true, Player);
		var s = g.AddComponent<bombgun_bullet_s>();
		s.mesh = Mesh("mesh", g);
		s.sphere_mesh = Mesh("sphere", g);
		s.exp = burst;
		return Engine.Prefab(g);
	}

	// Remains that sink away, with body parts thrown off and a dripping emitter.
	GameObject Remains(string name)
	{
		// The sinking script is on the root; the drip emitter and the parts are children.
		var g = Obj(name);
		g.AddComponent<dead_mesh_s>();
		Emitter("drip", g);
		for (int i = 0; i < 3; i++)
		{
			// Three heavy parts, part0 to part2, all start at the same point half a unit up, each
			// with a solid 0.3 box on the Enemies layer.
			var part = Mesh("part" + i, g, 0, 0.5f, 0);
			var body = part.AddComponent<Rigidbody>();
			body.mass = 100;
			body.drag = 1;
			Box(part, new Vector3(0.3f, 0.3f, 0.3f), false, Enemies);
			part.AddComponent<enemy_death_part_s>();
		}
		return Engine.Prefab(g);
	}

	// An enemy: tagged body on the enemy layer, pushed by a rigidbody, steered by pps_obj_s, with an
	// animated mesh.
	GameObject Enemy<T>(string name, System.Action<T> wire) where T : MonoBehaviour, new()
	{
		// The enemy tag is what Program counts and aims at; the body is a solid 1 x 1.6 x 1 box on
		// Enemies, and pps_obj_s is told to ignore that same layer.
		var g = Obj(name);
		g.tag = "enemy";
		Box(g, new Vector3(1, 1.6f, 1), false, Enemies);
		var body = g.AddComponent<Rigidbody>();
		body.mass = 10;
		body.drag = 5;
		g.AddComponent<pps_obj_s>().ignore_layer_number = Enemies;
		var mesh = Mesh("mesh", g);
		mesh.AddComponent<Animation>();
		var s = g.AddComponent<T>();
		var t = typeof(T);
		// mesh and anim_run are required: GetField gives null for a missing field and the call
		// throws. attack and idle use ?., so a script without those fields is left alone.
		t.GetField("mesh").SetValue(s, mesh);
		t.GetField("anim_run").SetValue(s, Clip("run", 1));
		t.GetField("anim_attack")?.SetValue(s, Clip("attack", 1.2f));
		t.GetField("anim_idle")?.SetValue(s, Clip("idle", 2));
		// The Animation's default clip is the same run clip, read back from the script's field.
		mesh.GetComponent<Animation>().clip = (AnimationClip)t.GetField("anim_run").GetValue(s);
		// wire runs after the common fields, so it can overwrite them, and before registration, so
		// anything it adds goes into the template.
		wire(s);
		return Engine.Prefab(g);
	}

	void Scene()
	{
		new GameObject("start_variable").AddComponent<start_variable_s>();

		// The ground box is 1 high and centred at -0.5, so its top is at y = 0; at 80 wide it
		// reaches 40 each way, past the walls at 30.
		var terrain = Obj("Terrain", null, 0, -0.5f, 0);
		Box(terrain, new Vector3(80, 1, 80), false, Level);

		// Walls round the arena, one across the middle and a gate by the north-east spawn point.
		var decor = Obj("decor");
		// Each tuple is x, z and the wall's size on x and z. The outer walls, 2 thick at ±29, span
		// -30 to 30, and the middle wall covers x -8 to 8 and z 6 to 8. All walls are 3 high, from
		// y 0 to 3.
		foreach (var (x, z, sx, sz) in new[] { (0f, -29f, 60f, 2f), (0f, 29f, 60f, 2f), (-29f, 0f, 2f, 60f), (29f, 0f, 2f, 60f), (0f, 7f, 16f, 2f) })
			Box(Mesh("wall", decor, x, 1.5f, z), new Vector3(sx, 3, sz), false, Level);
		gate = Mesh("gate", decor, 20, 0, 20);
		Box(gate, new Vector3(6, 3, 0.5f), false, Level);
		// decor_renamer_s is added after the walls and the gate exist under decor.
		decor.AddComponent<decor_renamer_s>();
		// The 8 x 8 trigger at (22, 22) covers 18 to 26 on x and z, taking in the north-east spawn
		// point and the gate at (20, 20).
		gate_trigger = Obj("gate_trigger", null, 22, 1, 22);
		Box(gate_trigger, new Vector3(8, 3, 8), true, Player);
		gate_trigger.AddComponent<for_gate_s>().my_gate = gate;

		foreach (var (x, z) in new[] { (22f, 22f), (-22f, 22f), (22f, -22f), (-22f, -22f) })
		{
			var point = Obj("create_point", null, x, 0, z);
			point.tag = "create_point";
			// Each point faces the centre: at (22, 22) the look direction is (-22, 0, -22).
			point.transform.rotation = Quaternion.LookRotation(new Vector3(-x, 0, -z));
		}

		// The player: body, collider, yaw holder; the camera with the weapons and overlays.
		gg = Obj("gg", null, 0, 1, -5);
		gg.layer = Player;
		gg.AddComponent<Rigidbody>();
		gg_collider = Obj("gg_collider", gg);
		Box(gg_collider, new Vector3(2, 2, 2), false, Player);
		var g = gg.AddComponent<gg_s>();
		g.walk_speed = 5;
		g.run_speed = 9;
		g.rot_obj = Obj("rot_obj", gg);
		g.sound_dead = Sound("sound_dead", 3);
		g.end_gui = end_gui;

		camera = Obj("camera", null, 0, 1.3f, -5);
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioListener>();
		camera.AddComponent<camera_s>();
		// camera_s.set_eff finds these two overlays among the camera's children and restarts them.
		Mesh("shocker_electro_ef", camera, 0, 0, 0.5f).AddComponent<shocker_electro_ef_s>();
		Mesh("shocker_electro_ef2", camera, 0, 0, 0.6f).AddComponent<shocker_electro_ef_s>();
		Obj("long_target", camera, 0, 0, 100);
		// camera2 is a child with its own camera_s, so the quality controller's off and on can
		// disable and enable its Camera.
		camera2 = Obj("camera2", camera);
		camera2.AddComponent<Camera>();
		camera2.AddComponent<camera_s>();
		// Weapons must run after the camera exists, since weapon_box is parented to it.
		Weapons();

		gui = Obj("gui");
		var gs = gui.AddComponent<gui_s>();
		gs.cross = Tex("cross");
		gs.blood_screen = Tex("blood_screen");
		gui.AddComponent<gui_run_s>().image = Tex("run_bar");
		var hp = gui.AddComponent<gui_hp_s>();
		hp.screen_side = TextAnchor.LowerLeft;
		var weapon_ico = Obj("weapon_ico", gui);
		// All three gauges sit on one weapon_ico object, each filled by Gauge.
		Gauge(weapon_ico.AddComponent<machinegun_ico_s>(), "machinegun");
		Gauge(weapon_ico.AddComponent<acidgun_ico_s>(), "acidgun");
		Gauge(weapon_ico.AddComponent<bombgun_ico_s>(), "bombgun");

		new GameObject("cursor_lock").AddComponent<cursor_lock>();
		new GameObject("fps").AddComponent<fps_s>();
		new GameObject("quality_controller").AddComponent<quality_controller_s>();
		Emitter("fog_effect", null);
		var music = new GameObject("music_controller");
		music.AddComponent<AudioSource>();
		var mc = music.AddComponent<music_controller_s>();
		mc.mus_menu = new AudioClip { name = "mus_menu", length = 60 };
		mc.mus1 = new AudioClip { name = "mus1", length = 90 };
		mc.mus2 = new AudioClip { name = "mus2", length = 100 };
		mc.mus3 = new AudioClip { name = "mus3", length = 120 };

		enemy_controller = Obj("enemy_controller");
		var ec = enemy_controller.AddComponent<enemy_controller_s>();
		// Kept in this order: enemy1 to enemy4, then the boss.
		ec.all_enemies = new[] { enemy1, enemy2, enemy3, enemy4, boss };
		ec.enemy3_info = enemy3_info;
		// The special enemy's counter starts at 2000 and fires when it equals this: the first comes
		// 500 steps in, then one every 2500.
		ec.jagg_need_rel = 2500;

		// A 30 x 30 grid of 2-unit cells over the arena; the walls' cells are blocked.
		grid_creator = Obj("grid_creator", null, -30, 0, -30);
		grid_creator.tag = "tag_pps";
		var gc = grid_creator.AddComponent<grid_creator_s>();
		gc.release = true;
		gc.cell_size = 2;
		gc.size_x = 30;
		gc.size_y = 30;
		gc.grid_cell = grid_cell;
		gc.my_collider = pps_collider;
		gc.pps_camera = camera_obj_prefab;
		gc.start_point = Obj("start_point", null, -30, 0, -30);
		gc.colliders = Obj("colliders");
		// Blocked cells are the border ring, where i or j is 0 or 29, under the outer walls (cell
		// 0 spans -30 to -28). The others are j = 18 with i from 11 to 18, which spans -8 to 8 on
		// x and 6 to 8 on z: the middle wall. fill_count is used and then raised, ending at 116 +
		// 8 = 124.
		for (int i = 0; i < 30; i++)
			for (int j = 0; j < 30; j++)
				if (i == 0 || j == 0 || i == 29 || j == 29 || (j == 18 && i >= 11 && i <= 18))
					gc.convert_array[gc.fill_count++] = new Vector2(i, j);

		restore_point_controller = Obj("restore_point_controller");
		var rpc = restore_point_controller.AddComponent<restore_point_controller_s>();
		rpc.restore_point = restore_point;
		rpc.create_interval = 2200;

		boss_time = Obj("boss_time");
		boss_time.AddComponent<boss_time_s>().boss_arrived = boss_arrived;
	}

	/// <summary>
	/// Reflection again: the icon script must have public scales, image_on_back, image_on_up and
	/// image_item. The 17 scale textures are named item_scale0 to item_scale16, for example
	/// machinegun_scale16, and new back and frame textures are made on each call.
	/// </summary>
	static void Gauge(MonoBehaviour ico, string item)
	{
		var t = ico.GetType();
		var scales = new Texture2D[17];
		for (int i = 0; i < 17; i++) scales[i] = Tex(item + "_scale" + i);
		t.GetField("scales").SetValue(ico, scales);
		t.GetField("image_on_back").SetValue(ico, Tex("ico_back"));
		t.GetField("image_on_up").SetValue(ico, Tex("ico_frame"));
		t.GetField("image_item").SetValue(ico, Tex(item));
	}

	// The hand with the seven weapons and every part weapon_anim_s looks up by name.
	void Weapons()
	{
		// The hand sits right of, below and ahead of the camera: 0.2, -0.18, 0.4 in the camera's
		// local space.
		weapon_box = Obj("weapon_box", camera, 0.2f, -0.18f, 0.4f);
		// Each weapon mesh gets its named parts as children, all placed 0.6 ahead of the weapon.
		GameObject W(string name, params string[] parts)
		{
			var w = Mesh(name, weapon_box);
			foreach (var p in parts) Mesh(p, w, 0, 0, 0.6f);
			return w;
		}
		// The array order is the weapons_mesh order, and the indices below rely on it: 2 is the
		// frozenizer, 3 the fire gun, 6 the spear.
		var meshes = new[]
		{
			W("machinegun", "rot_part1", "rot_part2", "rot_part3", "machinegun_point", "machinegun_collet_point"),
			W("acidgun", "acid_pomp_mesh1", "acid_pomp_mesh2", "acid_pomp_mesh3", "acidgun_point"),
			W("frozenizer", "frozenizer_rot", "frozenizer_rot2", "frozenizer_rot3", "frozenizer_rot4"),
			W("firegun", "firegun_rot_part"),
			W("bombgun", "bombgun_rot1", "bombgun_rot2", "bombgun_point"),
			W("shocker", "shocker_rot"),
			W("spear", "spear_rot_part1", "spear_rot_part2", "spear_mesh"),
		};
		// The frozen bullet looks for hits from 2 units behind itself: its muzzle sits far enough
		// forward that this start stays inside the player's collider at the gun's rest pose.
		Mesh("frozen_point", meshes[2], 0, 0, 1);
		Mesh("demon_hand", weapon_box);
		foreach (var e in new[] { "firegun_ef1", "firegun_ef2", "firegun_flame" }) Emitter(e, meshes[3]);
		foreach (var e in new[] { "spear_eff1", "spear_eff2" }) Emitter(e, meshes[6]);
		Obj("weapon_light", weapon_box).AddComponent<Light>().enabled = false; // off until a shot flashes it
		// The fire gun's light exists but starts at intensity 0.
		Obj("firegun_light", meshes[3]).AddComponent<Light>().intensity = 0;

		// The script is added last, once every mesh, part and light exists under weapon_box.
		var w = weapon_box.AddComponent<weapon_anim_s>();
		w.weapons_mesh = meshes;
		w.machinegun_ef = machinegun_ef; w.machinegun_collet = machinegun_collet; w.machinegun_hole = machinegun_hole; w.spark = spark;
		w.acidgun_bullet = acidgun_bullet; w.acid_particle = acid_particle; w.acid_smoke = acid_smoke;
		w.frozen_bullet = frozen_bullet; w.frozen_flash = frozen_flash; w.frozen_part = frozen_part;
		w.fire_coll = fire_coll; w.fire_distort = fire_distort;
		w.bombgun_bullet = bombgun_bullet; w.bombgun_flare = bombgun_flare; w.bombgun_smoke = bombgun_smoke;
		w.shocker_ef1 = shocker_ef1; w.shocker_round_ef = shocker_round_ef; w.shocker_centr = shocker_centr; w.shocker_bullet = shocker_bullet;
		w.spear_distort = spear_distort; w.spear_shell = spear_shell;
		w.blood_base = blood_base;
		// Each weapon sound is a fresh template whose deleter step count follows its length.
		w.snd_machinegun = Sound("snd_machinegun", 0.3f); w.snd_acidgun = Sound("snd_acidgun", 0.5f); w.snd_bombgun = Sound("snd_bombgun", 0.5f);
	}
}
