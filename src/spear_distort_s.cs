/*
 * Plays a faster distortion pulse. _BumpAmt drops from 200 by 4 per step and the object is
 * destroyed on step 51, while its scale grows 0.06 per axis.
 */
using UnityEngine;

public class spear_distort_s : MonoBehaviour {
	
	private int rel;
	
	private Renderer rend;
	private float distort;
	
	// Use this for initialization
	void Start () {
	
		distort = 200;
		rend = (Renderer)GetComponent( typeof( Renderer ) );
	
	}
	
	void FixedUpdate () {
		
		if(distort > 0) distort -= 4;
		else Destroy(gameObject);
		
		rend.material.SetFloat("_BumpAmt", distort);
		
		transform.localScale = transform.localScale + new Vector3(0.06f, 0.06f, 0.06f);
	
	}
	
}
