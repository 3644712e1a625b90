/*
 * Draws a centred stamina bar whose width follows run. Below 1, run refills by 0.0005 per fixed
 * tick and the bar shows at half opacity; once full it fades by 0.05 per tick. The bar is hidden
 * for good once gg_s reports dead.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_run_s : MonoBehaviour
{
	public Texture2D image;
	
	private float x;
	
	private float y;
	
	private float width;
	
	private float height;
	
	private float alpha;
	
	public float run;
	
	private gg_s gg_s;
	
	private int draw;
	
	public gui_run_s()
	{
		alpha = 1;
		run = 1;
		draw = 1;
	}
	
	public virtual void Start()
	{
		this.gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
	}
	
	public virtual void FixedUpdate()
	{
		height = Screen.height * 0.04F;
		width = height * 10;
		x = Screen.width / 2 - width / 2;
		y = Screen.height - height * 2;
		if (!(run >= 1))
		{
			run += 0.0005F;
			alpha = 0.5F;
		}
		else if (!(alpha <= 0))
		{
			alpha -= 0.05F;
		}
		if (this.gg_s.dead == 1)
		{
			draw = 0;
		}
	}
	
	public virtual void OnGUI()
	{
		if (draw == 1)
		{
			GUI.color = new Color(1, 1, 1, alpha);
			// Scales horizontally by run around the screen centre, e.g. run 0.5 shows half the
			// width.
			GUIUtility.ScaleAroundPivot(new Vector2(run, 1), new Vector2(Screen.width / 2, y + height / 2));
			GUI.DrawTexture(new Rect(x, y, width, height), this.image);
		}
	}
}
