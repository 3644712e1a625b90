/*
 * Drives a physics-based first-person player each fixed step: while alive it turns keys into a
 * rigidbody velocity and mouse input into camera rotation, then adds shake and head bob to the
 * camera position. Other objects push state in through camera_quake, set_throw and get_damage.
 * Once get_damage sets dead, FixedUpdate stops movement, lowers the global volume, tilts the
 * camera up and spawns the end screen. Stamina lives in gui_run_s.run and is drained here while
 * sprinting. Sensitivity and the sound flag are read from PlayerPrefs in Start and again in
 * update_settings.
 */
using UnityEngine;

[System.Serializable]
public class gg_s : MonoBehaviour
{
	private GameObject my_camera;
	private float cam_rot_x = 0;
	private float cam_rot_y = 0;
	private float cam_rot_z = 0;
	private float mouse_sens;
	private Rigidbody my_rigidbody;
	private Vector3 move_dir = Vector3.zero;
	private float speed;
	public float walk_speed;
	public float run_speed;
	public GameObject rot_obj;
	private Vector3 quake_coord = Vector3.zero;
	private float quake_power = 0;
	private float moving_anim = 0;
	private float smooth_var = 0;
	private float smooth_var_angle = 0;
	public int allow_anim_move = 0;
	private Vector3 throw_dir = Vector3.zero;
	private float throw_down;
	private float shock_time = 0;
	public float[] ammo;
	public float[] max_ammo;
	public float hp;
	private gui_run_s gui_run_s;
	private float run_down;
	public int dead = 0;
	private float sens;
	public GameObject sound_dead;
	private int sound;
	public int dead_rel;
	public GameObject end_gui;
	private AudioListener my_audio;
	
	public virtual void Start()
	{
		mouse_sens = 6;
		speed = 5;
		hp = 100;
		run_down = 0.002f;
		sens = PlayerPrefs.GetFloat("mouse_value");
		// The saved value scales the base of 6, so a saved 0.5 gives mouse_sens 3.
		mouse_sens *= sens;
		my_camera = GameObject.Find("camera");
		my_rigidbody = (Rigidbody)GetComponent(typeof(Rigidbody));
		// Each slot starts full, with ammo equal to max_ammo.
		ammo = new float[7];
		max_ammo = new float[7];
		ammo[0] = 300;
		max_ammo[0] = 300;
		ammo[1] = 30;
		max_ammo[1] = 30;
		ammo[2] = 20;
		max_ammo[2] = 20;
		ammo[3] = 500;
		max_ammo[3] = 500;
		ammo[4] = 10;
		max_ammo[4] = 10;
		ammo[5] = 5;
		max_ammo[5] = 5;
		ammo[6] = 3;
		max_ammo[6] = 3;
		gui_run_s = (gui_run_s)GameObject.Find("gui").GetComponent("gui_run_s");
		sound = PlayerPrefs.GetInt("sound");
		my_audio = (AudioListener)my_camera.GetComponent(typeof(AudioListener));
	}
	
	public virtual void FixedUpdate()
	{
		if(dead == 0)
		{
			moving_system();
			camera_system();
		}
		else
		{
			// Volume falls 0.005 per fixed step until it is about 0.1, so from 1 this takes
			// roughly 180 steps.
			if(AudioListener.volume > 0.0999999f) 
			{
				AudioListener.volume -= 0.005f;
			}
			dead_rel++;
			// dead_rel counts fixed steps since death, and the equality test runs the removal and
			// spawn on step 100 only.
			if(dead_rel == 100)
			{
				Destroy(GameObject.Find("weapon_ico"));
				Instantiate(end_gui, Vector3.zero, Quaternion.identity);
			}
			my_camera.transform.rotation = Quaternion.Lerp(my_camera.transform.rotation, Quaternion.Euler(-50, 0, 0), 0.03f);
		}
	}
	
	public virtual void moving_system()
	{
		allow_anim_move = 0;
		// Velocity decays 15% per step toward zero, so releasing keys glides to a stop. Each key
		// branch below overwrites move_dir rather than adding to it.
		move_dir = Vector3.Lerp(move_dir, Vector3.zero, 0.15f);
		if(shock_time == 0)
		{
			if(gui_run_s.run > 0)
			{
				if(Input.GetKey(KeyCode.LeftShift)|| Input.GetKey(KeyCode.RightShift))
				{
					speed = run_speed;
				}
				else
				{
					speed = walk_speed;
				}
			}
			else
			{
				speed = walk_speed;
			}
			int moving = 0;
			if(Input.GetKey("w") || Input.GetKey(KeyCode.UpArrow))
			{
				move_dir = rot_obj.transform.forward * speed;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("s") || Input.GetKey(KeyCode.DownArrow))
			{
				move_dir = -rot_obj.transform.forward * speed;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("a")|| Input.GetKey(KeyCode.LeftArrow))
			{
				move_dir = -rot_obj.transform.right * speed;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("d") || Input.GetKey(KeyCode.RightArrow))
			{
				move_dir = rot_obj.transform.right * speed;
				allow_anim_move = 1;
				moving = 1;
			}
			// Diagonal checks come after single keys so they win. Forward plus right has length
			// √2, and dividing by 1.5 gives about 0.94 × speed.
			if(Input.GetKey("w") && Input.GetKey("d") || Input.GetKey(KeyCode.UpArrow)&& Input.GetKey(KeyCode.RightArrow))
			{
				move_dir = (rot_obj.transform.forward + rot_obj.transform.right) * speed / 1.5f;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("w") && Input.GetKey("a") || Input.GetKey(KeyCode.UpArrow)&& Input.GetKey(KeyCode.LeftArrow))
			{
				move_dir = (rot_obj.transform.forward - rot_obj.transform.right) * speed / 1.5f;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("s") && Input.GetKey("d") || Input.GetKey(KeyCode.DownArrow)&& Input.GetKey(KeyCode.RightArrow))
			{
				move_dir = (-rot_obj.transform.forward + rot_obj.transform.right) * speed / 1.5f;
				allow_anim_move = 1;
				moving = 1;
			}
			if(Input.GetKey("s") && Input.GetKey("a") || Input.GetKey(KeyCode.DownArrow)&& Input.GetKey(KeyCode.LeftArrow))
			{
				move_dir = (-rot_obj.transform.forward - rot_obj.transform.right) * speed / 1.5f;
				allow_anim_move = 1;
				moving = 1;
			}
			// Stamina drains run_down, 0.002, per fixed step only while a movement key is held at
			// sprint speed.
			if(moving == 1 && speed == run_speed && gui_run_s.run > 0)
			{
				gui_run_s.run = gui_run_s.run - run_down;
			}
		}
		// shock_time counts fixed steps of ignored input, while knockback still applies.
		if(shock_time > 0)
		{
			shock_time -= 1;
		}
		// Knockback keeps (1 − throw_down) of itself each step, so 0.1 keeps 90%. It is added
		// after input so it stacks with movement.
		throw_dir = Vector3.Lerp(throw_dir, Vector3.zero, throw_down);
		move_dir += throw_dir;
		// rot_obj has yaw only, so vertical velocity comes only from throw_dir.
		my_rigidbody.velocity = move_dir;
	}
	public virtual void camera_system()
	{
		cam_rot_y += Input.GetAxis("Mouse X");
		cam_rot_x -= Input.GetAxis("Mouse Y");
		// The clamp acts on the raw sum before scaling, so with mouse_sens 6 pitch is limited to
		// ±120 degrees.
		if(cam_rot_x < -20) cam_rot_x = -20;
		if(cam_rot_x > 20) cam_rot_x = 20;
		my_camera.transform.rotation = Quaternion.Euler(cam_rot_x * mouse_sens, cam_rot_y * mouse_sens, cam_rot_z);
		// The yaw comes from the raw angle: past 90 degrees of pitch the camera's Euler angles
		// read it turned by 180.
		rot_obj.transform.rotation = Quaternion.Euler(0, cam_rot_y * mouse_sens, 0);
		my_camera.transform.position = transform.position + new Vector3(0, 0.3f, 0);

		quake_coord = Vector3.Lerp(quake_coord, Vector3.zero, 0.3f);
		quake_power = Mathf.Lerp(quake_power, 0, 0.1f);
		cam_rot_z = Mathf.Lerp(cam_rot_z, 0, 0.1f);

		// rot is uniform in [0, 2·quake_power], so subtracting quake_power and adding rot jitters
		// the offset around zero.
		float rot = quake_power * (Random.value * 2);
		quake_coord -= new Vector3(quake_power, quake_power, quake_power);
		quake_coord += new Vector3(rot, rot, rot);
		cam_rot_z -= quake_power * 10;
		cam_rot_z += rot * 10;
		my_camera.transform.position = my_camera.transform.position + quake_coord;
		if(allow_anim_move == 1)
		{
			// Phase advances 13° per moving step, and summing cos·0.01 makes the height swing up
			// and down. It holds its value when movement stops.
			smooth_var_angle += 13;
			moving_anim += Mathf.Cos(smooth_var_angle * Mathf.Deg2Rad) * 0.01f;
		}
		Vector3 cam_pos = my_camera.transform.position;
		cam_pos.y = cam_pos.y + moving_anim;
		my_camera.transform.position = cam_pos;
	}
	public virtual void camera_quake(float value)
	{
		// Keeps the strongest pending shake, so weaker calls are ignored.
		if(quake_power < value) quake_power = value;
	}
	public virtual void set_throw(Vector3 value_dir, object value_off_time, float value_shock_time)
	{
		throw_dir = value_dir;
		// value_off_time must convert to a number, otherwise Convert throws.
		throw_down = System.Convert.ToSingle(value_off_time);
		shock_time = value_shock_time;
	}
	public virtual void get_damage(int value)
	{
		hp -= value;
		// Hits jolt both raw angles by a random ±5, which is later scaled by mouse_sens.
		cam_rot_x -= 5;
		cam_rot_x += (Random.value * 10);
		cam_rot_y -= 5;
		cam_rot_y += (Random.value * 10);
		if(hp <= 0)
		{
			// The death sound plays only on the first lethal hit and only when the sound setting
			// is 1.
			if(dead == 0 && sound == 1)
			{
				Instantiate(sound_dead, transform.position, Quaternion.identity);
			}
			dead = 1;
		}
		if(hp < 0) hp = 0;

	}
	public virtual void update_settings()
	{
		sens = PlayerPrefs.GetFloat("mouse_value");
		sound = PlayerPrefs.GetInt("sound");
		// Resetting to 6 before multiplying keeps repeated calls from compounding.
		mouse_sens = 6;
		mouse_sens *= sens;
	}
}
