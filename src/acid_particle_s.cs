/*
 * Drives one acid droplet sprite. It is pushed backwards along its local forward axis at a speed
 * that grows each step, while a fixed lift works against a downward pull that keeps growing. Its
 * mesh always faces the camera, and it fades until it destroys itself. The spawner must set angle,
 * mesh and my_camera before Start runs.
 */
using UnityEngine;

[System.Serializable]
public class acid_particle_s : MonoBehaviour {
	float rand;
	float grave;
	float up;
	public float angle;
	float sp;
	float alpha=1;
	Renderer my_rend;
	float dir;
	public GameObject my_camera;
	int rel;
	public GameObject mesh;

	// Use this for initialization
	public virtual void Start () {

		sp+=0.01f+Random.value*0.004f;

		
		up=0.02f+Random.value*0.02f;
		transform.Rotate(0,0,angle);	
		my_rend=mesh.GetComponent(typeof(Renderer)) as Renderer;
		
		dir=Random.value;
		Quaternion rot=transform.rotation;
		Vector3 euler=rot.eulerAngles;
		euler.y=Random.value*360;
		rot.eulerAngles=euler;
		transform.rotation=rot;
		transform.localScale=transform.localScale+new Vector3(up,up,up);

	}
	
	public virtual void FixedUpdate () {

			sp+=0.001f;
		


		// The pull grows by 0.004 per step and up is between 0.02 and 0.04, so the droplet turns
		// from rising to falling after about 5 to 10 steps.
		grave+=0.004f;
		Vector3 pos=transform.position;
		pos.y-=grave;
		transform.position=pos;
		pos=transform.position;
		pos.y+=up;
		transform.position=pos;
	
		transform.Translate(-Vector3.forward*sp);

		
		
		rel++;
		// Alpha drops by 0.04 per step from step 11, so it reaches zero and the droplet is
		// destroyed at about step 35.
		if(rel>10){
			alpha-=0.04f;
			my_rend.material.SetColor("_TintColor",new Color(0.5f,1,0.5f,alpha));
			if(alpha<=0) Destroy(gameObject);
		}
	
		mesh.transform.rotation=my_camera.transform.rotation;
		
	
		

		// After the fall starts, the droplet grows by 0.4 on each step.
		if(grave>up) transform.localScale=transform.localScale+new Vector3(0.4f,0.4f,0.4f);
	}
}
