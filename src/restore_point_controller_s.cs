/*
 * Places a new restore point at a free grid coordinate every create_interval+1 physics ticks while
 * the player is alive; while the player is dead the timer pauses and keeps its count.
 */
using System;
using UnityEngine;

[Serializable]
public class restore_point_controller_s : MonoBehaviour
{
	public GameObject restore_point;

	private int rel;

	public int create_interval;

	private grid_creator_s my_grid;

	private Vector2 free_pos;

	private gg_s gg_s;

	public virtual void Start()
	{
		this.my_grid = GameObject.Find("grid_creator").GetComponent<grid_creator_s>();
		this.gg_s = GameObject.Find("gg").GetComponent<gg_s>();
	}

	public virtual void FixedUpdate()
	{
		if (this.gg_s.dead == 0)
		{
			this.rel++;
			if (this.rel > this.create_interval)
			{
				this.rel = 0;
				this.free_pos = this.my_grid.get_free_coord();
				// The grid's Vector2 y becomes the world z coordinate.
				UnityEngine.Object.Instantiate(this.restore_point, new Vector3(this.free_pos.x, 0.1f, this.free_pos.y), Quaternion.identity);
			}
		}
	}
}
