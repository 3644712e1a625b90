/*
 * Scrolls the main texture of this object's material by 0.03 per physics step, which animates the
 * bullet surface.
 */
using UnityEngine;

[System.Serializable]
public class acidgun_bullet_ef1 : MonoBehaviour {

	Renderer rend;
	float offset;
	float dir;
	// Use this for initialization
	public virtual void Start () {
	
		rend=GetComponent(typeof(Renderer)) as Renderer;
		dir=Random.value;
	}
	
	public virtual void FixedUpdate () {
	
		offset+=0.03f;
		rend.material.mainTextureOffset=new Vector2(0,offset);
		

	}
}
