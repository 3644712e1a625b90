/*
 * Plays a distortion pulse. It starts at _BumpAmt 200, loses 0.15 per step while growing 0.05 per
 * axis, and is destroyed after about 1,330 steps.
 */
using UnityEngine;

public class shocker_centr_distor_s : MonoBehaviour {
	
	private int rel;
	
	private Renderer rend;
	private float distort;
	
	// Use this for initialization
	void Start () {
	
		distort = 200;
		rend = (Renderer)GetComponent( typeof( Renderer ) );
	
	}
	
	void FixedUpdate () {
		
		if(distort > 0) distort -= 0.15f;
		else Destroy(gameObject);
		
		rend.material.SetFloat("_BumpAmt", distort);
		
		transform.localScale = transform.localScale + new Vector3(0.05f, 0.05f, 0.05f);
	
	}
	
}
