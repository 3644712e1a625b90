/*
 * Stays idle until start_ef sets alpha to 1. It then fades a blue overlay by 0.01 per step with a
 * random texture offset, and goes idle again after about 100 steps.
 */
using UnityEngine;

public class shocker_electro_ef_s : MonoBehaviour {
	
	private float alpha;
	
	private float offset;
	
	private Renderer rend;
	
	// Use this for initialization
	void Start () {
		rend = (Renderer)GetComponent( typeof( Renderer ) );
	}
	
	void FixedUpdate () {
		
		if(alpha > 0){
		
			offset = Random.value;
			alpha -= 0.01f;
			
			rend.material.SetColor("_TintColor", new Color(0.4f, 0.4f, 1, alpha));
			rend.material.mainTextureOffset = new Vector2(offset, offset);
		
		}
	
	}
	
	public void start_ef(){
		
		alpha = 1;
	
	}
	
}
