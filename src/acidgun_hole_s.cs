/*
 * Spawns an acid hole. On Start it creates 15 acid_particle2_s droplets as its children and hands
 * each one the object named camera. Its emitter stops at step 100, the hole's alpha fades by 0.05
 * per step from step 151, and at step 220 it is destroyed along with its children.
 */
using UnityEngine;

[System.Serializable]
public class acidgun_hole_s : MonoBehaviour {
	ParticleEmitter my_emit;
	int rel;
	public GameObject hole;
	Renderer hole_rend;

	float alpha=1;
	int i;
	public GameObject acid_particle;
	acid_particle2_s acid_particle2_s;

	GameObject my_camera;


	// Use this for initialization
	public virtual void Start () {
		my_camera=GameObject.Find("camera");
		my_emit=GetComponent(typeof(ParticleEmitter)) as ParticleEmitter;
		// A random roll keeps repeated holes from looking identical.
		hole.transform.Rotate(0,0,Random.value*360);
		hole_rend=hole.GetComponent(typeof(Renderer)) as Renderer;

		i=0;
		while(i<15){
			acid_particle2_s=Instantiate(acid_particle,transform.position,transform.rotation).GetComponent("acid_particle2_s") as acid_particle2_s;
			acid_particle2_s.my_camera=my_camera;
			acid_particle2_s.transform.parent=transform;
			i++;
		}
	}
	
	public virtual void FixedUpdate () {
		rel++;
		if (rel==100) my_emit.emit=false;
		if(rel>150){
			alpha-=0.05f;
			hole_rend.material.SetColor("_Color",new Color(1,1,1,alpha));
		}
		if (rel==220) Destroy (gameObject);
	}
}
