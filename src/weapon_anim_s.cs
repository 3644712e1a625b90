/*
 * Drives the player's first-person weapon on every physics step. FixedUpdate reads the number keys
 * and Update reads the wheel and right button; both reset anim_rel and ready_to_fire, so
 * basic_anim lowers the hand, swaps the visible renderers through show_weapon and raises it again.
 * Once ready_to_fire has counted to 20, the process method for current_weapon runs. Each process
 * method pairs a small tick counter for its recoil cycle with input, ammo in gg_s.ammo,
 * camera-based raycasts from my_ray, and effect spawns gated by graphic_level and sound. State
 * such as shot_ray and the weapon light fade carries from one shot into the next, and Start must
 * run first because every method uses the objects it finds by name.
 */
using System;
using UnityEngine;
using UnityScript;
using UnityScript.Lang;

[Serializable]
public class weapon_anim_s : MonoBehaviour
{
    /// <summary>
    /// Shared loop counter reused by Start, show_weapon and the effect-spawning loops, so none of
    /// these may run inside another that also uses it.
    /// </summary>
    private int i;

    private int i2;

    public GameObject[] weapons_mesh;

    /// <summary>
    /// Renderers per weapon: the row is the index in weapons_mesh and the column follows the order
    /// from GetComponentsInChildren. Unfilled slots stay null.
    /// </summary>
    public Renderer[,] all_parts = new Renderer[20, 20];

    /// <summary>
    /// show_weapon toggles only the first 15 columns of all_parts, so renderers past the fifteenth
    /// child keep whatever enabled state they had.
    /// </summary>
    private int max_parts = 15;

    private int[] weapon_is_earned = new int[7];

    private int change_anim;

    /// <summary>
    /// Hand animation phase for basic_anim. 0 lowers the hand until it passes the threshold and
    /// then shows the current weapon; 1 raises it back into view. Every weapon switch sets it to 0.
    /// </summary>
    private int anim_rel;

    /// <summary>
    /// Index into weapons_mesh and the all_parts rows. FixedUpdate dispatches 0 to
    /// machinegun_process, 1 to acidgun, 2 to frozenizer, 3 to firegun, 4 to bombgun, 5 to shocker
    /// and 6 to spear.
    /// </summary>
    public int current_weapon;

    private float smooth_var;

    private float smooth_var_angle;

    /// <summary>
    /// Sway speed in degrees per physics tick, added to smooth_var_angle. basic_anim keeps it
    /// between 1 and 8.
    /// </summary>
    private float run;

    private int shot_anim;

    /// <summary>
    /// Ticks into the current machine gun recoil cycle. Tick 1 is the shot, and the counter wraps
    /// to 0 once it passes 2 × machinegun_rel.
    /// </summary>
    private int shot_anim_rel;

    private Vector3[] start_coords = new Vector3[7];

    /// <summary>
    /// Recoil half-period in ticks, chosen from machinegun_rot_speed so that faster barrel spin
    /// gives a shorter cycle.
    /// </summary>
    private float machinegun_rel;

    /// <summary>
    /// Barrel spin value. The barrel parts turn a fifth of it in degrees each tick; each shot adds
    /// 10 up to a cap of 80, and each idle tick removes 1.
    /// </summary>
    private float machinegun_rot_speed;

    private GameObject machinegun_rot_part1;

    private GameObject machinegun_rot_part2;

    private GameObject machinegun_rot_part3;

    private gg_s gg_s;

    public GameObject machinegun_ef;

    private GameObject machinegun_point;

    private Light weapon_light;

    /// <summary>
    /// Remaining weapon light intensity. weapon_light_process lowers it by 0.1 per tick and
    /// switches the light off when it runs out.
    /// </summary>
    private float off_light;

    private GameObject machinegun_collet_point;

    public GameObject machinegun_collet;

    /// <summary>
    /// Fire hold-over counter. Holding fire with ammo pins it at 15; otherwise it counts down, and
    /// the machine gun keeps cycling while it is above zero.
    /// </summary>
    private int m_rel;

    public GameObject machinegun_hole;

    /// <summary>
    /// Last hit from my_ray, kept between shots because get_bullet_pos sizes its spread from the
    /// previous hit distance.
    /// </summary>
    private RaycastHit shot_ray;

    private GameObject my_camera;

    private gui_s gui_s;

    public GameObject spark;

    private spark_s spark_s;

    /// <summary>
    /// Ticks since the last weapon switch, capped at 20. Weapon processes run only once it reaches
    /// 20, which gives the switch animation time to finish before firing.
    /// </summary>
    private int ready_to_fire;

    private GameObject acid_pomp1;

    private GameObject acid_pomp2;

    private GameObject acid_pomp3;

    /// <summary>
    /// Pump stroke direction. 0 moves pistons 1 and 3 up and piston 2 down; 1 reverses this. It
    /// flips when any piston reaches -0.03 or 0.014.
    /// </summary>
    private float acid_pomp_dir;

    /// <summary>
    /// Pump piston step per tick. Each acid shot tops it up, and it then decays by 0.00009 per tick
    /// to zero.
    /// </summary>
    private float pomp_speed = 0.001f;

    private int acidgun_rel;

    /// <summary>
    /// Set to 1 by an acid shot and cleared by acidgun_anim at the end of its 10-tick recoil. No
    /// new shot can start while it is 1.
    /// </summary>
    private int acid_start;

    private GameObject acidgun_point;

    public GameObject acidgun_bullet;

    private acidgun_bullet_s acidgun_bullet_s;

    private GameObject long_target;

    public GameObject acid_particle;

    private acid_particle_s acid_particle_s;

    public GameObject acid_smoke;

    private GameObject frozenizer_rot1;

    private GameObject frozenizer_rot2;

    private GameObject frozenizer_rot3;

    private GameObject frozenizer_rot4;

    private int frozenizer_rel;

    /// <summary>
    /// Plays the same role as acid_start for the frozenizer, but over a 16-tick recoil.
    /// </summary>
    private int frozenizer_start;

    private float frozenizer_rot_sp;

    public GameObject frozen_bullet;

    private GameObject frozen_point;

    private frozen_bullet_s frozen_bullet_s;

    public GameObject frozen_flash;

    public GameObject frozen_part;

    /// <summary>
    /// Flame build-up. It rises 0.3 per held tick until it reaches at least 10 and falls 0.3 per
    /// released tick to 0. It drives the barrel spin, the wobble speed and the second emitter.
    /// </summary>
    private float flame_length;

    private GameObject firegun_rot;

    private ParticleEmitter firegun_ef1;

    private ParticleEmitter firegun_ef2;

    private ParticleEmitter firegun_flame;

    private float firegun_angle;

    /// <summary>
    /// Target z for the fire gun mesh: 0.14 while firing and 0.24 when idle.
    /// </summary>
    private float firegun_z;

    private float firegun_z2;

    private Light firegun_light;

    private RaycastHit fire_ray;

    /// <summary>
    /// Ticks since the last fire collider spawn; one collider is spawned every 10 held ticks.
    /// </summary>
    private int fire_coll_rel;

    public GameObject fire_coll;

    private GameObject bombgun_rot1;

    private GameObject bombgun_rot2;

    /// <summary>
    /// 1 during the 35-tick bomb gun recoil that a shot starts, and 0 when another shot may fire.
    /// </summary>
    private int bombgun_start;

    private int bombgun_rel;

    private GameObject bombgun_point;

    public GameObject bombgun_bullet;

    public GameObject bombgun_flare;

    public GameObject bombgun_smoke;

    /// <summary>
    /// Shocker charge. It rises 0.3 per held tick to about 20 and falls 0.4 per released tick. It
    /// sets the rotor spin, the jitter size and the ring scale.
    /// </summary>
    private float shocker_rot;

    private GameObject shocker_rot_mesh;

    private float shocker_shake;

    private int shocker_anim_rel;

    /// <summary>
    /// Backward offset of the shocker mesh, eased toward shocker_add_z. The mesh z is 0.3 minus
    /// this value.
    /// </summary>
    private float shocker_z;

    private float shocker_add_z;

    public GameObject shocker_ef1;

    public GameObject shocker_round_ef;

    private int shocker_anim_rel2;

    private GameObject my_shocker_round;

    public GameObject shocker_centr;

    /// <summary>
    /// Charge orb that persists across held and released ticks. It is created once per charge, then
    /// on release either shrunk away or swapped for a shocker_bullet.
    /// </summary>
    private GameObject my_shocker_centr;

    private int shocker_ef1_rel;

    public GameObject shocker_bullet;

    private GameObject my_shocker_bullet;

    public GameObject fire_distort;

    /// <summary>
    /// Effect tier read from player prefs. Higher values add more spawned effects, from muzzle
    /// flashes at 1 up to casings, acid particles and distortion at 4.
    /// </summary>
    public int graphic_level;

    private GameObject spear;

    private int spear_anim_rel;

    private float spear_shake;

    private float spear_z;

    private float spear_add_z;

    private float spear_anim_angle;

    private GameObject spear_rot1;

    private GameObject spear_rot2;

    private GameObject spear_mesh;

    private GameObject hand_mesh;

    private float spear_rot_speed;

    private float spear_rot_angle;

    private ParticleEmitter spear_eff1;

    private ParticleEmitter spear_eff2;

    private Vector3 spear_start_coord;

    /// <summary>
    /// Spear charge, also used as the jitter radius. It grows by 0.0001 per held tick up to 0.01
    /// (100 ticks), which marks the spear as charged, and it drives the red light at 200 times its
    /// value.
    /// </summary>
    private float spear_shake_intens;

    public GameObject spear_distort;

    private int spear_distort_rel;

    public GameObject spear_shell;

    /// <summary>
    /// Spear state: 0 is idle or charging, 1 is fully charged, 2 is thrown and recovering.
    /// </summary>
    private int spear_ready;

    /// <summary>
    /// Ticks since the throw. At 100 the hand is sent back through basic_anim, and at 120 the spear
    /// is restored.
    /// </summary>
    private int spear_rel;

    public GameObject blood_base;

    public GameObject snd_machinegun;

    public GameObject snd_acidgun;

    public GameObject snd_bombgun;

    /// <summary>
    /// When 1, shot sounds are spawned. It is read from player prefs in Start and in
    /// update_settings.
    /// </summary>
    private int sound = 1;

    /// <summary>
    /// Caches scene objects by name and the renderer lists, then drops the hand so the first
    /// basic_anim pass shows the weapon and raises it. Every named object, including gg and gui,
    /// must exist, or the component lookups here and the later uses throw.
    /// </summary>
    public virtual void Start()
    {
        spear_rot1 = GameObject.Find("spear_rot_part1");
        spear_rot2 = GameObject.Find("spear_rot_part2");
        spear_mesh = GameObject.Find("spear_mesh");
        hand_mesh = GameObject.Find("demon_hand");
        bombgun_rot1 = GameObject.Find("bombgun_rot1");
        bombgun_rot2 = GameObject.Find("bombgun_rot2");
        long_target = GameObject.Find("long_target");
        machinegun_rot_part1 = GameObject.Find("rot_part1");
        machinegun_rot_part2 = GameObject.Find("rot_part2");
        machinegun_rot_part3 = GameObject.Find("rot_part3");
        acid_pomp1 = GameObject.Find("acid_pomp_mesh1");
        acid_pomp2 = GameObject.Find("acid_pomp_mesh2");
        acid_pomp3 = GameObject.Find("acid_pomp_mesh3");
        frozenizer_rot1 = GameObject.Find("frozenizer_rot");
        frozenizer_rot2 = GameObject.Find("frozenizer_rot2");
        frozenizer_rot3 = GameObject.Find("frozenizer_rot3");
        frozenizer_rot4 = GameObject.Find("frozenizer_rot4");
        i = 0;
        // Records each weapon's rest position and renderers. start_coords has 7 slots and
        // all_parts has 20 rows of 20, so weapons_mesh may hold at most 7 weapons, each with at
        // most 20 renderers.
        while (i < weapons_mesh.Length)
        {
            start_coords[i] = weapons_mesh[i].transform.localPosition;
            Component[] renderers = weapons_mesh[i].GetComponentsInChildren(typeof(Renderer));
            i2 = 0;
            for (; i2 < renderers.Length; i2++)
                all_parts[i, i2] = (Renderer)renderers[i2];
            i++;
        }

        Vector3 start_pos = transform.localPosition;
        // -2 is below both lowering thresholds in basic_anim, so on the first tick the weapon is
        // shown at once and the raise starts from off screen.
        start_pos.y = -2;
        transform.localPosition = start_pos;
        gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
        machinegun_point = GameObject.Find("machinegun_point");
        acidgun_point = GameObject.Find("acidgun_point");
        frozen_point = GameObject.Find("frozen_point");
        weapon_light = (Light)GameObject.Find("weapon_light").GetComponent(typeof(Light));
        firegun_rot = GameObject.Find("firegun_rot_part");
        firegun_ef1 = (ParticleEmitter)GameObject.Find("firegun_ef1").GetComponent(typeof(ParticleEmitter));
        firegun_ef2 = (ParticleEmitter)GameObject.Find("firegun_ef2").GetComponent(typeof(ParticleEmitter));
        firegun_flame = (ParticleEmitter)GameObject.Find("firegun_flame").GetComponent(typeof(ParticleEmitter));
        firegun_light = (Light)GameObject.Find("firegun_light").GetComponent(typeof(Light));
        bombgun_point = GameObject.Find("bombgun_point");
        machinegun_collet_point = GameObject.Find("machinegun_collet_point");
        my_camera = GameObject.Find("camera");
        gui_s = GameObject.Find("gui").GetComponent("gui_s") as gui_s;
        shocker_rot_mesh = GameObject.Find("shocker_rot");
        spear_eff1 = (ParticleEmitter)GameObject.Find("spear_eff1").GetComponent(typeof(ParticleEmitter));
        spear_eff2 = (ParticleEmitter)GameObject.Find("spear_eff2").GetComponent(typeof(ParticleEmitter));
        // Rest position used to recentre the spear jitter and to restore the spear after a throw.
        // weapons_mesh must therefore have an element at index 6.
        spear_start_coord = weapons_mesh[6].transform.localPosition;
        // Both settings read 0 when the key was never saved, which turns off sound and every
        // effect that needs a tier of 1 or more.
        graphic_level = PlayerPrefs.GetInt("graphic_level");
        sound = PlayerPrefs.GetInt("sound");
    }

    /// <summary>
    /// Runs once per physics tick. It counts the switch delay, reads the number keys, runs the hand
    /// animation, dispatches the current weapon and fades the lights. While the player is dead it
    /// keeps the hand lowering and blocks firing.
    /// </summary>
    public virtual void FixedUpdate()
    {
        if (gg_s.dead == 0)
        {
            if (ready_to_fire < 20)
                ready_to_fire++;
            // Keys 1, 2 and 3 select weapons 0, 1 and 4. Each key restarts the lower-and-raise
            // animation and the 20-tick delay, and only key 1 also stops the machine gun barrels.
            if (Input.GetKey("1"))
            {
                current_weapon = 0;
                anim_rel = 0;
                ready_to_fire = 0;
                machinegun_rot_speed = 0;
            }

            if (Input.GetKey("2"))
            {
                current_weapon = 1;
                anim_rel = 0;
                ready_to_fire = 0;
            }

            if (Input.GetKey("3"))
            {
                current_weapon = 4;
                anim_rel = 0;
                ready_to_fire = 0;
            }

            basic_anim();
            // Firing logic runs only after the full 20-tick delay, so a switch cannot fire
            // mid-animation.
            if (ready_to_fire == 20)
            {
                if (current_weapon == 0)
                    machinegun_process();
                if (current_weapon == 1)
                    acidgun_process();
                if (current_weapon == 2)
                    frozenizer_process();
                // For every other weapon the flame emitter is turned off here, so it cannot keep
                // burning after a switch; the fire gun light is faded out below for the same case.
                if (current_weapon == 3)
                    firegun_process();
                else
                    firegun_flame.emit = false;
                if (current_weapon == 4)
                    bombgun_process();
                if (current_weapon == 5)
                    shocker_process();
                if (current_weapon == 6)
                    spear_process();
            }
            else
                // The flame is off through the switch delay too, and while dead below.
                firegun_flame.emit = false;

            weapon_light_process();
            if (current_weapon != 3 && !(firegun_light.intensity <= 0))
                firegun_light.intensity -= 0.05f;
            // Holding fire switches away from an empty weapon, but only while at least one of ammo
            // slots 0, 1 and 4 still has rounds.
            if (Input.GetMouseButton(0))
                if (gg_s.ammo[0] != 0 || gg_s.ammo[1] != 0 || gg_s.ammo[4] != 0)
                    change_weapon_no_ammo();
        }
        else
        {
            // While dead the hand keeps lowering. With gg_s.dead == 1 the threshold in basic_anim
            // is -1, which the lowering never reaches from above, so the weapon is not shown
            // again.
            anim_rel = 0;
            ready_to_fire = 0;
            firegun_flame.emit = false;
            basic_anim();
        }
    }

    /// <summary>
    /// Turns the weapon light on with a colour and a starting intensity. weapon_light_process then
    /// applies and fades that intensity; for example, 1.5 lasts about 15 ticks.
    /// </summary>
    public virtual void flash_light(Color color, float intensity)
    {
        weapon_light.enabled = true;
        weapon_light.color = color;
        off_light = intensity;
    }

    /// <summary>
    /// Fades the light by 0.1 per physics tick and disables it once the value reaches zero, so a
    /// value of 1 lasts about 10 ticks.
    /// </summary>
    public virtual void weapon_light_process()
    {
        if (!(off_light <= 0))
        {
            off_light -= 0.1f;
            weapon_light.intensity = off_light;
            if (!(off_light > 0))
                weapon_light.enabled = false;
        }
    }

    /// <summary>
    /// Cycles weapons with the wheel or the right button once per frame, but only while the time
    /// scale is exactly 1 and the player is alive. Stepping up goes 0 → 1 → 4 → 0, because 2 jumps
    /// to 4 and 5 wraps to 0.
    /// </summary>
    public virtual void Update()
    {
        if (Time.timeScale == 1 && gg_s.dead == 0)
        {
            if (Input.GetAxis("Mouse ScrollWheel") > 0 || Input.GetMouseButtonDown(1))
            {
                current_weapon++;
                if (current_weapon == 5)
                    current_weapon = 0;
                if (current_weapon == 2)
                    current_weapon = 4;
                anim_rel = 0;
                ready_to_fire = 0;
            }

            // A negative wheel value steps back 4 → 1 → 0 → 4, because 3 drops to 1 and -1 wraps
            // to 4.
            if (!(Input.GetAxis("Mouse ScrollWheel") >= 0))
            {
                current_weapon--;
                if (current_weapon == 3)
                    current_weapon = 1;
                if (current_weapon == -1)
                    current_weapon = 4;
                anim_rel = 0;
                ready_to_fire = 0;
            }
        }
    }

    /// <summary>
    /// Falls back from an empty weapon: 0 goes to 1; 1 goes to 0, or to 4 when slot 0 is also
    /// empty; 4 goes to 0. The checks run in sequence, so one call can chain: with slots 0 and 1
    /// empty and slot 4 full, weapon 0 moves to 1 and then to 4.
    /// </summary>
    public virtual void change_weapon_no_ammo()
    {
        if (current_weapon == 0 && gg_s.ammo[0] == 0)
        {
            current_weapon = 1;
            anim_rel = 0;
            ready_to_fire = 0;
            machinegun_rot_speed = 0;
        }

        if (current_weapon == 1 && gg_s.ammo[1] == 0)
            if (gg_s.ammo[0] == 0)
            {
                current_weapon = 4;
                anim_rel = 0;
                ready_to_fire = 0;
                machinegun_rot_speed = 0;
            }
            else
            {
                current_weapon = 0;
                anim_rel = 0;
                ready_to_fire = 0;
                machinegun_rot_speed = 0;
            }

        if (current_weapon == 4 && gg_s.ammo[4] == 0)
        {
            current_weapon = 0;
            anim_rel = 0;
            ready_to_fire = 0;
            machinegun_rot_speed = 0;
        }
    }

    /// <summary>
    /// Hides the renderers of every weapon, except any named firegun_flame, then enables the
    /// current weapon's. basic_anim calls it once the hand is fully lowered, so the swap happens
    /// off screen.
    /// </summary>
    public virtual void show_weapon()
    {
        i = 0;
        while (i < weapons_mesh.Length)
        {
            i2 = 0;
            for (; i2 < max_parts; i2++)
                if (all_parts[i, i2] != null && all_parts[i, i2].name != "firegun_flame")
                    all_parts[i, i2].enabled = false;
            i++;
        }

        i = 0;
        for (; i < max_parts; i++)
            if (all_parts[current_weapon, i] != null)
                all_parts[current_weapon, i].enabled = true;
    }

    /// <summary>
    /// Advances one tick of the machine gun recoil cycle and returns true on the tick that starts a
    /// cycle, which is when a shot fires. At spin 10 the half-period is 5: ticks 1–4 ease z toward
    /// 0.3, ticks 5–10 ease it back toward 0.52, and tick 11 wraps the counter, so shots come every
    /// 11 ticks. At spin 70 or more they come every 7 ticks.
    /// </summary>
    public virtual bool machinegun_anim()
    {
        bool shot_flag = false;
        shot_anim_rel++;
        if (shot_anim_rel == 1)
        {
            shot_flag = true;
            machinegun_rot_speed += 10;
            if (!(machinegun_rot_speed <= 80))
                machinegun_rot_speed = 80;
        }

        // The thresholds are checked in order and later matches win. A spin strictly between 10
        // and 20 matches none of them, so the previous half-period stays.
        if (!(machinegun_rot_speed > 10))
            machinegun_rel = 5;
        if (!(machinegun_rot_speed < 20))
            machinegun_rel = 5;
        if (!(machinegun_rot_speed < 30))
            machinegun_rel = 4;
        if (!(machinegun_rot_speed < 40))
            machinegun_rel = 4;
        if (!(machinegun_rot_speed < 50))
            machinegun_rel = 4;
        if (!(machinegun_rot_speed < 60))
            machinegun_rel = 4;
        if (!(machinegun_rot_speed < 70))
            machinegun_rel = 3;
        if (!(machinegun_rot_speed < 80))
            machinegun_rel = 3;
        if (!(shot_anim_rel >= machinegun_rel))
        {
            Vector3 gun_pos = weapons_mesh[0].transform.localPosition;
            // Each tick closes one machinegun_rel-th of the remaining gap; the same easing step is
            // used throughout this class.
            gun_pos.z = gun_pos.z + (0.3f - gun_pos.z) / machinegun_rel;
            weapons_mesh[0].transform.localPosition = gun_pos;
        }
        else
        {
            Vector3 gun_pos = weapons_mesh[0].transform.localPosition;
            gun_pos.z = gun_pos.z + (0.52f - gun_pos.z) / machinegun_rel;
            weapons_mesh[0].transform.localPosition = gun_pos;
        }

        if (!(shot_anim_rel <= machinegun_rel * 2))
        {
            shot_anim_rel = 0;
            shot_anim = 0;
        }

        return shot_flag;
    }

    /// <summary>
    /// Casts from start_pos along dir up to dist with a fixed layer mask, and draws debug lines in
    /// the editor. When nothing is hit the returned struct is the default, so its collider is null,
    /// which the callers check.
    /// </summary>
    public virtual RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
    {
        Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * dist, Color.white);
        Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * 0.1f, Color.blue);
        RaycastHit ray_hit;
        // The direction expression reduces to dir, normalized.
        Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out ray_hit, dist, -513);
        return ray_hit;
    }

    /// <summary>
    /// Picks a ray origin near the camera: a random offset in the weapon's right/up plane. The
    /// offset grows with the previous hit distance (shot_ray, read before the new ray replaces it)
    /// and with gui_s.recoil minus 1. For example, a previous hit 20 units away gives up to 4 units
    /// times (recoil − 1), and a recoil of exactly 1 gives no spread.
    /// </summary>
    public virtual Vector3 get_bullet_pos()
    {
        float spread_angle = UnityEngine.Random.value * 360;
        float spread_dist = (shot_ray.distance / 5) * UnityEngine.Random.value;
        Vector3 bullet_pos = my_camera.transform.position;
        bullet_pos += spread_dist * (transform.right * Mathf.Cos(spread_angle) * (gui_s.recoil - 1));
        bullet_pos += spread_dist * (transform.up * Mathf.Sin(spread_angle) * (gui_s.recoil - 1));
        return bullet_pos;
    }

    /// <summary>
    /// Keeps the machine gun cycling while fire is held with ammo and for up to 15 ticks after
    /// release or running dry. Each cycle start that finds ammo spends a round, spawns effects by
    /// tier, raycasts from a spread origin and damages or marks what it hits. With no cycle
    /// running, the barrels slow by 1 per tick.
    /// </summary>
    public virtual void machinegun_process()
    {
        if (Input.GetMouseButton(0))
        {
            if (!(gg_s.ammo[0] <= 0))
                m_rel = 15;
            else if (m_rel > 0)
                m_rel--;
        }
        else if (m_rel > 0)
            m_rel--;
        if (m_rel > 0)
        {
            if (machinegun_anim())
                if (!(gg_s.ammo[0] <= 0))
                {
                    gg_s.ammo[0] = gg_s.ammo[0] - 1;
                    gg_s.camera_quake(0.03f);
                    if (sound == 1)
                        Instantiate(snd_machinegun, transform.position, Quaternion.identity);
                    if (graphic_level >= 1)
                    {
                        GameObject muzzle_ef = Instantiate(machinegun_ef, machinegun_point.transform.position, machinegun_point.transform.rotation);
                        muzzle_ef.transform.parent = transform;
                        muzzle_ef.SendMessage("set_graphic_level", graphic_level);
                    }

                    if (graphic_level == 4)
                        Instantiate(machinegun_collet, machinegun_collet_point.transform.position, transform.rotation);
                    if (graphic_level >= 2)
                        flash_light(new Color(1, 1, 1, 1), 1);
                    shot_ray = my_ray(get_bullet_pos(), my_camera.transform.forward, 100);
                    // An enemy hit gets blood and a set_damage message of 1. Other hits get a hole
                    // parented to the hit transform so it moves with it, except on bomb gun
                    // projectiles.
                    if (shot_ray.collider != null)
                        if (shot_ray.collider.tag == "enemy")
                        {
                            if (graphic_level >= 2)
                                Destroy(Instantiate(blood_base, shot_ray.point, Quaternion.identity), 1);
                            shot_ray.collider.SendMessage("set_damage", 1);
                        }
                        else if (graphic_level >= 3 && shot_ray.collider.name != "bombgun_bullet(Clone)")
                            Instantiate(machinegun_hole, shot_ray.point, Quaternion.LookRotation(shot_ray.normal)).transform.parent = shot_ray.transform;
                    gui_s.SendMessage("add_recoil", 0.15f);
                    if (graphic_level >= 3)
                        for (i = 0; i < 3; spark_s.my_camera = my_camera, i++)
                            spark_s = Instantiate(spark, machinegun_point.transform.position, machinegun_point.transform.rotation).GetComponent("spark_s") as spark_s;
                }
        }
        else if (!(machinegun_rot_speed <= 0))
        {
            machinegun_rot_speed -= 1;
            // Spin values change only in whole steps, so this reaches exactly 0. Resetting the
            // cycle counter makes the next trigger pull fire on its first tick.
            if (machinegun_rot_speed == 0)
                shot_anim_rel = 0;
        }

        // At the cap of 80, each barrel part turns 16 degrees per tick.
        machinegun_rot_part1.transform.Rotate(0, 0, machinegun_rot_speed / 5);
        machinegun_rot_part2.transform.Rotate(0, 0, machinegun_rot_speed / 5);
        machinegun_rot_part3.transform.Rotate(0, 0, machinegun_rot_speed / 5);
    }

    /// <summary>
    /// Eases the acid gun toward its rest pose, fires one projectile per recoil cycle while fire is
    /// held and ammo remains, and animates the three pump pistons. acidgun_anim is the first
    /// operand of the condition, so it runs every tick and advances the recoil even when the rest
    /// of the condition fails.
    /// </summary>
    public virtual void acidgun_process()
    {
        weapons_mesh[1].transform.localRotation = Quaternion.Slerp(weapons_mesh[1].transform.localRotation, Quaternion.Euler(347.3803f, 301.86f, 4.9f), 0.3f);
        if (acidgun_anim() && Input.GetMouseButton(0) && !(gg_s.ammo[1] <= 0) && acid_start == 0)
        {
            gg_s.ammo[1] = gg_s.ammo[1] - 1;
            acid_start = 1;
            // Adds 0.005 to the pump speed only while it is below 0.005, so it peaks under 0.01.
            // From 0.005 it then decays to zero in about 56 ticks.
            if (!(pomp_speed >= 0.005f))
                pomp_speed += 0.005f;
            gg_s.camera_quake(0.03f);
            flash_light(new Color(0.5f, 1, 0.5f, 1), 1);
            gui_s.SendMessage("add_recoil", 0.1f);
            if (sound == 1)
                Instantiate(snd_acidgun, transform.position, Quaternion.identity);
            shot_ray = my_ray(get_bullet_pos(), my_camera.transform.forward, 100);
            // The projectile aims at the ray's hit point, or at long_target when the ray hits
            // nothing within 100 units, and is parented to the weapon.
            if (shot_ray.collider != null)
            {
                acidgun_bullet_s = (acidgun_bullet_s)Instantiate(acidgun_bullet, acidgun_point.transform.position, Quaternion.LookRotation(shot_ray.point - acidgun_point.transform.position)).GetComponent("acidgun_bullet_s");
                acidgun_bullet_s.transform.parent = transform;
            }
            else
            {
                acidgun_bullet_s = (acidgun_bullet_s)Instantiate(acidgun_bullet, acidgun_point.transform.position, Quaternion.LookRotation(long_target.transform.position - acidgun_point.transform.position)).GetComponent("acidgun_bullet_s");
                acidgun_bullet_s.transform.parent = transform;
            }

            if (graphic_level == 4)
                for (i = 0; i < 15; acid_particle_s.my_camera = my_camera, acid_particle_s.transform.parent = transform, i++)
                    acid_particle_s = (acid_particle_s)Instantiate(acid_particle, acidgun_point.transform.position, Quaternion.identity).GetComponent("acid_particle_s");
            if (graphic_level >= 3)
                Instantiate(acid_smoke, acidgun_point.transform.position, Quaternion.identity);
        }

        if (!(pomp_speed <= 0))
        {
            pomp_speed -= 0.00009f;
            if (!(pomp_speed >= 0))
                pomp_speed = 0;
        }

        // Pistons 1 and 3 move opposite to piston 2 between -0.03 and 0.014. Whichever piston
        // reaches its limit first is clamped, and the direction flips for all three.
        if (acid_pomp_dir == 0)
        {
            Vector3 pomp_pos = acid_pomp1.transform.localPosition;
            pomp_pos.y = pomp_pos.y + pomp_speed;
            acid_pomp1.transform.localPosition = pomp_pos;
            pomp_pos = acid_pomp3.transform.localPosition;
            pomp_pos.y = pomp_pos.y + pomp_speed;
            acid_pomp3.transform.localPosition = pomp_pos;
            pomp_pos = acid_pomp2.transform.localPosition;
            pomp_pos.y = pomp_pos.y - pomp_speed;
            acid_pomp2.transform.localPosition = pomp_pos;
            if (!(acid_pomp1.transform.localPosition.y <= 0.014f))
            {
                pomp_pos = acid_pomp1.transform.localPosition;
                pomp_pos.y = 0.014f;
                acid_pomp1.transform.localPosition = pomp_pos;
                acid_pomp_dir = 1;
            }

            if (!(acid_pomp3.transform.localPosition.y <= 0.014f))
            {
                pomp_pos = acid_pomp3.transform.localPosition;
                pomp_pos.y = 0.014f;
                acid_pomp3.transform.localPosition = pomp_pos;
                acid_pomp_dir = 1;
            }

            if (!(acid_pomp2.transform.localPosition.y >= -0.03f))
            {
                pomp_pos = acid_pomp2.transform.localPosition;
                pomp_pos.y = -0.03f;
                acid_pomp2.transform.localPosition = pomp_pos;
                acid_pomp_dir = 1;
            }
        }
        else
        {
            Vector3 pomp_pos = acid_pomp1.transform.localPosition;
            pomp_pos.y = pomp_pos.y - pomp_speed;
            acid_pomp1.transform.localPosition = pomp_pos;
            pomp_pos = acid_pomp3.transform.localPosition;
            pomp_pos.y = pomp_pos.y - pomp_speed;
            acid_pomp3.transform.localPosition = pomp_pos;
            pomp_pos = acid_pomp2.transform.localPosition;
            pomp_pos.y = pomp_pos.y + pomp_speed;
            acid_pomp2.transform.localPosition = pomp_pos;
            if (!(acid_pomp1.transform.localPosition.y >= -0.03f))
            {
                pomp_pos = acid_pomp1.transform.localPosition;
                pomp_pos.y = -0.03f;
                acid_pomp1.transform.localPosition = pomp_pos;
                acid_pomp_dir = 0;
            }

            if (!(acid_pomp3.transform.localPosition.y >= -0.03f))
            {
                pomp_pos = acid_pomp3.transform.localPosition;
                pomp_pos.y = -0.03f;
                acid_pomp3.transform.localPosition = pomp_pos;
                acid_pomp_dir = 0;
            }

            if (!(acid_pomp2.transform.localPosition.y <= 0.014f))
            {
                pomp_pos = acid_pomp2.transform.localPosition;
                pomp_pos.y = 0.014f;
                acid_pomp2.transform.localPosition = pomp_pos;
                acid_pomp_dir = 0;
            }
        }
    }

    /// <summary>
    /// Returns true when no recoil cycle is running. After a shot the gun kicks back toward z -0.45
    /// with a tilt for 4 ticks, then eases toward -0.24 until tick 10 clears acid_start, so the
    /// next shot comes 11 ticks after the last.
    /// </summary>
    public virtual bool acidgun_anim()
    {
        bool shot = false;
        if (acidgun_rel == 0)
            shot = true;
        if (acid_start == 1)
        {
            acidgun_rel++;
            if (acidgun_rel < 5)
            {
                weapons_mesh[1].transform.localRotation = Quaternion.Slerp(weapons_mesh[1].transform.localRotation, Quaternion.Euler(350, 301, 30), 0.1f);
                Vector3 gun_pos = weapons_mesh[1].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.45f - gun_pos.z) / 5;
                weapons_mesh[1].transform.localPosition = gun_pos;
            }
            else
            {
                Vector3 gun_pos = weapons_mesh[1].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.24f - gun_pos.z) / 5;
                weapons_mesh[1].transform.localPosition = gun_pos;
            }

            if (acidgun_rel == 10)
            {
                acidgun_rel = 0;
                acid_start = 0;
            }
        }

        return shot;
    }

    /// <summary>
    /// Fires a frozen projectile when no recoil cycle is running and fire is held; this path reads
    /// no ammo slot and spawns no sound. Each shot sets the rotor spin to 10, which then falls by
    /// 0.2 per tick and stops after 50 ticks.
    /// </summary>
    public virtual void frozenizer_process()
    {
        weapons_mesh[2].transform.localRotation = Quaternion.Slerp(weapons_mesh[2].transform.localRotation, Quaternion.Euler(0, 0, 0), 0.2f);
        if (frozenizer_anim())
            if (Input.GetMouseButton(0) && frozenizer_start == 0)
            {
                shot_ray = my_ray(get_bullet_pos(), my_camera.transform.forward, 100);
                if (shot_ray.collider != null)
                {
                    frozen_bullet_s = (frozen_bullet_s)Instantiate(frozen_bullet, frozen_point.transform.position, Quaternion.LookRotation(shot_ray.point - frozen_point.transform.position)).GetComponent("frozen_bullet_s");
                    frozen_bullet_s.transform.parent = transform;
                }
                else
                {
                    frozen_bullet_s = (frozen_bullet_s)Instantiate(frozen_bullet, frozen_point.transform.position, Quaternion.LookRotation(long_target.transform.position - frozen_point.transform.position)).GetComponent("frozen_bullet_s");
                    frozen_bullet_s.transform.parent = transform;
                }

                frozenizer_start = 1;
                frozenizer_rot_sp = 10;
                gg_s.camera_quake(0.03f);
                flash_light(new Color(0.5f, 0.5f, 1, 1), 1.5f);
                gui_s.SendMessage("add_recoil", 0.1f);
                my_camera.SendMessage("set_eff");
                if (graphic_level == 4)
                    Instantiate(frozen_flash, frozen_point.transform.position, frozen_point.transform.rotation).transform.parent = transform;
                if (graphic_level >= 3)
                    Instantiate(frozen_part, frozen_point.transform.position, frozen_point.transform.rotation).transform.parent = frozen_point.transform;
            }

        frozenizer_rot1.transform.Rotate(0, frozenizer_rot_sp, 0);
        frozenizer_rot2.transform.Rotate(0, frozenizer_rot_sp, 0);
        frozenizer_rot3.transform.Rotate(0, frozenizer_rot_sp, 0);
        frozenizer_rot4.transform.Rotate(0, frozenizer_rot_sp, 0);
        if (!(frozenizer_rot_sp <= 0))
        {
            frozenizer_rot_sp -= 0.2f;
            if (!(frozenizer_rot_sp >= 0))
                frozenizer_rot_sp = 0;
        }
    }

    /// <summary>
    /// Follows the same pattern as acidgun_anim, but over 16 ticks. For 7 ticks the gun kicks back
    /// toward z -0.6 with a -15 degree tilt, then it returns toward -0.38 a quarter of the gap per
    /// tick, so shots come 17 ticks apart.
    /// </summary>
    public virtual bool frozenizer_anim()
    {
        bool shot = false;
        if (frozenizer_rel == 0)
            shot = true;
        if (frozenizer_start == 1)
        {
            frozenizer_rel++;
            if (frozenizer_rel < 8)
            {
                weapons_mesh[2].transform.localRotation = Quaternion.Slerp(weapons_mesh[2].transform.localRotation, Quaternion.Euler(-15, 0, 0), 0.2f);
                Vector3 gun_pos = weapons_mesh[2].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.6f - gun_pos.z) / 8;
                weapons_mesh[2].transform.localPosition = gun_pos;
            }
            else
            {
                Vector3 gun_pos = weapons_mesh[2].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.38f - gun_pos.z) / 4;
                weapons_mesh[2].transform.localPosition = gun_pos;
            }

            if (frozenizer_rel == 16)
            {
                frozenizer_rel = 0;
                frozenizer_start = 0;
            }
        }

        return shot;
    }

    /// <summary>
    /// Runs every physics tick, alive or dead. It drives the lower, show and raise sequence through
    /// anim_rel, then layers mouse lag and walking sway on top.
    /// </summary>
    public virtual void basic_anim()
    {
        if (anim_rel == 0)
        {
            float lowest_y = -0.6f;
            if (gg_s.dead == 1)
                lowest_y = -1;
            // Lowering eases y toward -0.65 by a seventh of the gap each tick, so from -0.18 it
            // passes -0.6 after about 15 ticks and the weapon swap runs. From the -2 set in Start,
            // the check passes at once.
            if (!(transform.localPosition.y >= lowest_y))
            {
                anim_rel = 1;
                show_weapon();
            }
            else
            {
                Vector3 hand_pos = transform.localPosition;
                hand_pos.y = hand_pos.y + (-0.65f - hand_pos.y) / 7;
                transform.localPosition = hand_pos;
                transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(60, 0, 0), 0.1f);
            }
        }

        if (anim_rel == 1)
        {
            Vector3 hand_pos = transform.localPosition;
            hand_pos.y = hand_pos.y + (-0.18f - hand_pos.y) / 7;
            transform.localPosition = hand_pos;
            transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(0, 0, 0), 0.05f);
        }

        // Lags the hand toward a pose offset by mouse motion and rolled by the sway value. The
        // small 0.01 factor makes the hand trail the view.
        transform.localRotation = Quaternion.Slerp(transform.localRotation, Quaternion.Euler(Input.GetAxis("Mouse Y") * 30, 20 - Input.GetAxis("Mouse X") * 30, smooth_var * 20), 0.01f);
        // The sway phase advances by run degrees per tick and is converted to radians for Cos, so
        // at run 8 one full sway takes 45 ticks.
        smooth_var_angle += 1 * run;
        smooth_var = 0;
        smooth_var += Mathf.Cos(smooth_var_angle * 0.017453292f);
        // run climbs by 1 per tick to 8 while gg_s allows movement animation, and falls by 1 to 1
        // otherwise.
        if (gg_s.allow_anim_move == 1)
            if (Input.GetKey(KeyCode.LeftShift))
            {
                run += 1;
                if (!(run <= 8))
                    run = 8;
            }
            else
            {
                run += 1;
                if (!(run <= 8))
                    run = 8;
            }
        else
        {
            run -= 1;
            if (!(run >= 1))
                run = 1;
        }

        // x and z are rewritten from fixed bases every tick, so only y carries the raise and lower
        // easing.
        Vector3 sway_pos = transform.localPosition;
        sway_pos.x = 0.2f + smooth_var * 0.005f;
        transform.localPosition = sway_pos;
        sway_pos = transform.localPosition;
        sway_pos.z = 0.4f + smooth_var * 0.02f;
        transform.localPosition = sway_pos;
    }

    /// <summary>
    /// Holding fire builds flame_length, emits flame, pulses the light and spawns a fire collider
    /// every 10 ticks; releasing lets the flame fall back. The mesh then eases toward its firing or
    /// idle z, has x and y reset, and wobbles in a circle of radius 0.005 whose speed follows
    /// flame_length.
    /// </summary>
    public virtual void firegun_process()
    {
        if (Input.GetMouseButton(0))
        {
            if (!(flame_length >= 10))
                flame_length += 0.3f;
            firegun_flame.emit = true;
            flash_light(new Color(1, 1, 1, 1), 0.3f + UnityEngine.Random.value * 0.2f);
            my_camera.SendMessage("set_eff");
            gg_s.camera_quake(0.01f);
            firegun_z = 0.14f;
            fire_coll_rel++;
            if (fire_coll_rel == 10)
            {
                fire_coll_rel = 0;
                Instantiate(fire_coll, firegun_rot.transform.position, transform.rotation);
                if (graphic_level == 4)
                    Instantiate(fire_distort, firegun_rot.transform.position, transform.rotation);
            }
        }
        else
        {
            firegun_flame.emit = false;
            flame_length -= 0.3f;
            if (!(flame_length >= 0))
                flame_length = 0;
            firegun_z = 0.24f;
        }

        // Above length 5 the second emitter is switched on only at tier 3 or higher; below tier 3
        // it keeps its previous state.
        if (!(flame_length <= 5))
        {
            if (graphic_level >= 3)
                firegun_ef2.emit = true;
        }
        else
            firegun_ef2.emit = false;
        // ef1 emits forward at 4, with sideways and vertical drift of a tenth of the mouse motion
        // in the opposite direction.
        Vector3 ef1_velocity = firegun_ef1.localVelocity;
        ef1_velocity.x = 4;
        firegun_ef1.localVelocity = ef1_velocity;
        ef1_velocity = firegun_ef1.localVelocity;
        ef1_velocity.y = -Input.GetAxis("Mouse X") / 10;
        firegun_ef1.localVelocity = ef1_velocity;
        ef1_velocity = firegun_ef1.localVelocity;
        ef1_velocity.z = -Input.GetAxis("Mouse Y") / 10;
        firegun_ef1.localVelocity = ef1_velocity;
        firegun_rot.transform.Rotate(flame_length, 0, 0);
        Vector3 firegun_pos = weapons_mesh[3].transform.localPosition;
        firegun_pos.z = firegun_pos.z - (firegun_pos.z - firegun_z) / 5;
        weapons_mesh[3].transform.localPosition = firegun_pos;
        weapons_mesh[3].transform.localPosition = new Vector3(-0.07f, -0.15f, weapons_mesh[3].transform.localPosition.z);
        firegun_pos = weapons_mesh[3].transform.localPosition;
        firegun_pos.x = firegun_pos.x + Mathf.Cos(firegun_angle) * 0.005f;
        weapons_mesh[3].transform.localPosition = firegun_pos;
        firegun_pos = weapons_mesh[3].transform.localPosition;
        firegun_pos.z = firegun_pos.z + Mathf.Sin(firegun_angle) * 0.005f;
        weapons_mesh[3].transform.localPosition = firegun_pos;
        firegun_angle += flame_length / 10;
        // The fire gun light rises by 0.05 per tick while this weapon is active; FixedUpdate
        // lowers it while any other weapon is selected.
        if (!(firegun_light.intensity >= 1))
            firegun_light.intensity += 0.05f;
    }

    /// <summary>
    /// Eases the bomb gun and its two rotor parts back to their rest poses. It launches one
    /// projectile, with the hand's rotation, per recoil cycle while fire is held and ammo remains.
    /// bombgun_anim is the first operand of the condition, so it advances every tick.
    /// </summary>
    public virtual void bombgun_process()
    {
        weapons_mesh[4].transform.localRotation = Quaternion.Slerp(weapons_mesh[4].transform.localRotation, Quaternion.Euler(-5, 355, 0), 0.2f);
        bombgun_rot1.transform.localRotation = Quaternion.Lerp(bombgun_rot1.transform.localRotation, Quaternion.Euler(352.518f, 355.2648f, 255.7f), 0.1f);
        bombgun_rot2.transform.localRotation = Quaternion.Lerp(bombgun_rot2.transform.localRotation, Quaternion.Euler(280, 350.736f, 273.9722f), 0.1f);
        if (bombgun_anim() && Input.GetMouseButton(0) && !(gg_s.ammo[4] <= 0) && bombgun_start == 0)
        {
            bombgun_start = 1;
            gg_s.ammo[4] = gg_s.ammo[4] - 1;
            shot_ray = my_ray(get_bullet_pos(), my_camera.transform.forward, 100);
            if (sound == 1)
                Instantiate(snd_bombgun, transform.position, Quaternion.identity);
            if (shot_ray.collider != null)
                Instantiate(bombgun_bullet, bombgun_point.transform.position, transform.rotation);
            else
                Instantiate(bombgun_bullet, bombgun_point.transform.position, transform.rotation);
            if (graphic_level >= 2)
                Instantiate(bombgun_flare, bombgun_point.transform.position, transform.rotation).transform.parent = transform;
            if (graphic_level >= 3)
                Instantiate(bombgun_smoke, bombgun_point.transform.position, transform.rotation).transform.parent = transform;
            gg_s.camera_quake(0.06f);
            flash_light(new Color(0.5f, 0.5f, 0.3f, 1), 1.5f);
            gui_s.SendMessage("add_recoil", 0.1f);
        }
    }

    /// <summary>
    /// For the first 9 ticks after a shot it snaps both rotors to an open pose, overriding the
    /// easing in bombgun_process, and kicks the gun back toward z -0.5 with a -55 degree pitch. It
    /// then returns toward -0.12 until tick 35 ends the cycle, so shots come 36 ticks apart.
    /// </summary>
    public virtual bool bombgun_anim()
    {
        bool shot = false;
        if (bombgun_rel == 0)
            shot = true;
        if (bombgun_start == 1)
        {
            bombgun_rel++;
            if (bombgun_rel < 10)
            {
                bombgun_rot1.transform.localRotation = Quaternion.Euler(352.518f, 355.2648f, 50);
                bombgun_rot2.transform.localRotation = Quaternion.Euler(150, 355.2648f, 273.9722f);
                weapons_mesh[4].transform.localRotation = Quaternion.Slerp(weapons_mesh[4].transform.localRotation, Quaternion.Euler(-55, 0, 0), 0.4f);
                Vector3 gun_pos = weapons_mesh[4].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.5f - gun_pos.z) / 10;
                weapons_mesh[4].transform.localPosition = gun_pos;
            }
            else
            {
                Vector3 gun_pos = weapons_mesh[4].transform.localPosition;
                gun_pos.z = gun_pos.z + (-0.12f - gun_pos.z) / 10;
                weapons_mesh[4].transform.localPosition = gun_pos;
            }

            if (bombgun_rel == 35)
            {
                bombgun_rel = 0;
                bombgun_start = 0;
            }
        }

        return shot;
    }

    /// <summary>
    /// Holding fire charges the shocker: the rotor speeds up, a ring spawns every 5 ticks scaled by
    /// the charge, and a single orb grows by 0.2 per ring until its scale reaches 3.5. On release,
    /// an orb below scale 3 shrinks until it is gone, while an orb at 3 or more is replaced by a
    /// shocker_bullet of the same scale. The charge then drains by 0.4 per tick.
    /// </summary>
    public virtual void shocker_process()
    {
        if (Input.GetMouseButton(0))
        {
            if (!(shocker_rot >= 20))
                shocker_rot += 0.3f;
            shocker_add_z = 0.2f;
            shocker_anim_rel2++;
            shocker_ef1_rel++;
            if (shocker_ef1_rel == 3)
            {
                shocker_ef1_rel = 0;
                if (graphic_level >= 3)
                    Instantiate(shocker_ef1, shocker_rot_mesh.transform.position, transform.rotation).transform.parent = transform;
            }

            if (shocker_anim_rel2 == 5)
            {
                shocker_anim_rel2 = 0;
                my_shocker_round = Instantiate(shocker_round_ef, shocker_rot_mesh.transform.position, transform.rotation);
                my_shocker_round.transform.parent = transform;
                // At the full charge of 20, a ring gets a scale of 4.
                my_shocker_round.transform.localScale = new Vector3(shocker_rot / 5, shocker_rot / 5, shocker_rot / 5);
                if (my_shocker_centr == null)
                {
                    my_shocker_centr = Instantiate(shocker_centr, shocker_rot_mesh.transform.position, transform.rotation);
                    my_shocker_centr.transform.parent = transform;
                    my_shocker_centr.SendMessage("set_graphic_level", graphic_level);
                }

                if (!(my_shocker_centr.transform.localScale.x >= 3.5f))
                    my_shocker_centr.transform.localScale = my_shocker_centr.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
            }

            gg_s.camera_quake(0.06f);
            flash_light(new Color(0, 0, 1, 1), 1.5f);
            my_camera.SendMessage("set_eff");
        }
        else
        {
            if (my_shocker_centr != null)
                if (!(my_shocker_centr.transform.localScale.x >= 3))
                {
                    my_shocker_centr.transform.localScale = my_shocker_centr.transform.localScale - new Vector3(0.1f, 0.1f, 0.1f);
                    if (!(my_shocker_centr.transform.localScale.x > 0))
                    {
                        my_shocker_centr.SendMessage("detach_flares");
                        Destroy(my_shocker_centr);
                    }
                }
                else
                {
                    Destroy(my_shocker_centr);
                    my_shocker_bullet = Instantiate(shocker_bullet, transform.position, my_camera.transform.rotation);
                    // Destroy takes effect at the end of the frame, so the orb's scale can still
                    // be read here.
                    my_shocker_bullet.transform.localScale = my_shocker_centr.transform.localScale;
                    // A second physics step in the same frame must not see the orb again.
                    my_shocker_centr = null;
                }

            if (!(shocker_rot <= 0))
            {
                shocker_rot -= 0.4f;
                if (!(shocker_rot >= 0))
                    shocker_rot = 0;
            }

            shocker_add_z = 0;
        }

        // shocker_z creeps toward the held target at 0.002 per tick, taking 100 ticks to reach
        // 0.2, but falls back at 0.03 per tick after release.
        if (!(shocker_z >= shocker_add_z))
            shocker_z += 0.002f;
        if (!(shocker_z <= shocker_add_z))
        {
            shocker_z -= 0.03f;
            if (!(shocker_z >= 0))
                shocker_z = 0;
        }

        // The jitter size is a thousandth of the charge, up to about 0.02, and each axis gets a
        // random offset between minus and plus that amount. Every 5 ticks the mesh is reset to its
        // base pose so the offsets do not pile up.
        shocker_shake = shocker_rot / 1000;
        Vector3 shocker_pos = weapons_mesh[5].transform.localPosition;
        shocker_pos.z = shocker_pos.z - shocker_shake;
        weapons_mesh[5].transform.localPosition = shocker_pos;
        shocker_pos = weapons_mesh[5].transform.localPosition;
        shocker_pos.z = shocker_pos.z + shocker_shake * (UnityEngine.Random.value * 2);
        weapons_mesh[5].transform.localPosition = shocker_pos;
        shocker_pos = weapons_mesh[5].transform.localPosition;
        shocker_pos.y = shocker_pos.y - shocker_shake;
        weapons_mesh[5].transform.localPosition = shocker_pos;
        shocker_pos = weapons_mesh[5].transform.localPosition;
        shocker_pos.y = shocker_pos.y + shocker_shake * (UnityEngine.Random.value * 2);
        weapons_mesh[5].transform.localPosition = shocker_pos;
        shocker_anim_rel++;
        if (shocker_anim_rel == 5)
        {
            shocker_anim_rel = 0;
            weapons_mesh[5].transform.localPosition = new Vector3(0.23f, -0.41f, 0.3f - shocker_z);
        }

        shocker_pos = weapons_mesh[5].transform.localPosition;
        shocker_pos.z = 0.3f - shocker_z;
        weapons_mesh[5].transform.localPosition = shocker_pos;
        shocker_rot_mesh.transform.Rotate(shocker_rot, 0, 0);
    }

    /// <summary>
    /// Charges, throws and restores the spear. Holding fire in state 0 or 1 spins the spear up and
    /// grows the jitter; after 100 ticks it is charged (state 1) and quakes the camera every tick.
    /// Releasing a charged spear spawns spear_shell, hides the spear parts and enters state 2.
    /// Releasing before full charge lets everything wind back down.
    /// </summary>
    public virtual void spear_process()
    {
        if (Input.GetMouseButton(0))
        {
            if (spear_ready == 0 || spear_ready == 1)
            {
                spear_z = -0.2f;
                if (!(spear_rot_speed >= 15))
                    spear_rot_speed += 0.2f;
                spear_eff1.emit = true;
                if (!(spear_shake_intens >= 0.01f))
                {
                    spear_shake_intens += 0.0001f;
                    spear_eff2.emit = false;
                }
                else
                {
                    spear_ready = 1;
                    spear_eff2.emit = true;
                    gg_s.camera_quake(0.2f);
                }

                spear_distort_rel++;
                if (spear_distort_rel == 5)
                {
                    spear_distort_rel = 0;
                    my_camera.SendMessage("set_eff");
                    Instantiate(spear_distort, transform.position, Quaternion.identity).transform.parent = transform;
                }
            }
        }
        else
        {
            if (spear_ready == 0)
            {
                spear_eff2.emit = false;
                spear_eff1.emit = false;
                if (!(spear_rot_speed <= 0))
                    spear_rot_speed -= 0.2f;
                spear_z = 0.053f;
                if (!(spear_shake_intens <= 0))
                    spear_shake_intens -= 0.0003f;
            }

            if (spear_ready == 1)
            {
                spear_ready = 2;
                Instantiate(spear_shell, weapons_mesh[6].transform.position, weapons_mesh[6].transform.rotation);
                gg_s.camera_quake(1);
                spear_rot1.SetActive(false);
                spear_rot2.SetActive(false);
                spear_mesh.SetActive(false);
                spear_eff2.emit = false;
                spear_eff1.emit = false;
                spear_z = 0.7f;
            }
        }

        // Called every tick while there is charge, so the red light follows it: 200 × 0.01 gives
        // an intensity of 2 at full charge. Without charge the light fades out.
        if (spear_shake_intens > 0)
            flash_light(new Color(1, 0.3f, 0.3f, 1), 200 * spear_shake_intens);
        if (spear_ready == 2)
        {
            // After the throw the hand turns, and the mesh drifts toward z 0.7 and down toward y
            // -1.2.
            hand_mesh.transform.localRotation = Quaternion.Lerp(hand_mesh.transform.localRotation, Quaternion.Euler(30, 90, -90), 0.1f);
            Vector3 spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.z = spear_pos.z - (spear_pos.z - spear_z) / 10;
            weapons_mesh[6].transform.localPosition = spear_pos;
            spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.y = spear_pos.y - (spear_pos.y + 1.2f) / 25;
            weapons_mesh[6].transform.localPosition = spear_pos;
        }
        else
        {
            // Otherwise the spear is recentred on its rest x and y, then offset on a circle whose
            // radius is the charge; the angle steps by 1 radian per tick.
            spear_anim_angle += 1;
            Vector3 spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.x = spear_start_coord.x;
            weapons_mesh[6].transform.localPosition = spear_pos;
            spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.y = spear_start_coord.y;
            weapons_mesh[6].transform.localPosition = spear_pos;
            spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.x = spear_pos.x + Mathf.Cos(spear_anim_angle) * spear_shake_intens;
            weapons_mesh[6].transform.localPosition = spear_pos;
            spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.y = spear_pos.y + Mathf.Sin(spear_anim_angle) * spear_shake_intens;
            weapons_mesh[6].transform.localPosition = spear_pos;
            spear_rot_angle += spear_rot_speed;
            spear_rot1.transform.localRotation = Quaternion.Euler(0, 0, spear_rot_angle);
            spear_rot2.transform.localRotation = Quaternion.Euler(0, 0, -spear_rot_angle);
            spear_pos = weapons_mesh[6].transform.localPosition;
            spear_pos.z = spear_pos.z - (spear_pos.z - spear_z) / 20;
            weapons_mesh[6].transform.localPosition = spear_pos;
        }

        // Recovery timeline: tick 100 restarts the lower-and-raise animation, and tick 120
        // restores the spear and clears its charge so it can be charged again.
        if (spear_ready == 2)
        {
            spear_rel++;
            if (spear_rel == 100)
                anim_rel = 0;
            if (spear_rel == 120)
            {
                spear_ready = 0;
                hand_mesh.transform.localRotation = Quaternion.Euler(0, 90, 0);
                spear_rel = 0;
                spear_rot1.SetActive(true);
                spear_rot2.SetActive(true);
                spear_mesh.SetActive(true);
                weapons_mesh[6].transform.localPosition = spear_start_coord;
                spear_rot_speed = 0;
                spear_anim_angle = 0;
                spear_shake_intens = 0;
            }
        }
    }

    /// <summary>
    /// Re-reads only the sound preference; the graphic level arrives through update_graphic_level
    /// instead.
    /// </summary>
    public virtual void update_settings()
    {
        sound = PlayerPrefs.GetInt("sound");
    }

    /// <summary>
    /// Sets the tier that gates effects spawned from now on.
    /// </summary>
    public virtual void update_graphic_level(int value)
    {
        graphic_level = value;
    }
}
