/*
 * Fades a lightning mesh in a random grey shade from alpha 0.4 by 0.01 per step, destroying it
 * after about 40 steps.
 */
using UnityEngine;

public class shocker_lighting_s : MonoBehaviour {
	
	public GameObject mesh;
	private Renderer rend;
	
	private float alpha;
	
	private float col;
	
	// Use this for initialization
	void Start () {
	
		alpha = 0.4f;
		
		rend = (Renderer)mesh.GetComponent(typeof(Renderer) );
		
		col = Random.value;
	
	}
	
	void FixedUpdate () {
	
		
		alpha -= 0.01f;
		
		if(alpha <= 0) Destroy(gameObject);
		
		rend.material.SetColor("_TintColor", new Color(col, col, col, alpha));
	
	}
	
}
