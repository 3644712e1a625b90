/*
 * Places a frost sphere with a random rotation and up to 0.15 extra scale. From step 101 only
 * mesh1's tint alpha fades, by 0.01 per step, and the sphere is destroyed once the alpha goes
 * below zero, about 100 steps later.
 */
using UnityEngine;

[System.Serializable]
public class frozen_sphere_s : MonoBehaviour {
	public GameObject mesh1;
	public GameObject mesh2;
	Renderer rend1;
	Renderer rend2;
	float scale;
	float random_rot;
	int rel;
	float alpha=1;
	// Use this for initialization
	public virtual void Start () {
		random_rot=Random.value*360;
		transform.Rotate(random_rot,random_rot,random_rot);
		scale=Random.value*0.15f;
		transform.localScale=transform.localScale+new Vector3(scale,scale,scale);

		rend1=mesh1.GetComponent(typeof(Renderer)) as Renderer;
		rend2=mesh2.GetComponent(typeof(Renderer)) as Renderer;
	}
	
	public virtual void FixedUpdate () {
	rel++;
	if(rel>100){
	alpha-=0.01f;
	rend1.material.SetColor("_TintColor",new Color(1,1,1,alpha));
	if(alpha<0) Destroy(gameObject);
	}
	
	}
}
