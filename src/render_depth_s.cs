/*
 * Sets render queue 50000 on this renderer's own material instance at start, so it draws after
 * lower queues.
 */
using System;
using UnityEngine;

[Serializable]
public class render_depth_s : MonoBehaviour
{
	public Renderer rend;

	public int dept;

	public virtual void Start()
	{
		this.rend = (Renderer)this.GetComponent(typeof(Renderer));
		this.rend.material.renderQueue = 50000;
	}

	public virtual void FixedUpdate()
	{
	}
}
