/*
 * Lifts a gate while enemies stand in this trigger, lowers it back once they leave, and hurts the
 * player for standing inside. OnTriggerStay only sets flags and counters, and FixedUpdate moves
 * the gate, so each enemy contact is acted on during the next tick.
 */
using System;
using UnityEngine;

[Serializable]
public class for_gate_s : MonoBehaviour
{
	public GameObject my_gate;

	private float start_y;

	private int open_gate;

	private int close_gate;

	private int damage_rel;

	public virtual void Start()
	{
		this.start_y = this.my_gate.transform.position.y;
	}

	public virtual void FixedUpdate()
	{
		if (this.open_gate == 1)
		{
			if (!(this.my_gate.transform.position.y >= 11f))
			{
				Vector3 position = this.my_gate.transform.position;
				position.y += 0.2f;
				this.my_gate.transform.position = position;
			}
			// Resetting close_gate restarts the wait: the gate only sinks after 10 ticks with no
			// enemy contact, then drops 0.2 per tick toward its starting height.
			this.open_gate = 0;
			this.close_gate = 0;
		}
		if (this.close_gate == 10 && !(this.my_gate.transform.position.y <= this.start_y))
		{
			Vector3 position = this.my_gate.transform.position;
			position.y -= 0.2f;
			this.my_gate.transform.position = position;
		}
		if (this.close_gate < 10)
		{
			this.close_gate++;
		}
		if (this.damage_rel > 0)
		{
			this.damage_rel--;
		}
	}

	public virtual void OnTriggerStay(Collider coll)
	{
		if (coll.tag == "enemy")
		{
			this.open_gate = 1;
		}
		if (coll.name == "gg_collider" && this.damage_rel == 0)
		{
			// Limits the damage to at most 10 per 40 physics ticks.
			this.damage_rel = 40;
			coll.transform.parent.gameObject.SendMessage("get_damage", 10);
		}
	}
}
