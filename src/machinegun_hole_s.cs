/*
 * Leaves a bullet hole mark that spawns smoke on start and bursts five sparks on its first fixed
 * step. It then stays fully opaque for a while before fading away.
 */
using UnityEngine;

public class machinegun_hole_s : MonoBehaviour {
	
	private float alpha = 1;
	
	public GameObject mesh;
	private Renderer my_rend;
	
	public GameObject spark;
	
	public GameObject hole_smoke;
	
	private int rel;
	private int i;
	
	private hole_spark_s hole_spark_s;
	
	// Use this for initialization
	void Start() {
	
		my_rend = (Renderer)mesh.GetComponent( typeof( Renderer ) );
		
		Instantiate(hole_smoke, transform.position, Quaternion.identity);
		
		mesh.transform.Rotate( 0, 0, (Random.value)*360 );
		
	}

	void FixedUpdate(){
	
		if(rel == 0){
		
			for(i = 0; i<5; i++){
			
				hole_spark_s = (hole_spark_s)Instantiate(spark, transform.position, Quaternion.identity).GetComponent("hole_spark_s");
			
			}
		
		}
		
		rel++;
		
		// Fading starts on step 201 and removes 0.01 alpha per step, so the mark is destroyed
		// about 100 steps later.
		if(rel >200){
		
			alpha-=0.01f;
		
			if(alpha < 0) Destroy(gameObject);
		
			my_rend.material.SetColor("_Color", new Color(1, 1, 1, alpha));
		
		}

	}
	
}
