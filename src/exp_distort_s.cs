/*
 * Grows a distortion object each tick while lowering its `_BumpAmt` from 5000 by 100 per tick. At
 * zero, after 50 ticks, it destroys both itself and its parent.
 */
using UnityEngine;

[System.Serializable]
public class exp_distort_s : MonoBehaviour
{
	int rel;

	Renderer rend;

	float distort = 5000;

	void Start()
	{
		rend = (Renderer)this.GetComponent(typeof(Renderer));
	}

	void FixedUpdate()
	{

		if (distort > 0)
		{
			distort -= 100;
		}
		else
		{
			Destroy(this.transform.parent.gameObject);
			Destroy(this.gameObject);
		}

		rend.material.SetFloat("_BumpAmt", distort);
		this.transform.localScale = this.transform.localScale + new Vector3(1.3f, 1.3f, 1.3f);
	}
}
