/*
 * Flies an acid projectile forward and casts a short ray each physics step to find an impact. On
 * an enemy it sends set_damage with 6 and spawns the blast prefab. On anything else it spawns the
 * hole prefab, turned to face out along the hit normal. In both cases it then destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class acidgun_bullet_s : MonoBehaviour {
	int i;
	float speed=0.1f;
	int rel;
	public GameObject acid_spark;
	RaycastHit coll_ray;
	acid_particle_s acid_particle_s;
	public GameObject acidgun_hole;
	public GameObject acidgun_exp;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void FixedUpdate () {
	
		// Speed starts at 0.1 and rises 0.05 per step, so it stops growing near 0.8 after about 14
		// steps.
		if(speed<0.8f) speed+=0.05f;
		transform.Translate(Vector3.forward*speed);
		rel++;
		// Unparenting on the third step stops the bullet from following whatever spawned it.
		if(rel==3) transform.parent=null;
		if(rel==300) Destroy(gameObject);

		if(rel>5 && rel<20) transform.localScale=transform.localScale+new Vector3(0,0,0.3f);

		
		// The ray starts 2 units behind the bullet and is 2 units long, so it covers the stretch
		// just travelled.
		coll_ray= my_ray(transform.position-transform.forward*2,transform.forward,2);
		if(coll_ray.collider!=null){
			if (coll_ray.collider.tag=="enemy"){
			coll_ray.collider.SendMessage("set_damage",6);
			Instantiate(acidgun_exp,coll_ray.point,Quaternion.LookRotation(coll_ray.normal));}
			else
			Instantiate(acidgun_hole,coll_ray.point,Quaternion.LookRotation(coll_ray.normal));
			Destroy(gameObject);
		}
	}

	public virtual RaycastHit my_ray(Vector3 start_pos,Vector3 dir, float dist){

		Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*dist,Color.white);
		Debug.DrawRay(start_pos,(start_pos+dir-start_pos).normalized*0.1f,Color.blue);
		RaycastHit coll;
		// The mask ~513 clears bits 0 and 9, so colliders on layers 0 and 9 are ignored.
		Physics.Raycast(start_pos,(start_pos+dir-start_pos).normalized,out coll, dist,~513);
		return coll;
	}
}
