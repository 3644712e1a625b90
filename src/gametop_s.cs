/*
 * Shows a full-screen splash under a black overlay that fades out, then fades back in, and then
 * loads scene_menu.
 */
using UnityEngine;

[System.Serializable]
public class gametop_s : MonoBehaviour
{
	public Texture2D splash;
	public Texture2D black;
	float alpha;
	int rel;
	
	public gametop_s () {
		alpha=1;
	}

	public virtual void Start ()
	{
		
	}

	public virtual void FixedUpdate ()
	{
		rel++;
		// Alpha falls 0.03 a step for 99 steps to about -1.97, so climbing back past 1 takes about
		// 100 more steps, and the menu loads near step 199.
		if (rel<100)
		{alpha-=0.03f;}
		else {
		alpha+=0.03f;
		if (alpha>1)  	Application.LoadLevel("scene_menu");
		}
	}
	

	 public virtual void OnGUI ()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splash);
		GUI.color =new Color(1,1,1,alpha);
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black);
		
	}
}
