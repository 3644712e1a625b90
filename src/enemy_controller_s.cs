/*
 * Spawns enemies at random create_point objects on a tick timer that speeds up while the player
 * lives, adds a periodic special enemy with its info object, and creates bosses with growing
 * health on request. The regular timer is paused while a boss clone exists, and regular spawns are
 * skipped once 30 objects tagged enemy are alive.
 */
using System;
using UnityEngine;

[Serializable]
public class enemy_controller_s : MonoBehaviour
{
	private GameObject[] create_points;

	private int i;

	private int random_point;

	private int rel;

	private int rel_need;

	private float create_x;

	private float create_z;

	public GameObject[] all_enemies;

	private int random_enemy;

	public GameObject enemy3_info;

	private int jagg_rel;

	public int jagg_need_rel;

	private int enemy_count;

	private gg_s gg_s;

	private int boss_hp;

	public enemy_controller_s()
	{
		// Starting one short of rel_need makes the first regular spawn happen on the first physics
		// tick.
		this.rel = 199;
		this.rel_need = 200;
		this.jagg_rel = 2000;
		this.jagg_need_rel = 500;
	}

	public virtual void Start()
	{
		this.create_points = GameObject.FindGameObjectsWithTag("create_point");
		this.gg_s = GameObject.Find("gg").GetComponent<gg_s>();
	}

	public virtual void FixedUpdate()
	{
		if (GameObject.Find("boss(Clone)") == null)
		{
			this.rel++;
		}
		if (this.rel == this.rel_need)
		{
			if (this.gg_s.dead == 0 && this.rel_need > 50)
			{
				// Each spawn shortens the interval by one tick, from 200 down to a floor of 50,
				// and only while the player is alive.
				this.rel_need--;
			}
			this.rel = 0;
			this.enemy_count = GameObject.FindGameObjectsWithTag("enemy").Length;
			if (this.enemy_count < 30)
			{
				// Gives an index from 0 to Length-1: with 4 points, a value of 0.6 gives ceil(2.4)
				// - 1 = 2.
				this.random_point = (int)Mathf.Max(Mathf.Ceil(UnityEngine.Random.value * this.create_points.Length) - 1f, 0f);
				this.create_x = this.create_points[this.random_point].transform.position.x;
				this.create_z = this.create_points[this.random_point].transform.position.z;
				// 5% of spawns use all_enemies[3]; the rest split evenly between [0] and [1], each
				// at its own spawn height.
				if (!(UnityEngine.Random.value <= 0.05f))
				{
					if (!(UnityEngine.Random.value <= 0.5f))
					{
						UnityEngine.Object.Instantiate(this.all_enemies[0], new Vector3(this.create_x, 0.43f, this.create_z), this.create_points[this.random_point].transform.rotation);
					}
					else
					{
						UnityEngine.Object.Instantiate(this.all_enemies[1], new Vector3(this.create_x, 0.83f, this.create_z), this.create_points[this.random_point].transform.rotation);
					}
				}
				else
				{
					UnityEngine.Object.Instantiate(this.all_enemies[3], new Vector3(this.create_x, 1f, this.create_z), this.create_points[this.random_point].transform.rotation);
				}
			}
		}
		if (this.gg_s.dead == 0)
		{
			this.jagg_rel++;
		}
		// Fires once the counter reaches jagg_need_rel, then restarts from 0; the position reuses
		// the point last picked by a regular spawn or a boss.
		if (this.jagg_rel >= this.jagg_need_rel)
		{
			this.jagg_rel = 0;
			UnityEngine.Object.Instantiate(this.all_enemies[2], new Vector3(this.create_x, 1.5f, this.create_z), this.create_points[this.random_point].transform.rotation);
			UnityEngine.Object.Instantiate(this.enemy3_info, Vector3.zero, Quaternion.identity);
		}
	}

	public virtual void create_boss()
	{
		this.random_point = (int)Mathf.Max(Mathf.Ceil(UnityEngine.Random.value * this.create_points.Length) - 1f, 0f);
		this.create_x = this.create_points[this.random_point].transform.position.x;
		this.create_z = this.create_points[this.random_point].transform.position.z;
		GameObject boss = UnityEngine.Object.Instantiate(this.all_enemies[4], new Vector3(this.create_x, 1.65f, this.create_z), this.create_points[this.random_point].transform.rotation);
		// boss_hp starts at 0, so successive bosses receive 0, 20, 40 and so on as extra health.
		boss.SendMessage("add_hp", this.boss_hp);
		this.boss_hp += 20;
	}
}
