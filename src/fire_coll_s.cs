/*
 * Moves an invisible fire trigger forward by speed each step for up to 100 steps. If it touches
 * anything but gg_collider or another fire_coll clone, it leaves smoke and is destroyed.
 */
using UnityEngine;

[System.Serializable]
public class fire_coll_s : MonoBehaviour {
	public float speed;
	int rel;

	public GameObject smoke;
	// Use this for initialization
	public virtual void Start () {
	
	}
	
	public virtual void FixedUpdate () {
	transform.Translate(Vector3.forward*speed);
	rel++;
	if(rel>100) Destroy(gameObject);
	}

	public virtual void OnTriggerEnter(Collider coll){
		if(coll.name!="gg_collider" && coll.name!="fire_coll(Clone)"){
			Instantiate(smoke,transform.position,transform.rotation);
			Destroy(gameObject);
		}
		}
}
