/*
 * A projectile that flies straight toward where the object named gg stood at spawn, spinning two
 * spheres. Each physics step it casts a short ray along its path; Terrain, decor_part or platform
 * spawns exp and removes it. A trigger with gg_collider sends get_damage 10 to gg; otherwise it
 * expires after 300 steps.
 */
using UnityEngine;

[System.Serializable]
public class boss_bullet_s : MonoBehaviour
{
	public GameObject sphere1;
	public GameObject sphere2;
	public float speed;
	
	RaycastHit coll_ray;
	GameObject gg;
	public GameObject exp;
	int rel;
	
	public virtual void Start ()
	{
				gg=GameObject.Find("gg");
				// LookRotation points forward away from gg, so travel uses -forward; the aim is
				// set once and never updated.
				transform.rotation = Quaternion.LookRotation(transform.position - gg.transform.position);
	}

	public virtual void FixedUpdate ()
	{
		transform.Translate(-Vector3.forward*speed);
		sphere1.transform.Rotate(10,10,10);
		sphere2.transform.Rotate(-5,-5,-5);
		
		// Looks 3 units ahead along the direction of travel, after this step's move; hits are
		// matched by exact object name.
		coll_ray=my_ray(transform.position,-transform.forward,3);
		if (coll_ray.collider!=null) if (coll_ray.collider.name=="Terrain"||coll_ray.collider.name=="decor_part"||coll_ray.collider.name=="platform")
			{
			Instantiate(exp, transform.position,transform.rotation);
			Destroy (gameObject);
			}
		
		
		rel+=1;
		// Lifetime limit of 300 physics steps.
		if (rel==300) Destroy(gameObject);
	}

	public virtual  RaycastHit my_ray (Vector3 start_pos, Vector3 dir, float dist)
{
		Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*dist, Color.white);
    	Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*0.1f, Color.blue);
		RaycastHit hit;
		// Skips layer 9; when nothing is hit, the returned hit has a null collider.
		Physics.Raycast(start_pos,(start_pos+dir-start_pos).normalized, out hit, dist,~(1<<9));
		return hit;
}

	public virtual void OnTriggerEnter (Collider coll)
	{
		// Matched by exact collider name, and the bullet is removed after a single hit.
		if (coll.name=="gg_collider") {
		gg.SendMessage("get_damage",10);
		Destroy (gameObject);
		}
	}
}
