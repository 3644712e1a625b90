/*
 * Flies a frost projectile that spins mesh1 and speeds up and unparents the way the acid bullet
 * does. Between steps 6 and 19 it stretches mostly along its length. A 1-unit ray that starts 2
 * units behind it looks for a hit. Any hit spawns frozen_sphere at the hit point and destroys the
 * bullet, and no damage message is sent.
 */
using UnityEngine;

[System.Serializable]
public class frozen_bullet_s : MonoBehaviour {
	int i;
	float speed=0.1f;
	int rel;
	public GameObject frozen_spark;
	RaycastHit coll_ray;
	public GameObject frozen_hole;
	public GameObject mesh1;
	acid_particle_s acid_particle_s;
	public GameObject frozen_sphere;
	// Use this for initialization
	public virtual void Start () {
		
	}
	
	public virtual void FixedUpdate () {
		mesh1.transform.Rotate(0,0,10);
		if(speed<0.8f) speed+=0.05f;
		transform.Translate(Vector3.forward*speed);
		rel++;
		if(rel==3) transform.parent=null;
		if(rel==300) Destroy(gameObject);

		if(rel>5 && rel<20) transform.localScale=transform.localScale+new Vector3(0.2f,0.2f,1);

		
		coll_ray= my_ray(transform.position-transform.forward*2,transform.forward,1);
		if(coll_ray.collider!=null){
		Instantiate(frozen_sphere,coll_ray.point,Quaternion.identity);
			Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos,Vector3 dir, float dist){

		Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*dist,Color.white);
		Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*0.1f,Color.blue);
		RaycastHit coll;
		// With no layer mask given, the ray checks Physics.Raycast's default layers.
		Physics.Raycast(start_pos,(start_pos+dir-start_pos).normalized,out coll, dist);
		return coll;
	}
}
