/*
 * Animates one fading pulse of a restore point: each instance starts at a random roll, then spins,
 * grows and fades its tint every tick until it destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class restor_point_eff_s : MonoBehaviour
{
	private Renderer rend;

	private float alpha;

	private float scale;

	private float rot;

	private float dir;

	private float dir2;

	public restor_point_eff_s()
	{
		this.alpha = 0.6f;
	}

	public virtual void Start()
	{
		// Growth per tick is random between 0.1 and 0.2 on every axis, and spin is random up to 10
		// degrees per tick.
		this.scale = 0.1f + UnityEngine.Random.value * 0.1f;
		this.rend = (Renderer)this.GetComponent(typeof(Renderer));
		this.rot = UnityEngine.Random.value * 10f;
		this.transform.Rotate(0f, 0f, UnityEngine.Random.value * 360f);
		this.dir = 0.05f + UnityEngine.Random.value * 0.05f;
		this.dir2 = UnityEngine.Random.value;
	}

	public virtual void FixedUpdate()
	{
		this.transform.Rotate(0f, 0f, this.rot);
		this.transform.localScale = this.transform.localScale + new Vector3(this.scale, this.scale, this.scale);
		this.rend.material.SetColor("_TintColor", new Color(0f, 0.7f, 0.4f, this.alpha));
		// Alpha falls from 0.6 by 0.01 per tick, so each pulse lives about 61 ticks.
		this.alpha -= 0.01f;
		if (!(this.alpha >= 0f))
		{
			UnityEngine.Object.Destroy(this.gameObject);
		}
	}
}
