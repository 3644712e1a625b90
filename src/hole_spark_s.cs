/*
 * Drives a spark from a bullet hole with the same rise, fall and fade as the acid droplet. The
 * difference is that this script finds the camera by name itself and takes its yaw from it.
 */
using UnityEngine;

[System.Serializable]
public class hole_spark_s : MonoBehaviour {
 

	float rand;
	float grave;
	float up;
	public float angle;
	float sp;
	float alpha=1;
	Renderer my_rend;
	float dir;
	GameObject my_camera;
	int rel;

	// Use this for initialization
	public virtual void Start () {

		sp+=0.01f+Random.value*0.004f;

		
		up=0.02f+Random.value*0.02f;
		transform.Rotate(0,0,angle);	
		my_rend=GetComponent(typeof(Renderer)) as Renderer;
		
		dir=Random.value;
		my_camera=GameObject.Find("camera");
		// The yaw becomes the camera yaw, minus 50, plus a random 0 to 100; for example, a camera
		// yaw of 90 gives 40 to 140.
		Quaternion rot=transform.rotation;
		Vector3 euler=rot.eulerAngles;
		euler.y=my_camera.transform.rotation.eulerAngles.y;
		rot.eulerAngles=euler;
		transform.rotation=rot;
		rot=transform.rotation;
		euler=rot.eulerAngles;
		euler.y-=50;
		rot.eulerAngles=euler;
		transform.rotation=rot;
		rot=transform.rotation;
		euler=rot.eulerAngles;
		euler.y+=Random.value*100;
		rot.eulerAngles=euler;
		transform.rotation=rot;
		transform.localScale=transform.localScale+new Vector3(up,up,up);

	}
	
	public virtual void FixedUpdate () {

			sp+=0.001f;
		



		grave+=0.004f;
		Vector3 pos=transform.position;
		pos.y-=grave;
		transform.position=pos;
		pos=transform.position;
		pos.y+=up;
		transform.position=pos;
	
		transform.Translate(-Vector3.forward*sp);

		
		
		rel++;
		if(rel>10){
			alpha-=0.04f;
			my_rend.material.SetColor("_TintColor",new Color(1,1,1,alpha));
			if(alpha<=0) Destroy(gameObject);
		}
	}
}
