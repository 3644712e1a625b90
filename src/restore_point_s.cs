/*
 * Runs one restore point: it emits a pulse effect every 20 ticks, refills the player while within
 * 4 units, and sinks away after its lifetime. In range, it shows a single shared restore_text and
 * adds health, the three gauged ammo types and stamina on separate tick counters; out of range, it
 * tells that text to hide unless the player is in range of another point.
 */
using System;
using UnityEngine;

[Serializable]
public class restore_point_s : MonoBehaviour
{
	public GameObject ef;

	private int rel;

	private GameObject gg;

	private gg_s gg_s;

	public GameObject restore_text;

	private int rel2;

	private int restore_hp_rel;

	private int restore_ammo1_rel;

	private int restore_ammo2_rel;

	private int restore_ammo3_rel;

	/// <summary>
	/// Intervals are in ticks, and a refill happens when a counter exceeds them, so the default 10
	/// means one point every 11 ticks.
	/// </summary>
	public int restore_hp_interval;

	public int restore_ammo1_interval;

	public int restore_ammo2_interval;

	public int restore_ammo3_interval;

	private gui_run_s gui_run_s;

	private gui_s gui_s;

	public restore_point_s()
	{
		this.restore_hp_interval = 10;
		this.restore_ammo1_interval = 10;
		this.restore_ammo2_interval = 10;
		this.restore_ammo3_interval = 10;
	}

	public virtual void Start()
	{
		this.gg = GameObject.Find("gg");
		this.gg_s = this.gg.GetComponent<gg_s>();
		this.gui_run_s = (gui_run_s)GameObject.Find("gui").GetComponent("gui_run_s");
		this.gui_s = GameObject.Find("gui").GetComponent<gui_s>();
	}

	public virtual void FixedUpdate()
	{
		this.rel++;
		if (this.rel == 20)
		{
			this.rel = 0;
			UnityEngine.Object.Instantiate(this.ef, this.transform.position, Quaternion.Euler(90f, 0f, 0f));
		}
		if (!(Vector3.Distance(this.transform.position, this.gg.transform.position) >= 4f))
		{
			// The name check keeps a single text on screen even with several points nearby.
			if (GameObject.Find("restore_text(Clone)") == null)
			{
				UnityEngine.Object.Instantiate(this.restore_text, Vector3.zero, Quaternion.identity);
			}
			// Counters are not reset when the player leaves, so a refill resumes where it stopped.
			this.restore_hp_rel++;
			this.restore_ammo1_rel++;
			this.restore_ammo2_rel++;
			this.restore_ammo3_rel++;
			if (this.restore_hp_rel > this.restore_hp_interval)
			{
				this.restore_hp_rel = 0;
				if (!(this.gg_s.hp >= 100f))
				{
					this.gg_s.hp = this.gg_s.hp + 1f;
					// pre_hp is kept equal to hp after each heal.
					this.gui_s.pre_hp = this.gg_s.hp;
				}
			}
			if (this.restore_ammo1_rel > this.restore_ammo1_interval)
			{
				this.restore_ammo1_rel = 0;
				if (!(this.gg_s.ammo[0] >= this.gg_s.max_ammo[0]))
				{
					this.gg_s.ammo[0] = this.gg_s.ammo[0] + 1f;
				}
			}
			if (this.restore_ammo2_rel > this.restore_ammo2_interval)
			{
				this.restore_ammo2_rel = 0;
				if (!(this.gg_s.ammo[1] >= this.gg_s.max_ammo[1]))
				{
					this.gg_s.ammo[1] = this.gg_s.ammo[1] + 1f;
				}
			}
			if (this.restore_ammo3_rel > this.restore_ammo3_interval)
			{
				this.restore_ammo3_rel = 0;
				if (!(this.gg_s.ammo[4] >= this.gg_s.max_ammo[4]))
				{
					this.gg_s.ammo[4] = this.gg_s.ammo[4] + 1f;
				}
			}
			if (!(this.gui_run_s.run >= 1f))
			{
				this.gui_run_s.run = this.gui_run_s.run + 0.01f;
			}
		}
		// The shared text is hidden only while the player is out of range of every point.
		else if (GameObject.Find("restore_text(Clone)") != null
			&& Array.TrueForAll(UnityEngine.Object.FindObjectsOfType<restore_point_s>(), p => Vector3.Distance(p.transform.position, this.gg.transform.position) >= 4f))
		{
			GameObject.Find("restore_text(Clone)").SendMessage("hide");
		}
		this.rel2++;
		// After 2000 ticks the point sinks 0.03 per tick; from a height of 0.1 it passes -3 and is
		// destroyed after 104 ticks.
		if (this.rel2 > 2000)
		{
			Vector3 position = this.transform.position;
			position.y -= 0.03f;
			this.transform.position = position;
			if (!(this.transform.position.y >= -3f))
			{
				UnityEngine.Object.Destroy(this.gameObject);
			}
		}
	}
}
