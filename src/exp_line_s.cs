/*
 * Gives a flash plane a random spin and extra scale of 0 to 2, then fades its tint alpha by 0.03
 * per tick. It is destroyed once alpha goes below zero, after 34 ticks.
 */
using UnityEngine;

[System.Serializable]
public class exp_line_s : MonoBehaviour
{
	public GameObject my_plane;

	Renderer plane_rend;

	float alpha = 1;

	float rand;
	float scale;
	void Start()
	{
		plane_rend = (Renderer)my_plane.GetComponent(typeof(Renderer));

		rand = Random.value * 360;
		this.transform.Rotate(rand, rand, rand);
		scale = Random.value * 2;
		this.transform.localScale = this.transform.localScale + new Vector3(scale, scale, scale);
	}

	void FixedUpdate()
	{
		alpha -= 0.03f;
		plane_rend.material.SetColor("_TintColor", new Color(0.5f, 0.5f, 0.3f, alpha));
		if (alpha < 0)
			Destroy(this.gameObject);
	}
}
