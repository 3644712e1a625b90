/*
 * Moves one blood sprite that faces the camera it was given, eases its roll toward a random angle
 * and drifts along its own up direction. Its red tint fades until the object destroys itself.
 * set_camera must be called before the first physics step.
 */
using UnityEngine;

[System.Serializable]
public class blood_blob_s : MonoBehaviour
{
	[HideInInspector]
	GameObject my_camera = null;
	public GameObject mesh;
	float my_rot;
	float target_angle;
	float speed;
	float scale;
	float turn_speed;
	Renderer rend;
	float alpha;
	float alpha_down;
	int rel;
	
	public blood_blob_s () {
		alpha=1;
	}

	public virtual  void Start ()
	{
		// Random setup: target roll is -250 to 250 degrees, scale 0.1 to 0.6, speed 0.1 to 0.2,
		// turn_speed 10 to 20 and fade 0.01 to 0.07 per step.
		target_angle=-250;
		target_angle+=Random.value*500;
		scale=0.1f+Random.value*0.5f;
		mesh.transform.localScale = new Vector3(scale,scale,scale);
		speed=0.1f+Random.value*0.1f;
		turn_speed=10+Random.value*10;
		rend = (Renderer)mesh.GetComponent(typeof(Renderer));
		
		alpha_down=0.01f+Random.value*0.06f;
	}

	public virtual void FixedUpdate ()
	{
	// Takes the camera's rotation, then replaces only its roll with my_rot, so the sprite keeps
	// facing the camera.
	mesh.transform.rotation=my_camera.transform.rotation;
	mesh.transform.rotation= Quaternion.Euler( mesh.transform.rotation.eulerAngles.x,mesh.transform.rotation.eulerAngles.y ,my_rot);
	// Covers 1/turn_speed of the remaining gap each step; with target 200 and turn_speed 10,
	// my_rot goes 0, 20, 38, and so on.
	my_rot+=(target_angle-my_rot)/(turn_speed);
	transform.Translate(mesh.transform.up*speed);
		
		rel++;
		// The sprite stays fully opaque for 10 steps, then loses alpha_down each step until alpha
		// is negative.
		if (rel>10)
		{
		alpha-=alpha_down;
		if (alpha<0) {Destroy (gameObject);}
		}
	rend.material.SetColor("_TintColor", new Color (0.4f,0,0,alpha));
	

	}

	public virtual void set_camera(GameObject value)
	{
		my_camera=value;
	}
}
