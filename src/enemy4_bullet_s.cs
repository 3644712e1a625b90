/*
 * Moves a projectile in a straight line toward where the player stood when it spawned, spinning
 * its two child spheres. A short forward raycast each tick makes it explode on terrain or decor,
 * or damage the player and vanish. It is removed after 300 ticks regardless.
 */
using UnityEngine;

[System.Serializable]
public class enemy4_bullet_s : MonoBehaviour
{
	public GameObject sphere1;
	public GameObject sphere2;

	public float speed;

	RaycastHit coll_ray;
	GameObject gg;


	public GameObject exp;

	int rel;

	void Start()
	{
		gg = GameObject.Find("gg");
		// The rotation points from the player to the bullet, so forward faces away from the player
		// and all movement and probing use -forward.
		this.transform.rotation = Quaternion.LookRotation(this.transform.position - gg.transform.position);
	}

	void FixedUpdate()
	{
		this.transform.Translate(-Vector3.forward * speed);

		sphere1.transform.Rotate(10, 10, 10);
		sphere2.transform.Rotate(-5, -5, -5);

		// Probes 1 unit ahead along the travel direction, so hits are found slightly before
		// contact.
		coll_ray = my_ray(this.transform.position, -this.transform.forward, 1);

		if (coll_ray.collider != null)
		{
			if (coll_ray.collider.name == "Terrain" || coll_ray.collider.name == "decor_part")
			{
				Instantiate(exp, this.transform.position, this.transform.rotation);
				Destroy(this.gameObject);
			}

			if (coll_ray.collider.name == "gg_collider")
			{
				gg.SendMessage("get_damage", 10);
				Destroy(this.gameObject);
			}
		}

		rel++;
		if (rel == 300)
			Destroy(this.gameObject);
	}

	public RaycastHit my_ray(Vector3 start_pos, Vector3 dir, float dist)
	{
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * dist, Color.white);
		Debug.DrawRay(start_pos, (start_pos + dir - start_pos).normalized * 0.1f, Color.blue);

		RaycastHit hit;

		// The mask hits every layer except layer 11.
		Physics.Raycast(start_pos, (start_pos + dir - start_pos).normalized, out hit, dist, ~(1 << 11));
		return hit;
	}
}
