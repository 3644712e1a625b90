/*
 * Animates an electric core in place with the same spin, flicker, ring and lightning spawning, and
 * jitter as the projectile, but on its own transform. It neither moves nor times out. How much
 * detail it shows depends on graphic_level, which only set_graphic_level assigns. detach_flares
 * hands off the two flare emitters separately.
 */
using UnityEngine;

public class shocker_centr_s : MonoBehaviour {
	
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
	
	/// <summary>
	/// This starts at 0, and Start reads it. set_graphic_level has to run before Start for the
	/// level-1 flare cut to apply.
	/// </summary>
	private int graphic_level;
	
	// Use this for initialization
	void Start () {
	
		rend1 = (Renderer)GetComponent( typeof( Renderer ) );
		rend2 = (Renderer)sphere2.GetComponent( typeof( Renderer ) );
		
		start_coord = transform.localPosition;
		
		flare1_emit = (ParticleEmitter)flare1_obj.GetComponent( typeof( ParticleEmitter ) );
		flare2_emit = (ParticleEmitter)flare2_obj.GetComponent( typeof( ParticleEmitter ) );
		
		// At level 1 both flares stop emitting; at other levels they keep running.
		if(graphic_level == 1){
			flare1_emit.emit = false;
			flare2_emit.emit = false;
		}
	
	}
	
	void FixedUpdate () {
	
		centr_round_rel++;
		
		if(centr_round_rel == 10){
		
			centr_round_rel = 0;
			
			// Rings here match the core's own scale, not four times it.
			if(graphic_level >= 2){
				my_round_ef = Instantiate(centr_round, transform.position, transform.rotation);
				my_round_ef.transform.localScale = transform.localScale;
			    my_round_ef.transform.parent = transform;
			}
		
		}
		
		random_angle = (Random.value)*360;
		
		transform.Rotate(random_angle, random_angle, random_angle);
		sphere2.transform.Rotate(random_angle, random_angle, random_angle);
		
		rend1.material.SetColor("_TintColor", new Color(1, 1, 1, (Random.value)*0.5f));
		rend2.material.SetColor("_Color", new Color(1, 1, 1, 0.5f+(Random.value)*0.5f));
		
		
		lighting_rel++;
		
		if(lighting_rel == 10){
		
			lighting_rel = 0;
		
			// Lightning appears from level 2 here, and the distortion only at level 4.
			if(graphic_level >= 2)
				Instantiate(lighting, transform.position, Quaternion.Euler(random_angle, random_angle, random_angle)).transform.parent = transform;
		
			if(graphic_level == 4)
				Instantiate(shocker_centr_distor, transform.position, transform.rotation).transform.parent = transform;
		
		}
		
		
		// Jitter ranges from -0.02 to +0.02 per axis, and a roll above 0.03 resets the core to
		// start_coord.
		random_quake = (Random.value)*0.04f;
		
		Vector3 local_pos = transform.localPosition;
		
		local_pos.x -= 0.02f;
		local_pos.x += random_quake;
		
		local_pos.y -= 0.02f;
		local_pos.y += random_quake;
		
		local_pos.z -= 0.02f;
		local_pos.z += random_quake;
		
		transform.localPosition = local_pos;
		
		if(random_quake > 0.03f) transform.localPosition = start_coord;
		
	}

	public void detach_flares(){
		
		// Unparented flares stay in the world when this object moves or is destroyed. Emission
		// stops at once, and each flare is removed two seconds later.
		flare1_obj.transform.parent = null;
		flare2_obj.transform.parent = null;
		
		flare1_emit.emit = false;
		flare2_emit.emit = false;
		
		Destroy(flare1_obj, 2);
		Destroy(flare2_obj, 2);
	
	}
	
	public void set_graphic_level(int value) {graphic_level = value;}
	
}
