/*
 * Fades its own material tint from 1 by 0.1 per step, destroying itself after about ten fixed
 * steps.
 */
using UnityEngine;

public class sphere_s : MonoBehaviour {
	
	private Renderer my_rend;
	private float alpha;
	
	// Use this for initialization
	void Start () {
		my_rend = (Renderer)GetComponent( typeof( Renderer ) );
		alpha = 1;
	}
	
	void FixedUpdate () {
		alpha-=0.1f;
		
		if(alpha < 0) Destroy(gameObject);
		
		my_rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
	}
	
}
