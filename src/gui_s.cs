/*
 * Draws a crosshair enlarged by recoil and a full-screen blood flash. FixedUpdate makes the
 * crosshair a centred square 10% of screen height and decays recoil by 0.03 per tick back to 1.
 * Any drop in gg_s.hp sets the flash to full and shakes the camera, and the flash then fades by
 * 0.05 per tick over 20 ticks. add_recoil raises recoil, capped at 1.5. add_score keeps the
 * running score that enemies and the boss send on each kill.
 */
using System;
using UnityEngine;

[Serializable]
public class gui_s : MonoBehaviour
{
	public Texture2D cross;
	
	private float x;
	
	private float y;
	
	private float width;
	
	private float height;
	
	public float recoil;
	
	private float centr_x;
	
	private float centr_y;
	
	public float pre_hp;
	
	private float hp;
	
	private gg_s gg_s;
	
	public Texture2D blood_screen;
	
	private float alpha;
	
	private int draw_cross;
	
	public int score;
	
	public gui_s()
	{
		draw_cross = 1;
	}
	
	public virtual void Start()
	{
		recoil = 1F;
		this.gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
		pre_hp = this.gg_s.hp;
	}
	
	public virtual void FixedUpdate()
	{
		width = Screen.height * 0.1F;
		height = width;
		x = Screen.width / 2 - width / 2;
		y = Screen.height / 2 - height / 2;
		centr_x = Screen.width / 2;
		centr_y = Screen.height / 2;
		if (!(recoil <= 1))
		{
			recoil -= 0.03F;
			if (!(recoil >= 1))
			{
				recoil = 1;
			}
		}
		if (!(this.gg_s.hp >= pre_hp))
		{
			alpha = 1;
			pre_hp = this.gg_s.hp;
			this.gg_s.camera_quake(1);
		}
		if (!(alpha <= 0))
		{
			alpha -= 0.05F;
		}
		// After death the flash is reset to 0.2 on every tick, after the fade step, and the
		// crosshair is hidden.
		if (this.gg_s.dead == 1)
		{
			alpha = 0.2F;
			draw_cross = 0;
		}
	}
	
	public virtual void OnGUI()
	{
		GUIUtility.ScaleAroundPivot(new Vector2(recoil, recoil), new Vector2(centr_x, centr_y));
		if (draw_cross == 1)
		{
			GUI.DrawTexture(new Rect(x, y, width, height), cross);
		}
		GUI.color = new Color(1, 1, 1, alpha);
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blood_screen);
	}
	
	public virtual void add_recoil(float value)
	{
		recoil += value;
		if (!(recoil <= 1.5F))
		{
			recoil = 1.5F;
		}
	}
	
	public virtual void add_score(int value)
	{
		score += value;
	}
}
