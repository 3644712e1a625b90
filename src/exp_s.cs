/*
 * On start, spawns an explosion's extras according to `graphic_level`: ten debris pieces at level
 * 3 or above, always ten line flashes, a distortion effect only at level 4, and a sound if the
 * saved setting is 1. Each tick it then spins and grows two rings and two spheres, fades them
 * through the shared `alpha`, and dims the light. The whole object is destroyed once `alpha` falls
 * below -3.
 */
using UnityEngine;

[System.Serializable]
public class exp_s : MonoBehaviour
{
	public GameObject ring1;
	public GameObject ring2;
	Renderer rend1;
	Renderer rend2;

	int rel;

	float alpha = 0.6f;

	public GameObject sphere1;
	public GameObject sphere2;
	Renderer sphere1_rend;
	Renderer sphere2_rend;

	public GameObject piece;

	int i;

	public GameObject light_obj;
	Light my_light;

	public GameObject line_ef;
	public GameObject distort;

	quality_controller_s quality_controll_s;

	public GameObject snd_exp;

	int sound;

	void Start()
	{
		quality_controll_s = GameObject.Find("quality_controller").GetComponent("quality_controller_s") as quality_controller_s;

		rend1 = (Renderer)ring1.GetComponent(typeof(Renderer));
		rend2 = (Renderer)ring2.GetComponent(typeof(Renderer));
		sphere1_rend = (Renderer)sphere1.GetComponent(typeof(Renderer));
		sphere2_rend = (Renderer)sphere2.GetComponent(typeof(Renderer));

		if (quality_controll_s.graphic_level >= 3)
		{
			for (i = 0; i < 10; i++)
				Instantiate(piece, this.transform.position, Quaternion.identity);
		}

		for (i = 0; i < 10; i++)
			Instantiate(line_ef, this.transform.position, Quaternion.identity);

		my_light = (Light)light_obj.GetComponent(typeof(Light));

		if (quality_controll_s.graphic_level == 4)
			Instantiate(distort, this.transform.position, Quaternion.Euler(0, 0, 0));

		if(PlayerPrefs.GetInt("sound") == 1)
			Instantiate(snd_exp, this.transform.position, this.transform.rotation);
	}

	void FixedUpdate()
	{
		rings_anim();
		spheres_anim();

		// The light loses 0.1 intensity per tick and stops at or just below zero.
		if (my_light.intensity > 0)
			my_light.intensity = my_light.intensity - 0.1f;
	}

	public void rings_anim()
	{
		ring1.transform.Rotate(0, 0, 10);
		ring2.transform.Rotate(0, 0, -10);
		ring1.transform.localScale = ring1.transform.localScale + new Vector3(4, 4, 0.3f);
		ring2.transform.localScale = ring2.transform.localScale + new Vector3(4, 4, 0.3f);

		// `alpha` starts at 0.6 and passes zero after 36 ticks, but destruction waits until it is
		// below -3, about 212 ticks. Meanwhile negative alphas keep being written to the rings.
		alpha -= 0.017f;
		rend1.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		rend2.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));

		if (alpha < -3)
		{
			Destroy(this.gameObject);
		}
	}

	public void spheres_anim()
	{
		sphere1.transform.localScale = sphere1.transform.localScale + new Vector3(0.7f, 0.7f, 0.7f);
		sphere2.transform.localScale = sphere2.transform.localScale + new Vector3(0.9f, 0.9f, 0.9f);
		sphere1.transform.Rotate(10, 10, 10);
		sphere2.transform.Rotate(-20, -20, -20);

		// Sphere 1 uses six times the shared alpha (3.6 at first), so it stays opaque longer
		// within the same fade and reaches zero together with the rest.
		sphere1_rend.material.SetColor("_Color", new Color(1, 1, 1, alpha * 6));
		sphere2_rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
	}
}
