/*
 * Draws the acid gun's ammo gauge as a square of stacked textures near the top-left screen corner.
 * Update resizes and places it from the screen height every frame and turns ammo[1] of the
 * player's gg_s into one of 17 fill textures, which OnGUI layers between a background and a frame
 * with the item icon.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class acidgun_ico_s : MonoBehaviour
{
	public Texture2D[] scales = new Texture2D[17];

	public Texture2D image_on_back;

	public Texture2D image_on_up;

	public Texture2D image_item;

	[HideInInspector]
	public float width;

	[HideInInspector]
	public float height;

	[HideInInspector]
	public float x;

	[HideInInspector]
	public float y;

	private float one_pix;

	public float curr_scale;

	private gg_s gg_s;

	public virtual void Start()
	{
		this.gg_s = GameObject.Find("gg").GetComponent<gg_s>();
		this.width = Screen.width * 0.12f;
		this.height = Screen.height * 0.2f;
		this.width = this.height;
		this.one_pix = this.width * 0.1f;
		this.x = this.one_pix;
		this.y = this.one_pix;
	}

	public virtual void Update()
	{
		this.height = Screen.height * 0.12f;
		this.width = this.height;
		this.one_pix = this.width * 0.1f;
		this.x = this.one_pix;
		this.y = this.one_pix;
		// Second slot from the left: at 1000 pixels high, height is 120 and one_pix is 12, so x is
		// 132.
		this.x += this.width;
		if (!(this.curr_scale <= 16f))
		{
			this.curr_scale = 16f;
		}
		if (!(this.curr_scale >= 0f))
		{
			this.curr_scale = 0f;
		}
		// Maps the ammo fraction onto the 17 fill textures: 30 of 60 rounds gives 8, so scales[8]
		// is drawn, and the int cast in OnGUI truncates any fraction.
		this.curr_scale = this.gg_s.ammo[1] / this.gg_s.max_ammo[1] * 16f;
	}

	public virtual void OnGUI()
	{
		GUI.color = new Color(1f, 1f, 0.8f, 1f);
		GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_on_back);
		GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.scales[(int)this.curr_scale]);
		GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_on_up);
		GUI.DrawTexture(new Rect(this.x, this.y, this.width, this.height), this.image_item);
	}
}
