/*
 * Drives an ejected shell casing. It drifts sideways, rises, falls under a growing pull and spins
 * until its height reaches fall_y, where it is held. At step 35 a downward ray of 20 units sets
 * fall_y to the ground below it. From step 201 its alpha drops 0.05 per step, and it is destroyed
 * when the alpha reaches zero.
 */
using UnityEngine;

[System.Serializable]
public class machinegun_collet_s : MonoBehaviour {
	float up=0.01f;
	float grave;
	int rel;
	RaycastHit collet_ray;
	float fall_y;
	public GameObject my_mesh;
	float sp;
	float random_rot;
	float rand_dir;
	float alpha=1;
	Renderer my_rend;
	// Use this for initialization
	public virtual void Start () {
	transform.Rotate(Random.value*20,Random.value*20,Random.value*20);
	up+=Random.value*0.01f;
	sp=0.01f+Random.value*0.01f;
	random_rot=Random.value*10;
	rand_dir=Random.value;
	my_rend=my_mesh.GetComponent(typeof(Renderer)) as Renderer;

	}
	
	public virtual void FixedUpdate () {
	Vector3 pos;
	// fall_y starts at 0, so before step 35 the casing is held at world height 0 if it falls that
	// far.
	if(transform.position.y>fall_y){
	pos=transform.position;
	pos.y-=grave;
	transform.position=pos;
	pos=transform.position;
	pos.y+=up;
	transform.position=pos;
	grave+=0.001f;
	transform.Translate(-Vector3.right*sp);
	my_mesh.transform.Rotate(random_rot,0,0);
	}
	else{
	pos=transform.position;
	pos.y=fall_y;
	transform.position=pos;
	}
	rel++;
	if(rel==35) {
	collet_ray= my_ray(transform.position,new Vector3(0,-1,0),20);
	// If the ray hits nothing, fall_y keeps its old value.
	if(collet_ray.collider!=null)
	fall_y=collet_ray.point.y;
	
	}

	if(rel>200){
		alpha-=0.05f;
		my_rend.material.SetColor("_Color",new Color(1,1,1,alpha));
		if(alpha<=0) Destroy(gameObject);
	}

	}

	public virtual RaycastHit my_ray(Vector3 start_pos,Vector3 dir, float dist){
		RaycastHit coll;
		Physics.Raycast(start_pos,(start_pos+dir-start_pos).normalized,out coll,  dist);
		return coll;
	}
}
