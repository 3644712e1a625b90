/*
 * Drives a boss that alternates between two timed modes, counted in physics steps while hp stays
 * above zero. In mode 1 it chases the object found as gg_collider and plays a melee attack when
 * close. In mode 2 it runs to a random free grid spot and fires bullets from there. Both modes
 * share the allow_move flag and the clip-phase value curr_time, which time when damage, sounds and
 * shots occur. When hp reaches zero or below, the boss is removed and replaced by the boss_dead
 * object, and score and timer messages are sent.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class boss_s : MonoBehaviour
{
    public AnimationClip anim_run;
    public AnimationClip anim_attack1;
    public AnimationClip anim_attack2;
    public AnimationClip anim_death;
    private Animation my_anim;
    private pps_obj_s pps;
    private GameObject gg;
    public GameObject mesh;
    private int start_attack;
    /// <summary>
    /// 1 lets the boss run. It becomes 0 on entering melee range and returns to 1 only after an
    /// attack clip passes 95% of its cycle, so a started attack plays out before the chase resumes.
    /// </summary>
    private int allow_move;
    private float curr_time;
    private string curr_anim;
    public float speed;
    private float random_speed;
    /// <summary>
    /// 1 means chase and melee, 2 means relocate and shoot; rel counts steps and triggers the
    /// switch from mode 1 at 500.
    /// </summary>
    public int mode;
    public int rel;
    /// <summary>
    /// Counts steps spent in mode 2: at 1 a spot is chosen, and at 500 the boss returns to mode 1.
    /// </summary>
    private int mode2_rel;
    private Vector2 free_pos;
    private grid_creator_s my_grid;
    public GameObject target_obj;
    public GameObject bullet;
    /// <summary>
    /// Shot cooldown: it climbs by one per step up to 40, and a shot needs more than 30, so shots
    /// are at least 31 steps apart.
    /// </summary>
    private int bullet_rel;
    private Rigidbody my_rigid;
    private GameObject my_camera;
    public int hp;
    public GameObject boss_dead;
    /// <summary>
    /// damage_rel and snd_rel count down to zero; a hit or sound can fire only at zero, which stops
    /// repeats within one attack window.
    /// </summary>
    private int damage_rel;
    private gg_s gg_s;
    private GameObject[] all_enemy;
    private int i;
    private int sound;
    private int snd_rel;
    public GameObject snd_enemy4;
    public GameObject snd_boss_bullet;

    public boss_s()
    {
        allow_move = 1;
        speed = 0.06f;
        mode = 1;
        hp = 100;
    }

    public virtual void Start()
    {
        // Randomises speed by ±20%: with the default 0.06, random_speed is 0.0006, speed drops to
        // 0.048 and then gains up to 0.024, giving 0.048 to 0.072.
        random_speed = speed / 100;
        speed -= random_speed * 20;
        speed += UnityEngine.Random.value * (random_speed * 40);
        my_anim = (Animation)mesh.GetComponent(typeof(Animation));
        my_anim.AddClip(anim_run, "anim_run");
        my_anim.AddClip(anim_attack1, "anim_attack1");
        my_anim.AddClip(anim_attack2, "anim_attack2");
        pps = (pps_obj_s)GetComponent(typeof(pps_obj_s));
        gg = GameObject.Find("gg_collider");
        this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
        my_anim["anim_run"].speed = 1.3f;
        my_anim["anim_attack1"].speed = 1.5f;
        my_anim.Play();
        my_grid = (grid_creator_s)GameObject.Find("grid_creator").GetComponent("grid_creator_s");
        target_obj.transform.parent = null;
        // Stored so set_damage can push the boss along the camera's forward direction.
        my_rigid = (Rigidbody)GetComponent(typeof(Rigidbody));
        my_camera = GameObject.Find("camera");
        sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void FixedUpdate()
    {
        if (hp > 0)
        {
            rel++;
            if (mode == 1)
            {
                if (!(Vector3.Distance(transform.position, gg.transform.position) <= 3))
                {
                    if (my_anim.IsPlaying("anim_attack1"))
                    {
                        // Normalised phase of the looping clip. For example, time 3.3 over length
                        // 1.5 gives 2.2 % 1 = 0.2.
                        curr_time = my_anim["anim_attack1"].time / my_anim["anim_attack1"].length % 1;
                        if (!(curr_time <= 0.95f))
                            allow_move = 1;
                    }
                    if (my_anim.IsPlaying("anim_attack2"))
                    {
                        curr_time = my_anim["anim_attack2"].time / my_anim["anim_attack2"].length % 1;
                        if (!(curr_time <= 0.95f))
                            allow_move = 1;
                    }
                    if (allow_move == 1)
                    {
                        curr_anim = "anim_run";
                        pps.move_to_target(gg, speed);
                    }
                }
                else
                {
                    allow_move = 0;
                    curr_anim = "anim_attack1";
                    // The boss turns 10% of the remaining angle toward gg each step, and pitch is
                    // zeroed so it only turns about the vertical axis.
                    curr_time = my_anim["anim_attack1"].time / my_anim["anim_attack1"].length % 1;
                    transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
                    transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                }
                // rel also counts during mode 2 but is reset on return, so each mode 1 lasts 500
                // steps.
                if (rel == 500)
                {
                    rel = 0;
                    mode = 2;
                }
            }
            if (mode == 2)
            {
                mode2_rel++;
                // On the first mode-2 step only, a free grid coordinate is taken, and target_obj
                // is placed there at height 1 with the grid's y used as world z.
                if (mode2_rel == 1)
                {
                    free_pos = my_grid.get_free_coord();
                    target_obj.transform.position = new Vector3(free_pos.x, 1, free_pos.y);
                    pps.force_intervals();
                }
                // From the third mode-2 step on, the boss runs until it is within 5 units of
                // target_obj, then stands, faces gg and plays attack 2.
                if (mode2_rel > 2)
                    if (!(Vector3.Distance(transform.position, target_obj.transform.position) <= 5))
                    {
                        if (my_anim.IsPlaying("anim_attack1"))
                        {
                            curr_time = my_anim["anim_attack1"].time / my_anim["anim_attack1"].length % 1;
                            if (!(curr_time <= 0.95f))
                                allow_move = 1;
                        }
                        if (allow_move == 1)
                        {
                            curr_anim = "anim_run";
                            pps.move_to_target(target_obj, speed);
                        }
                    }
                    else
                    {
                        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
                        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
                        curr_anim = "anim_attack2";
                        if (my_anim.IsPlaying("anim_attack2"))
                        {
                            curr_time = my_anim["anim_attack2"].time / my_anim["anim_attack2"].length % 1;
                            // A bullet spawns only while attack 2 is between 65% and 80% of its
                            // cycle and the cooldown exceeds 30; the optional sound is parented to
                            // the bullet so it follows it.
                            if (!(curr_time <= 0.65f) && !(curr_time >= 0.8f) && bullet_rel > 30)
                            {
                                bullet_rel = 0;
                                GameObject my_bullet = Instantiate(bullet, transform.position, transform.rotation);
                                if (sound == 1)
                                {
                                    Instantiate(snd_boss_bullet, transform.position, transform.rotation).transform.parent = my_bullet.transform;
                                }
                            }
                        }
                    }
                // Returning to mode 1 resets both counters, so the next mode 2 picks a fresh spot.
                if (mode2_rel == 500)
                {
                    pps.force_intervals();
                    mode2_rel = 0;
                    mode = 1;
                    rel = 0;
                }
            }
            if (bullet_rel < 40)
                bullet_rel++;
        }
        else
        {
            // Destroy takes effect at the end of the frame, so the position and rotation read by
            // the Instantiate below are still valid.
            Destroy(gameObject);
            GameObject.Find("boss_time").SendMessage("reset_time");
            GameObject.Find("gui").SendMessage("add_score", 5000);
            Instantiate(boss_dead, transform.position, transform.rotation);
        }
        // Melee hit: 10 damage when within 5 units and attack 1 is between 50% and 60% of its
        // cycle, then a 20-step cooldown. It is checked in both modes.
        if (!(Vector3.Distance(transform.position, gg.transform.position) >= 5) && my_anim.IsPlaying("anim_attack1") && !(curr_time <= 0.5f) && !(curr_time >= 0.6f) && damage_rel == 0)
        {
            damage_rel = 20;
            gg_s.SendMessage("get_damage", 10);
        }
        // The attack sound plays once per cycle in the 10–15% window, with a 30-step cooldown; it
        // is silent unless the stored sound setting is 1.
        if (curr_anim == "anim_attack1")
        {
            curr_time = my_anim["anim_attack1"].time / my_anim["anim_attack1"].length % 1;
            if (!(curr_time <= 0.1f) && !(curr_time >= 0.15f) && snd_rel == 0)
            {
                snd_rel = 30;
                if (sound == 1)
                    Instantiate(snd_enemy4, transform.position, Quaternion.identity);
            }
        }
        if (damage_rel > 0)
            damage_rel--;
        if (snd_rel > 0)
            snd_rel--;
        // Called every step; repeating the same target clip keeps it playing, and a change blends
        // over 0.4 seconds.
        my_anim.CrossFade(curr_anim, 0.4f);
    }

    public virtual void set_damage(int value)
    {
        // Only lowers hp; death is handled on the next FixedUpdate. Each hit also pushes the boss
        // with a force of 5000 along the camera's forward.
        hp -= value;
        my_rigid.AddForce(my_camera.transform.forward * 5000);
    }

    public virtual void add_hp(int value)
    {
        hp += value;
    }

    public virtual void update_settings()
    {
        // Rereads the sound setting so a change applies without restarting.
        sound = PlayerPrefs.GetInt("sound");
    }
}
