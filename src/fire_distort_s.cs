/*
 * Drives a distortion blob that moves forward. For 19 steps it grows by 0.5 and raises _BumpAmt by
 * 100 per step, up to 1900. It then lowers _BumpAmt by 50 per step and is destroyed when the value
 * goes negative, 39 steps later.
 */
using UnityEngine;

[System.Serializable]
public class fire_distort_s : MonoBehaviour {
	public float speed;
	int rel;
	public GameObject smoke;
	Renderer rend;
	float distort;
	float random;
	// Use this for initialization
	public virtual void Start () {
		rend=GetComponent(typeof(Renderer)) as Renderer;
		transform.Rotate(-10,-10,-10);
		random=Random.value*20;
		transform.Rotate(random,random,random);
		rend.material.SetFloat("_BumpAmt",distort);
	}
	
	public virtual void FixedUpdate () {
		// The renderer is switched on here at step 3.
		if(rel==3) rend.enabled=true;
		rend.material.SetFloat("_BumpAmt",distort);
		transform.Translate(Vector3.forward*speed);
		rel++;
		if(rel<20){
		transform.localScale=transform.localScale+new Vector3(0.5f,0.5f,0.5f);
		distort+=100;
		}
		else{
		distort-=50;
		if(distort<0)
		Destroy(gameObject);
		}

	}
}
