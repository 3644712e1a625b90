/*
 * Starts 1.5 units out along a randomly rolled heading, then slides back with rising speed and
 * destroys itself after 30 steps.
 */
using UnityEngine;

public class shocker_ef1_s : MonoBehaviour {
	
	private GameObject point;
	
	public GameObject particle;
	
	private float alpha;
	private Renderer rend;
	
	private ParticleEmitter emit;
	
	private int rel;
	
	private float speed;
	
	// Use this for initialization
	void Start () {
	
		transform.Rotate(Random.value*360, 90, 0);
		
		point = GameObject.Find("shocker_rot");
		transform.Translate(Vector3.forward*1.5f);
	
		emit = (ParticleEmitter)particle.GetComponent( typeof( ParticleEmitter ) );
		
		speed = 0.01f;
	
	}
	
	void FixedUpdate () {
	
		// Speed climbs from 0.013 to 0.1. Over 30 steps the object travels about 1.7 units back,
		// which takes it past its spawn point.
		speed += 0.003f;
		
		transform.Translate(-Vector3.forward*speed);
		
		if(alpha < 1) alpha += 0.03f;
		
		rel++;
		
		if(rel == 30) Destroy(gameObject);
	
	}
	
}
