/*
 * Each physics step spins the sphere, grows it by 0.5 on each axis and tints it; after a hold it
 * fades out and destroys the object.
 */
using UnityEngine;

[System.Serializable]
public class boss_bullet_exp_s : MonoBehaviour
{
	public GameObject sphere;
	int rel;
	
		Renderer rend;
		float alpha;
		 GameObject[] all_enemy;
		int i;
	public boss_bullet_exp_s () {
		alpha = 1;
	}

	public virtual void Start ()
	{
					rend = (Renderer)sphere.GetComponent(typeof(Renderer));
	}

	public virtual void FixedUpdate ()
	{
		
		sphere.transform.Rotate(10,10,10);
			sphere.transform.localScale=sphere.transform.localScale+new Vector3(0.5f,0.5f,0.5f);
			rend.material.SetColor("_TintColor", new Color (1, 0, 0.95f,alpha));
		
		rel++;
		// Opaque for 40 steps, then loses 0.04 a step, so it is gone near step 65, by which time
		// it has grown about 32 units.
		if (rel>40) alpha-=0.04f;
		if (alpha<=0) Destroy (gameObject);
	}
}
