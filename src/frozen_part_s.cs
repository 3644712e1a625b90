/*
 * Drives a short frost shard with a random roll and a scale from 0.5 to 1.2 that moves 0.1 per
 * step while both meshes spin.
 */
using UnityEngine;

[System.Serializable]
public class frozen_part_s : MonoBehaviour {

	public GameObject mesh1;
	public GameObject mesh2;
	Renderer rend1;
	Renderer rend2;
	float alpha=1;
	int rel;
	float rand;
	// Use this for initialization
	public virtual void Start () {
		transform.Rotate(Random.value*360,90,0);
		rend1=mesh1.GetComponent(typeof(Renderer)) as Renderer;
		rend2=mesh2.GetComponent(typeof(Renderer)) as Renderer;
		rand=0.5f;
		rand+=Random.value*0.7f;
		transform.localScale=new Vector3(rand,rand,rand);

	}
	
	public virtual void FixedUpdate () {
		transform.Translate(Vector3.forward*0.1f);
		rel++;
		mesh1.transform.Rotate(0,10,0);
		mesh2.transform.Rotate(0,10,0);
		// Alpha goes 0.6, 0.2 and then -0.2, so the shard is destroyed on its third physics step.
		alpha-=0.4f;
		rend1.material.SetColor("_TintColor",new Color(1,1,1,alpha));
		rend2.material.SetColor("_Color",new Color(1,1,1,alpha));
		
		
		if(alpha<0) Destroy(gameObject);
	}
}
