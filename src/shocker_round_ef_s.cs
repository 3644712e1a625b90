/*
 * Grows a ring by a random extra scale of up to 1, then by 0.05 per step, while it flashes in and
 * fades out.
 */
using UnityEngine;

public class shocker_round_ef_s : MonoBehaviour {
	
	private Renderer rend;
	
	private float alpha;
	
	private Color my_color;
	
	private float scale;
	
	private int rel;
	
	private int col;
	
	// Use this for initialization
	void Start () {
	
		rend = (Renderer)GetComponent( typeof( Renderer ) );
		
		scale = Random.value;
		
		transform.localScale = transform.localScale + new Vector3(scale, scale, scale);
		
		// About 70% of rings get col 1, which spins +10 degrees and is blue. The rest spin -10
		// degrees and are white.
		if(Random.value > 0.3f) col = 1;
		else col = 2;
	
	}
	
	void FixedUpdate () {
	
		transform.localScale = transform.localScale + new Vector3(0.05f, 0.05f, 0.05f);
		
		if(col == 1){
			transform.Rotate(0, 0, 10);
			my_color = new Color(0.3f, 0.3f, 1, alpha);
		}else{
			transform.Rotate(0, 0, -10);
			my_color = new Color(1, 1, 1, alpha);
		}
		
		rel++;
		
		// Alpha rises to 0.2 over steps 1 to 4, holds at step 5, then falls, so the ring is
		// destroyed around step 10.
		if(rel < 5) alpha += 0.05f;
		
		if(rel > 5){
		
			alpha -= 0.05f;
		
			if(alpha < 0) Destroy(gameObject);
		
		}
		
		rend.material.SetColor("_TintColor", my_color);
	
	}
	
}
