/*
 * Flies a spark forward on a random heading and turns its mesh to the camera's rotation with a
 * random roll each step. The spark also shrinks and fades until it is destroyed.
 */
using UnityEngine;

public class spark_s : MonoBehaviour {

	private float rand;
	
	private float grave;
	private float up;
	
	private float angle;
	
	public GameObject mesh;
	public GameObject my_camera;
	
	private float sp;
	
	private Renderer my_rend;
	private float alpha;

	// Use this for initialization
	void Start () {
	
		// sp, from 0.04 to 0.06, is both the move speed and the fade rate. Starting from alpha
		// 0.6, a spark therefore lasts 10 to 15 steps.
		sp = 0.04f + (Random.value)*0.02f;
		
		up = (Random.value)*0.5f;
		
		angle = (Random.value)*360;
		
		transform.Rotate(0, angle, 0);
		
		my_rend = (Renderer)mesh.GetComponent( typeof( Renderer ) );
		
		alpha = 0.6f;
		
		transform.localScale = transform.localScale + new Vector3(up, up, up);
		
	}
	
	void FixedUpdate () {

		transform.Translate(Vector3.forward*sp);
		
		my_rend.material.SetColor("_TintColor", new Color(1, 1, 1, alpha));
		alpha -= sp;
		
		if(alpha <= 0) Destroy(gameObject);
		
		transform.localScale = transform.localScale - new Vector3(0.1f, 0.1f, 0.1f);
		
		mesh.transform.rotation = my_camera.transform.rotation;
		mesh.transform.Rotate(0, 0, (Random.value)*360);
	}
}
