/*
 * Shows a flash sprite with a random roll, a scale from 0.6 to 0.8 and a slight tilt.
 */
using UnityEngine;

[System.Serializable]
public class machinegun_ef1_s : MonoBehaviour {
	float alpha=0.5f;
	Renderer my_rend;
	float random_scale;
	// Use this for initialization
	public virtual void Start () {
		my_rend=GetComponent(typeof(Renderer)) as Renderer;
		transform.Rotate(0,0,Random.value*360);
		random_scale=Random.value*0.2f;
		transform.localScale=new Vector3(0.6f,0.6f,0.6f);
		transform.localScale=transform.localScale+new Vector3(random_scale,random_scale,random_scale);
		transform.Rotate(Random.value*10,Random.value*10,Random.value*10);
	}
	
	public virtual void FixedUpdate () {
		// The colour is set before the decrement, so the alpha drawn runs 0.5, 0.4 and on toward
		// 0, and the sprite is destroyed around the sixth step.
		my_rend.material.SetColor("_TintColor",new Color(0.5f,0.5f,0.5f,alpha));
		alpha-=0.1f;
		if(alpha<0) Destroy(gameObject);
	}
}
