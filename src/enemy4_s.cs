/*
 * Drives a ranged enemy that runs toward the player while it has no clear line to them. After a
 * 200-tick warm-up it stops to face the player whenever a raycast reaches `gg_collider`, firing a
 * bullet every 100 ticks of clear sight. After the same warm-up it also rises steadily to a height
 * of 5.6. `set_damage` applies hits, knockback and, below zero hp, the death effects and score.
 */
using UnityEngine;

[System.Serializable]
public class enemy4_s : MonoBehaviour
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


	int rel;

	public GameObject enemy4_bullet;

	RaycastHit ray_to_gg;
	int gg_in_ray;

	public GameObject enemy4_dead;

	Rigidbody my_rigid;
	GameObject my_camera;

	public int hp = 100;

	public GameObject blood_exp;

	int rel2;
	int rel3;

	void Start()
	{
		// Same ±20% random spread of the base speed as the melee enemy.
		random_speed = speed / 100;
		speed -= random_speed * 20;
		speed += Random.value * (random_speed * 40);

		my_anim = (Animation)mesh.GetComponent(typeof(Animation));
		my_anim.AddClip(anim_run, "anim_run");
		my_anim.AddClip(anim_attack, "anim_attack");
		my_anim.AddClip(anim_idle, "anim_idle");
		pps = (pps_obj_s)this.GetComponent(typeof(pps_obj_s));
		gg = GameObject.Find("gg_collider");

		my_anim["anim_run"].speed = 0.6f;
		my_anim["anim_attack"].speed = 1.5f;
		curr_anim = "anim_run";
		my_anim.Play();

		my_rigid = (Rigidbody)this.GetComponent(typeof(Rigidbody));
		my_camera = GameObject.Find("camera");
	}

	void FixedUpdate()
	{
		// Casts up to 100 units straight at the player, ignoring layer 10; anything else in
		// between blocks the line of sight.
		ray_to_gg = my_ray(this.transform.position, gg.transform.position - this.transform.position, 100);


		gg_in_ray = 0;
		rel3++;
		// `rel` is not reset when sight is lost, so the 100-tick firing count resumes where it
		// stopped the next time the player is visible.
		if (rel3 > 200 && ray_to_gg.collider != null && ray_to_gg.collider.name == "gg_collider")
		{
			// Turns only part of the way per tick (factor 0.2), so aiming settles over a few
			// ticks.
			this.transform.rotation = Quaternion.Lerp(this.transform.rotation, Quaternion.LookRotation(gg.transform.position - this.transform.position), 0.2f);
			gg_in_ray = 1;

			rel++;
			if (rel == 100)
			{
				rel = 0;
				Instantiate(enemy4_bullet, this.transform.position, this.transform.rotation);
			}
		}

		// With no clear line to the player the enemy keeps running toward them, and `curr_anim`
		// stays on the run clip.
		if(gg_in_ray == 0)
		{
			curr_anim = "anim_run";
			pps.move_to_target(gg, speed);		
		}

		rel2++;
		if (rel2 > 200)
		{
			// After 200 ticks it climbs 0.05 per tick until it is at or above 5.6. From y = 0 that
			// takes 112 ticks.
			if (this.transform.position.y < 5.6f)
			{
				this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + 0.05f, this.transform.position.z);
			}
		}

		my_anim.CrossFade(curr_anim, 0.4f);
	}

	public RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * 0.1f, Color.blue);

		RaycastHit hit;

		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist, ~(1 << 10));
		return hit;
	}

	public void set_damage(int value)
	{
		hp -= value;
		// Death needs `hp` below zero. The blood effect is destroyed after 3 seconds, and the
		// corpse and 300 points are spawned before this object is removed at the end of the frame.
		if (hp < 0)
		{
			Destroy(Instantiate(blood_exp, this.transform.position + new Vector3(0, 1, 0), Quaternion.identity), 3);
			Instantiate(enemy4_dead, this.transform.position, this.transform.rotation);
			GameObject.Find("gui").SendMessage("add_score", 300);
			Destroy(this.gameObject);
		}
		// The knockback is still applied on the killing hit, since Destroy is deferred.
		my_rigid.AddForce(my_camera.transform.forward * 8000);

		// Restarts the run clip so each hit visibly interrupts the stride.
		my_anim.Rewind("anim_run");
	}
}
