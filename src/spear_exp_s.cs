/*
 * Plays a spear explosion. Start spawns ten line effects, ten pieces at level 3 or higher, and a
 * distortion at level 4. Each fixed step it calls camera_quake, spins and widens two rings in
 * opposite directions, and grows and spins two spheres. Rings and spheres share one fading alpha,
 * and the effect ends when the light dims out.
 */
using UnityEngine;

public class spear_exp_s : MonoBehaviour {
	
	public GameObject ring1;
	public GameObject ring2;
	private Renderer rend1;
	private Renderer rend2;
	
	private int rel;
	private float alpha;
	
	public GameObject sphere1;
	public GameObject sphere2;
	private Renderer sphere1_rend;
	private Renderer sphere2_rend;
	
	public GameObject piece;
	private int i;
	
	public GameObject light_obj;
	private Light my_light;
	
	public GameObject line_ef;
	public GameObject distort;
	
	private quality_controller_s quality_controll_s;
	
	private gg_s gg_s;
	
	// Use this for initialization
	void Start () {
		
		this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
		quality_controll_s = (quality_controller_s)GameObject.Find("quality_controller").GetComponent("quality_controller_s");
		
		rend1 = (Renderer)ring1.GetComponent( typeof( Renderer ) );
		rend2 = (Renderer)ring2.GetComponent( typeof( Renderer ) );
		
		sphere1_rend = (Renderer)sphere1.GetComponent( typeof( Renderer ) );
		sphere2_rend = (Renderer)sphere2.GetComponent( typeof( Renderer ) );
		
		if(quality_controll_s.graphic_level >= 3){
			for(i = 0; i < 10; i++) Instantiate(piece, transform.position, Quaternion.identity);
		}
		
		for(i = 0; i < 10; i++) Instantiate(line_ef, transform.position, Quaternion.identity);
	
		my_light = (Light)light_obj.GetComponent( typeof( Light ) );
		
		if(quality_controll_s.graphic_level == 4)
			Instantiate(distort, transform.position, Quaternion.Euler(0, 0, 0));
		
		// rings_anim lowers this by 0.0035 per step before spheres_anim reads it, so both use the
		// same value within a step.
		alpha = 0.6f;
	
	}
	
	void FixedUpdate () {
	
		gg_s.camera_quake(0.3f);
	
		rings_anim();
		
		spheres_anim();
		
		// Lifetime follows the light's starting intensity. From 1, at 0.03 per step, the effect
		// lasts about 34 steps.
		if(my_light.intensity > 0) my_light.intensity -= 0.03f;
		else Destroy(gameObject);
	
	}
	
	public void rings_anim(){
	
		ring1.transform.Rotate(0, 0, 10);
		ring2.transform.Rotate(0, 0, -10);
		
		// Rings widen 4 units per step in x and y but only 0.3 in z.
		ring1.transform.localScale = ring1.transform.localScale + new Vector3(4, 4, 0.3f);
		ring2.transform.localScale = ring2.transform.localScale + new Vector3(4, 4, 0.3f);
		
		alpha -= 0.0035f;
		rend1.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		rend2.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		
		if(alpha < -3) Destroy(gameObject);
		
	}
	
	public void spheres_anim(){
	
		sphere1.transform.localScale = sphere1.transform.localScale + new Vector3(0.7f, 0.7f, 0.7f);
		sphere2.transform.localScale = sphere2.transform.localScale + new Vector3(0.9f, 0.9f, 0.9f);
		
		sphere1.transform.Rotate(10, 10, 10);
		sphere2.transform.Rotate(-20, -20, -20);
		
		// sphere1 uses six times the shared alpha. It starts near 3.6 and first drops below 1
		// after about 124 steps.
		sphere1_rend.material.SetColor("_Color", new Color(1, 1, 1, alpha*6));
		sphere2_rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
	
	}
	
}
