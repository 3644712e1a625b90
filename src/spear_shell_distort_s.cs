/*
 * Wobbles a shell every step. It applies a whole-number rotation of 0 to 10 degrees on all axes
 * and rescales each axis randomly to between the starting x scale and one unit more.
 */
using UnityEngine;

public class spear_shell_distort_s : MonoBehaviour {
	
	private int rand;
	
	private float scale;
	
	// Use this for initialization
	void Start () {
		scale = transform.localScale.x;
	}
	
	void FixedUpdate () {
	
		rand = (int)((Random.value)*10);
		
		transform.rotation = Quaternion.Euler(rand, rand, rand);
		
		Vector3 local_scale = transform.localScale;
		
		local_scale.x = scale + Random.value;
		local_scale.y = scale + Random.value;
		local_scale.z = scale + Random.value;
		
		transform.localScale = local_scale;
	
	}
	
}
