/*
 * Spins a ring 3 to 6 degrees per axis each step, with a tint running from blue at col 0 to white
 * at col 1. Alpha falls from 1 by 0.03 per step, so the ring is destroyed on about step 34.
 */
using UnityEngine;

public class shocker_centr_round_s : MonoBehaviour {
	
	public GameObject mesh1;
	private Renderer rend1;
	
	private float col;
	
	private float speed;
	
	private float alpha;
	
	private float random_angle;
	
	// Use this for initialization
	void Start () {
	
		alpha = 1;
	
		random_angle = (Random.value)*360;
		
		speed = 3 + (Random.value)*3;
		
		rend1 = (Renderer)mesh1.GetComponent( typeof( Renderer ) );
		
		col = (Random.value);		
		
		mesh1.transform.Rotate(random_angle, random_angle, random_angle);
	
	}
	
	void FixedUpdate () {
	
		mesh1.transform.Rotate(speed, speed, speed);
		
		rend1.material.SetColor("_TintColor", new Color(col, col, 1, alpha));
		
		alpha -= 0.03f;
		
		if(alpha < 0) Destroy(gameObject);
	
	}
	
}
