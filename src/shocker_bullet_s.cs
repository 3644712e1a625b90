/*
 * Drives the electric projectile. Start reads the quality controller, spawns small lightning at
 * level 2 or higher, calls set_throw and camera_quake on gg_s, and starts both electro overlays.
 * Each fixed step it runs anim, moves 0.9 units forward, grows, stays at or above y 2.18, and
 * destroys itself at step 600.
 */
using UnityEngine;

public class shocker_bullet_s : MonoBehaviour {
	
	private Renderer rend1;
	public GameObject sphere2;
	private Renderer rend2;
	
	private float random_angle;
	
	public GameObject lighting;
	private int lighting_rel;
	
	public GameObject shocker_centr_distor;
	
	private Vector3 start_coord;
	
	private float random_quake;
	
	public GameObject centr_round;
	private int centr_round_rel;
	private GameObject my_round_ef;
	
	public GameObject flare1_obj;
	public GameObject flare2_obj;
	private ParticleEmitter flare1_emit;
	private ParticleEmitter flare2_emit;
	
	public GameObject mesh;
	
	private GameObject my_lighting;
	
	private int rel;
	
	private float scale;
	
	public GameObject fog;
	private ParticleEmitter fog_emit;
	
	public GameObject small_lighting;
	
	private gg_s gg_s;
	
	private quality_controller_s quality_controll_s;
	
	// Use this for initialization
	void Start () {
	
		quality_controll_s = (quality_controller_s)GameObject.Find("quality_controller").GetComponent("quality_controller_s");
	
		rend1 = (Renderer)mesh.GetComponent( typeof( Renderer ) );
		rend2 = (Renderer)sphere2.GetComponent( typeof( Renderer ) );
		
		// anim snaps the mesh back to this resting local position whenever its jitter roll comes
		// out high.
		start_coord = mesh.transform.localPosition;
		
		flare1_emit = (ParticleEmitter)flare1_obj.GetComponent( typeof( ParticleEmitter ) );
		flare2_emit = (ParticleEmitter)flare2_obj.GetComponent( typeof( ParticleEmitter ) );
		
		scale = 0.1f;
		
		fog_emit = (ParticleEmitter)fog.GetComponent( typeof( ParticleEmitter ) );
		
		
		if(quality_controll_s.graphic_level >= 2)
			Instantiate(small_lighting, transform.position, transform.rotation);
		
		
		gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
		gg_s.set_throw( - transform.forward*2, 0.1f, 25);
		
		// start_ef resets each overlay's alpha to 1, so both fade again from full. Objects with
		// exactly these names must exist in the scene.
		GameObject.Find("shocker_electro_ef").SendMessage("start_ef");
		GameObject.Find("shocker_electro_ef2").SendMessage("start_ef");
		
		gg_s.camera_quake(1.5f);
	
	}
	
	void FixedUpdate () {
	
		// Extra small quakes are only added for the first 100 steps.
		if(rel < 100) gg_s.camera_quake(0.05f);
	
		anim();
		
		transform.Translate(Vector3.forward*0.9f);
		
		rel++;
		
		if(rel == 600) Destroy(gameObject);
		
		// Growth checks x only. Starting from scale 1, at 0.1 per step, it passes 6 after about 50
		// steps.
		if(transform.localScale.x < 6) transform.localScale = transform.localScale + new Vector3(scale, scale, scale);
		
		if(transform.position.y < 2.18f){
			Vector3 pos = transform.position;
			pos.y = 2.18f;
			transform.position = pos;
		}
		
		// From step 50 the fog emitter stops spawning new particles.
		if(rel == 50) fog_emit.emit = false;
		
	}
	
	public void anim(){
	
		// Every tenth call at level 2 or higher, a ring is spawned at four times the projectile's
		// scale and parented to the mesh so it travels with it.
		centr_round_rel++;
		
		if(centr_round_rel == 10){
		
			centr_round_rel = 0;
			
			if(quality_controll_s.graphic_level >= 2){
				my_round_ef = Instantiate(centr_round, transform.position, transform.rotation);
				my_round_ef.transform.localScale = transform.localScale*4;
				my_round_ef.transform.parent = mesh.transform;
			}
		
		}
		
		random_angle = (Random.value)*360;
		
		mesh.transform.Rotate(random_angle, random_angle, random_angle);
		sphere2.transform.Rotate(random_angle, random_angle, random_angle);
		
		rend1.material.SetColor("_TintColor", new Color(1, 1, 1, (Random.value)*0.5f));
		rend2.material.SetColor("_Color", new Color(1, 1, 1, 0.5f+(Random.value)*0.5f));
		
		
		lighting_rel++;
		
		if(lighting_rel == 10){
		
			lighting_rel = 0;
		
			// Lightning is spawned at level 3 or higher, at one eighth of the projectile's scale.
			// The distortion is spawned only at level 4.
			if(quality_controll_s.graphic_level >= 3){
				my_lighting = Instantiate(lighting, transform.position, Quaternion.Euler(random_angle, random_angle, random_angle));
				my_lighting.transform.parent = mesh.transform;
				my_lighting.transform.localScale = new Vector3(transform.localScale.x / 8, transform.localScale.y / 8, transform.localScale.z / 8);
			}
		
			if(quality_controll_s.graphic_level == 4)
				Instantiate(shocker_centr_distor, transform.position, transform.rotation).transform.parent = transform;
		
		}
		
		
		// Each axis is nudged by random_quake minus 0.02, a value from -0.02 to +0.02. A roll
		// above 0.03, about one step in four, resets the mesh to start_coord instead.
		random_quake = (Random.value)*0.04f;
		
		Vector3 local_pos = mesh.transform.localPosition;
		
		local_pos.x -= 0.02f;
		local_pos.x += random_quake;
		
		local_pos.y -= 0.02f;
		local_pos.y += random_quake;
		
		local_pos.z -= 0.02f;
		local_pos.z += random_quake;
		
		mesh.transform.localPosition = local_pos;
		
		if(random_quake > 0.03f) mesh.transform.localPosition = start_coord;
		
	}

	
}
