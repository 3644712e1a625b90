/*
 * Drives a bomb that physics launches along the camera's view. While it flies it spins and shows a
 * pulsing, flickering sphere. At step 100, or one step after it touches an enemy, it spawns the
 * explosion and asks gg for a camera quake of 1.5. It also sends set_damage 26 to every enemy
 * within 5 units.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class bombgun_bullet_s : MonoBehaviour {
	float sp=10;
	Rigidbody my_rigid;
	GameObject my_camera;
	float rand;
	public GameObject mesh;
	public GameObject sphere_mesh;
	Renderer sphere_mesh_rend;
	float rand_scale=0.01f;
	int rel;
	float sphere_scale;
	float rand_rot;
	float quake;
	public GameObject exp;
	GameObject gg;
	GameObject[] all_enemy;
	int i;
	// Use this for initialization
	public virtual void Start () {
		rand=0.7f+Random.value*0.3f;
		my_camera=GameObject.Find("camera");
		my_rigid=GetComponent(typeof(Rigidbody)) as Rigidbody;
		// The extra 0.3 upward gives a lobbed arc, and rand in [0.7, 1) scales the force; for
		// example, 0.85 gives 8500.
		my_rigid.AddForce((my_camera.transform.forward+new Vector3(0,0.3f,0))*(10000*rand));
		sphere_mesh_rend=sphere_mesh.GetComponent(typeof(Renderer)) as Renderer;

		gg=GameObject.Find("gg");
	}
	
	public virtual void FixedUpdate () {
	if(sp>0)sp-=0.01f; 
		mesh.transform.Rotate(-sp,0,0);
		rel++;

		if(sphere_scale<1) sphere_scale+=0.01f;
		if(quake<0.01f) quake+=0.001f;
		// This adds a random ±0.01 walk on top of the growth toward 1, so the sphere pulses.
		if(Random.value<=0.5f) sphere_scale-=rand_scale; else sphere_scale+=rand_scale;
		sphere_mesh.transform.localScale=new Vector3(sphere_scale,sphere_scale,sphere_scale);
		rand_rot=Random.value*360;
		sphere_mesh.transform.rotation=Quaternion.Euler(rand_rot,rand_rot,rand_rot);

		sphere_mesh_rend.material.SetColor("_TintColor",new Color(1,1,1,0.1f+Random.value*0.4f));


		// Each axis moves by -quake and then by a random 0 to 2·quake, a jitter that builds up; in
		// about one step in ten it snaps back to zero.
		Vector3 local_pos=mesh.transform.localPosition;
		local_pos.x-=quake;
		mesh.transform.localPosition=local_pos;
		local_pos=mesh.transform.localPosition;
		local_pos.x+=Random.value*(quake*2);
		mesh.transform.localPosition=local_pos;
		local_pos=mesh.transform.localPosition;
		local_pos.y-=quake;
		mesh.transform.localPosition=local_pos;
		local_pos=mesh.transform.localPosition;
		local_pos.y+=Random.value*(quake*2);
		mesh.transform.localPosition=local_pos;
		local_pos=mesh.transform.localPosition;
		local_pos.z-=quake;
		mesh.transform.localPosition=local_pos;
		local_pos=mesh.transform.localPosition;
		local_pos.z+=Random.value*(quake*2);
		mesh.transform.localPosition=local_pos;
		if(Random.value>0.9f)
		mesh.transform.localPosition=Vector3.zero;

		
		if(rel==100){
			// Destroy takes effect only at the end of the frame, so the code below still runs with
			// this object's position.
			Destroy(gameObject);
			Instantiate(exp,transform.position,Quaternion.identity);

			gg.SendMessage("camera_quake",1.5f);


			all_enemy=GameObject.FindGameObjectsWithTag("enemy");
			i=0;
			while(i<all_enemy.Length){
			if(Vector3.Distance(transform.position,all_enemy[i].transform.position)<5)
			all_enemy[i].SendMessage("set_damage",26);
			i++;
			}



		}

		
	}

	public virtual void OnTriggerEnter(Collider coll){
		// Setting rel to 99 makes the next step reach 100 and explode.
		if(coll.tag=="enemy")rel=99;
		
	}
}
