/*
 * Drives a melee enemy through three modes held in `mode`: idle until the player has been within
 * range long enough, then running at the player, then a single attack animation that ends back in
 * idle. Each FixedUpdate picks an animation name into `curr_anim`. The progress of the attack clip
 * then times a one-off attack sound and a damage window against `gg_s`, and the chosen name is
 * cross-faded at the end. `set_damage` only lowers `hp` and shoves the body. Death, the corpse and
 * the score are handled in FixedUpdate on the first tick `hp` is not positive.
 */
using UnityEngine;

[System.Serializable]
public class enemy3_s : MonoBehaviour
{
	public AnimationClip anim_run;
	public AnimationClip anim_attack;
	public AnimationClip anim_idle;
	Animation my_anim;
	pps_obj_s pps;
	GameObject gg;
	public GameObject mesh;

	int start_attack;
	int allow_move = 1;

	float curr_time;
	string curr_anim;

	public float speed = 0.06f;
	float random_speed;

	int mode;
	/// <summary>
	/// Starting at 195 instead of 0 means the first chase begins after about six ticks in range,
	/// while every later one waits about 200 ticks.
	/// </summary>
	public int rel = 195;
	float dist;

	gg_s gg_s;

	Rigidbody my_rigid;
	GameObject my_camera;

	public int hp = 100;

	public GameObject enemy3_dead;

	int damage_rel;

	int sound;
	int snd_rel;

	public GameObject snd_enemy3;

	void Start()
	{
		// Spreads the speed by ±20% of the inspector value: for 0.06, `random_speed` is 0.0006,
		// the speed drops to 0.048 and then gains up to 0.024, giving 0.048 to 0.072.
		random_speed = speed / 100;
		speed -= random_speed * 20;
		speed += Random.value * (random_speed * 40);

		my_anim = (Animation)mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_run, "anim_run");
		my_anim.AddClip(anim_attack, "anim_attack");
		my_anim.AddClip(anim_idle, "anim_idle");
		pps = (pps_obj_s)this.GetComponent(typeof(pps_obj_s));
		gg = GameObject.Find("gg_collider");

		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;

		my_anim["anim_run"].speed = 2;
		my_anim["anim_attack"].speed = 1.5f;
		my_anim.Play();

		my_rigid = (Rigidbody)this.GetComponent(typeof(Rigidbody));
		my_camera = GameObject.Find("camera");

		sound = PlayerPrefs.GetInt("sound");
	}

	void FixedUpdate()
	{
		if (hp > 0)
		{
			dist = Vector3.Distance(this.transform.position, gg.transform.position);
			if (mode == 0)
			{
				curr_anim = "anim_idle";
				// `rel` only counts while the player is within 2000 units, so an out-of-range
				// enemy stays idle indefinitely.
				if (dist < 2000)
				{
					rel++;
					if (rel > 200)
						mode = 1;
				}
			}
			if (mode == 1)
			{
				// Within 2 units the enemy stops moving and switches to attacking; the camera
				// quake is sent on every running tick.
				if (dist > 2)
				{
					gg_s.SendMessage("camera_quake", 0.05f);
					curr_anim = "anim_run";
					pps.move_to_target(gg, speed);
				}
				else
					mode = 2;
			}
			if (mode == 2)
			{
				allow_move = 0;
				curr_anim = "anim_attack";

				// Normalised position inside the current loop of the attack clip, from 0 to just
				// under 1, whatever its speed or loop count.
				curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
				this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(gg.transform.position - this.transform.position), 0.1f);
				this.transform.rotation = Quaternion.Euler(0, this.transform.rotation.eulerAngles.y, this.transform.rotation.eulerAngles.z);

				// Near the end of the clip the attack ends, and resetting `rel` makes the enemy
				// idle for about 200 ticks before chasing again.
				if (my_anim.IsPlaying("anim_attack") && curr_time > 0.9f && curr_time < 0.96f)
				{
					mode = 0;
					rel = 0;
				}
			}
		}
		else
		{
			// Destroy is deferred to the end of the frame, so the corpse can still be placed from
			// this transform afterwards.
			Destroy(this.gameObject);
			Instantiate(enemy3_dead, this.transform.position + new Vector3(0, -0.6f, 0), this.transform.rotation);
			GameObject.Find("gui").SendMessage("add_score", 1000);
		}

		if (curr_anim == "anim_attack")
		{
			curr_time = my_anim["anim_attack"].time / my_anim["anim_attack"].length % 1;
			// `snd_rel` blocks repeats for 60 ticks, so the 0.1–0.15 window plays the sound only
			// once per swing.
			if (curr_time > 0.1f && curr_time < 0.15f && snd_rel == 0)
			{
				snd_rel = 60;
				if(sound == 1)
					Instantiate(snd_enemy3, this.transform.position, Quaternion.identity);
			}
		}


		// Damage is dealt only in the 0.2–0.3 part of the clip, and only while the player is
		// within 3 units. `damage_rel` then blocks further hits for 20 ticks.
		if (Vector3.Distance(this.transform.position, gg.transform.position) < 3 && my_anim.IsPlaying("anim_attack") && curr_time > 0.2f && curr_time < 0.3f && damage_rel == 0)
		{
			damage_rel = 20;
			gg_s.SendMessage("get_damage", 10);
			gg_s.set_throw(this.transform.forward * 20, 0.3f, 45);
			gg_s.camera_quake(1);
		}

		my_anim.CrossFade(curr_anim);


		if (damage_rel > 0)
			damage_rel--;

		if(snd_rel > 0)
			snd_rel--;
	}

	public void set_damage(int value)
	{
		hp -= value;
		// The push follows the camera's forward direction, not the enemy's facing, so the body is
		// knocked away from the viewer.
		my_rigid.AddForce(my_camera.transform.forward * 1000);
	}

	public void update_settings()
	{
		sound = PlayerPrefs.GetInt("sound");
	}
}
