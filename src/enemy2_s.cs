/*
 * Drives a close-range enemy that runs to the object found as gg_collider and attacks within 1.5
 * units. The attack clip's phase times a sound and a 3-point hit over a long window. set_damage
 * adds knockback and, once hp drops below zero, swaps the enemy for death_mesh and blood and adds
 * 150 score.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class enemy2_s : MonoBehaviour
{
    public AnimationClip anim_run;
    public AnimationClip anim_attack;
    public AnimationClip anim_idle;
    private Animation my_anim;
    private pps_obj_s pps;
    private GameObject gg;
    public GameObject mesh;
    private int start_attack;
    /// <summary>
    /// Set to 0 on entering range and back to 1 only after the attack clip passes 95% of its cycle,
    /// so an attack is not cut short.
    /// </summary>
    private int allow_move;
    private float curr_time;
    private string curr_anim;
    public float speed;
    private float random_speed;
    public GameObject death_mesh;
    public GameObject blood_exp;
    public int hp;
    private GameObject my_camera;
    private Rigidbody my_rigid;
    private gg_s gg_s;
    private int damage_rel;
    private int sound;
    private int snd_rel;
    public GameObject snd_enemy2;
    public GameObject sound_exp;

    public enemy2_s()
    {
        allow_move = 1;
        speed = 0.06f;
        hp = 10;
    }

    public virtual void Start()
    {
        // Spreads speed by ±20%: the default 0.06 ends up between 0.048 and 0.072.
        random_speed = speed / 100;
        speed -= random_speed * 20;
        speed += UnityEngine.Random.value * (random_speed * 40);
        my_anim = (Animation)mesh.GetComponent(typeof(Animation));
        my_anim.AddClip(anim_run, "anim_run");
        my_anim.AddClip(anim_attack, "anim_attack");
        my_anim.AddClip(anim_idle, "anim_idle");
        pps = (pps_obj_s)GetComponent(typeof(pps_obj_s));
        gg = GameObject.Find("gg_collider");
        this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
        my_anim["anim_run"].speed = 1.3f;
        my_anim["anim_attack"].speed = 1.5f;
        my_rigid = (Rigidbody)GetComponent(typeof(Rigidbody));
        my_camera = GameObject.Find("camera");
        my_anim.Play();
        sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void FixedUpdate()
    {
        if (!(Vector3.Distance(transform.position, gg.transform.position) <= 1.5f))
        {
            if (my_anim.IsPlaying("anim_attack"))
            {
                curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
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
            curr_anim = "anim_attack";
            // The enemy turns 10% of the remaining angle toward gg each step, and pitch is zeroed
            // so it only turns about the vertical axis.
            curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
        // Checks the chosen clip rather than the playing one, so the sound can start during the
        // crossfade. It uses the 10–15% window and a 60-step cooldown, and plays only if the sound
        // setting is 1.
        if (curr_anim == "anim_attack")
        {
            curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
            if (!(curr_time <= 0.1f) && !(curr_time >= 0.15f) && snd_rel == 0)
            {
                snd_rel = 60;
                if (sound == 1)
                    Instantiate(snd_enemy2, transform.position, Quaternion.identity);
            }
        }
        // Hits within 2 units while the clip is between 25% and 60% of its cycle. The 15-step
        // cooldown allows more than one hit per cycle when the cycle is long enough.
        if (!(Vector3.Distance(transform.position, gg.transform.position) >= 2) && my_anim.IsPlaying("anim_attack") && !(curr_time <= 0.25f) && !(curr_time >= 0.6f) && damage_rel == 0)
        {
            damage_rel = 15;
            gg_s.SendMessage("get_damage", 3);
        }
        if (damage_rel > 0)
            damage_rel--;
        if (snd_rel > 0)
            snd_rel--;
        my_anim.CrossFade(curr_anim, 0.4f);
    }

    public virtual void set_damage(int value)
    {
        hp -= value;
        // The enemy dies only when hp goes below zero; 10 hp survives a single 10-point hit.
        if (hp < 0)
        {
            Destroy(Instantiate(blood_exp, transform.position + new Vector3(0, 1, 0), Quaternion.identity), 3);
            Instantiate(death_mesh, transform.position, transform.rotation);
            GameObject.Find("gui").SendMessage("add_score", 150);
            if (sound == 1)
                Instantiate(sound_exp, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        // Knockback of 700 along the camera's forward is applied on every hit, including the hit
        // that kills.
        my_rigid.AddForce(my_camera.transform.forward * 700);
    }

    public virtual void update_settings()
    {
        sound = PlayerPrefs.GetInt("sound");
    }
}
