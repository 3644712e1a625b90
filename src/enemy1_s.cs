/*
 * Drives a melee enemy that runs toward the object found as gg_collider and stops to attack within
 * 2 units. The attack clip's phase, curr_time, times both a sound and a 4-point hit. set_damage
 * pushes the enemy back and, once hp falls below zero, replaces it with death_mesh, blood and
 * score.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class enemy1_s : MonoBehaviour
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
    /// Set to 0 on entering range. It returns to 1 only after the attack clip passes 95% of its
    /// cycle, so each attack finishes before running resumes.
    /// </summary>
    private int allow_move;
    private float curr_time;
    private string curr_anim;
    public float speed;
    private float random_speed;
    public GameObject death_mesh;
    public GameObject blood_base;
    public GameObject blood_exp;
    public int hp;
    private GameObject my_camera;
    private Rigidbody my_rigid;
    private int damage_rel;
    private gg_s gg_s;
    public GameObject snd_enemy1;
    private int sound;
    private int snd_rel;
    public GameObject sound_exp;

    public enemy1_s()
    {
        allow_move = 1;
        speed = 0.06f;
        hp = 10;
    }

    public virtual void Start()
    {
        // ±20% speed spread: the default 0.06 becomes a value between 0.048 and 0.072.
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
        my_camera = GameObject.Find("camera");
        my_anim.Play();
        my_rigid = (Rigidbody)GetComponent(typeof(Rigidbody));
        sound = PlayerPrefs.GetInt("sound");
    }

    public virtual void FixedUpdate()
    {
        if (!(Vector3.Distance(transform.position, gg.transform.position) <= 2))
        {
            if (my_anim.IsPlaying("anim_attack"))
            {
                // Phase of the looping clip: time divided by length, keeping the fraction. For
                // example, time 2.1 over length 1.4 gives 0.5.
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
            // The enemy turns 10% of the remaining angle toward gg each step, with pitch zeroed so
            // it stays upright.
            curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(gg.transform.position - transform.position), 0.1f);
            transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
        }
        if (my_anim.IsPlaying("anim_attack"))
        {
            curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
            // The sound plays in the 40–45% window, with a 55-step cooldown, and only when the
            // sound setting is 1.
            if (!(curr_time <= 0.4f) && !(curr_time >= 0.45f) && snd_rel == 0)
            {
                snd_rel = 55;
                if (sound == 1)
                    Instantiate(snd_enemy1, transform.position, Quaternion.identity);
            }
        }
        // The hit reaches up to 3 units, farther than the 2-unit attack range, so a target backing
        // off slightly is still hit. It uses the 45–50% window and a 20-step cooldown.
        if (!(Vector3.Distance(transform.position, gg.transform.position) >= 3) && my_anim.IsPlaying("anim_attack") && !(curr_time <= 0.45f) && !(curr_time >= 0.5f) && damage_rel == 0)
        {
            damage_rel = 20;
            gg_s.SendMessage("get_damage", 4);
        }
        if (damage_rel > 0)
            damage_rel--;
        if (snd_rel > 0)
            snd_rel--;
        // Blends to the chosen clip over 0.4 seconds; repeated calls with the same clip keep it
        // running.
        my_anim.CrossFade(curr_anim, 0.4f);
    }

    public virtual void set_damage(int value)
    {
        hp -= value;
        // Death needs hp below zero: with hp 10, a 10-point hit leaves 0 and the enemy survives.
        if (hp < 0)
        {
            // The blood effect is destroyed after 3 seconds; the death mesh and sound manage their
            // own lifetime.
            Destroy(Instantiate(blood_exp, transform.position + new Vector3(0, 1, 0), Quaternion.identity), 3);
            Instantiate(death_mesh, transform.position, transform.rotation);
            GameObject.Find("gui").SendMessage("add_score", 100);
            if (sound == 1)
                Instantiate(sound_exp, transform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        // Knockback of 700 along the camera's forward, applied on every hit.
        my_rigid.AddForce(my_camera.transform.forward * 700);
    }

    public virtual void update_settings()
    {
        sound = PlayerPrefs.GetInt("sound");
    }
}
