/*
 * Flings a burning fragment in a random horizontal direction with a random upward kick under
 * growing gravity, and stops it at ground level. After a random lifetime it detaches its flame
 * particles so they can fade out on their own.
 */
using UnityEngine;

[System.Serializable]
public class burned_piece_s : MonoBehaviour
{
	float grave;
	float up;
	float angle;
	float speed;

	float rand_scale;

	int stop;
	int rel;

	public GameObject my_flame;

	int add_rel;

	void Start()
	{
		// Initial upward step is 0.2–0.4 per tick and sideways speed 0.05–0.15. `angle` is drawn
		// from 0–360 but Mathf.Cos and Mathf.Sin treat it as radians; it still gives a random
		// direction.
		up = 0.2f + Random.value * 0.2f;
		angle = Random.value * 360;
		speed = 0.05f + Random.value * 0.1f;

		rand_scale = 0.1f + Random.value * 0.2f;
		this.transform.localScale = new Vector3(rand_scale, rand_scale, rand_scale);

		add_rel = (int)Mathf.Ceil(Random.value * 100);
	}

	void FixedUpdate()
	{
		if (stop == 0)
		{
			// `grave` grows by 0.015 each tick and is subtracted from the fixed `up` step. With up
			// = 0.3 the fragment rises for 20 ticks and then falls.
			grave += 0.015f;
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y - grave, this.transform.position.z);
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y + up, this.transform.position.z);
			this.transform.position = new Vector3(this.transform.position.x + Mathf.Cos(angle) * speed, this.transform.position.y, this.transform.position.z + Mathf.Sin(angle) * speed);
		}

		// Once below ground it is pinned at y = 0 and `stop` freezes all further motion.
		if (this.transform.position.y < 0)
		{
			stop = 1;
			this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
		}

		rel++;
		// `add_rel` is 0–100, so the fragment lives 101–201 ticks.
		if(rel > 100 + add_rel)
		{
			// The flame is unparented and its emitter stopped, so existing particles fade over 2
			// seconds instead of vanishing with the fragment.
			my_flame.transform.parent = null;
			((ParticleEmitter)my_flame.GetComponent(typeof(ParticleEmitter))).emit = false;
			Destroy(my_flame, 2);
			Destroy(this.gameObject);
		}
	}
}
