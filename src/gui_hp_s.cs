/*
 * Draws one anchored HUD box, here an "HP: n" readout built from gg_s.hp, with an optional texture
 * and shadowed text, and lets it be moved and resized with the mouse in the Windows editor. Update
 * calls z_button_process, which places the box from screen_side, offset and base_size scaled to an
 * 800-pixel-tall reference, hit-tests the cursor and serialises the layout into save_string; on
 * its first run it instead restores the layout from save_string through z_load_from_string.
 * FixedUpdate refreshes the text and steps z_process_anim, which eases the intro rotation, scale,
 * fade and slide toward rest. OnGUI draws only once draw has reached 2 and while gg_s.dead is 0.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gui_hp_s : MonoBehaviour
{
	[HeaderAttribute("Image Settings")]
	public Texture2D image1;
	
	public Texture2D image2;
	
	public Texture2D image3;
	
	private int cycle;
	
	private Texture2D button_image;
	
	private float coord_x;
	
	private float coord_y;
	
	private float x;
	
	private float y;
	
	private float width;
	
	private float height;
	
	private float base_x;
	
	private float base_y;
	
	/// <summary>
	/// Box size in reference units for an 800-pixel-tall screen; width and height are this times
	/// abs_size.
	/// </summary>
	public Vector2 base_size;
	
	private float half_width;
	
	private float half_height;
	
	private float scale;
	
	private bool resize;
	
	private float mouse_x;
	
	private float mouse_y;
	
	private float abs_size;
	
	private bool x_to_centr;
	
	private bool x_to_left;
	
	private bool x_to_right;
	
	private bool y_to_centr;
	
	private bool y_to_top;
	
	private bool y_to_bottom;
	
	/// <summary>
	/// Position relative to the screen_side anchor, in the same reference units, multiplied by
	/// abs_size when the box is placed.
	/// </summary>
	public Vector2 offset;
	
	public TextAnchor screen_side;
	
	/// <summary>
	/// Last anchor seen, so that a change of screen_side is detected once and the offset rebuilt
	/// for the new anchor.
	/// </summary>
	private TextAnchor pre_screen_side;
	
	/// <summary>
	/// Shifts the box down by this many box heights (horizontal_number shifts it right by box
	/// widths); a nonzero value also delays the intro and blocks mouse editing.
	/// </summary>
	public int vertical_number;
	
	public int horizontal_number;
	
	public bool button;
	
	/// <summary>
	/// Fraction of the half-width and half-height that counts as a hit, e.g. (0.5, 0.5) makes only
	/// the central half of the box react.
	/// </summary>
	public Vector2 mask_size;
	
	[HeaderAttribute("Text Settings")]
	public string one_string;
	
	public string[] text;
	
	[HideInInspector]
	public GUIStyle font_shadow;
	
	[HideInInspector]
	public GUIStyle font_base;
	
	private string textline;
	
	private float ref_height;
	
	/// <summary>
	/// Fields split from save_string; z_load_from_string reads indices 0 to 26 of the 30 slots.
	/// </summary>
	private string[] loaded_string;
	
	/// <summary>
	/// Stays 0 until the first z_button_process run has loaded save_string and applied the effect
	/// switches.
	/// </summary>
	private int one_load;
	
	/// <summary>
	/// Intro rotation in degrees, decayed by z_process_anim toward 0.
	/// </summary>
	private float angle_eff;
	
	private float twitch_phase;
	
	private float twitch_angle;
	
	/// <summary>
	/// Intro scale, decayed by z_process_anim toward 1.
	/// </summary>
	private float scale_eff;
	
	private float alpha;
	
	/// <summary>
	/// Pixel displacement for the slide-in, set by z_load_from_string when move_effect is on and
	/// shrunk by a fifteenth per animation tick.
	/// </summary>
	private Vector2 first_offset;
	
	/// <summary>
	/// Animation tick counter; nothing animates until it reaches 10 * vertical_number, which
	/// staggers rows.
	/// </summary>
	private int step;
	
	/// <summary>
	/// Counts up to 2 once animation starts; OnGUI draws only at 2 and a_press needs it nonzero.
	/// </summary>
	private int draw;
	
	public Font font;
	
	public Color color_text;
	
	public Color color_shadow_text;
	
	public int size_text;
	
	public TextAnchor text_alignment;
	
	public Vector2 text_offset;
	
	public Vector2 shadow_offset;
	
	/// <summary>
	/// Pivot that the text is scaled around, placed at the point of the box matching
	/// text_alignment.
	/// </summary>
	private Vector2 coord_for_scale;
	
	[HeaderAttribute("Effect On Start")]
	public bool rotate_effect;
	
	public bool scale_effect;
	
	public bool alpha_effect;
	
	public bool move_effect;
	
	public bool twitching_effect;
	
	public bool start_by_offset;
	
	/// <summary>
	/// Star-separated layout record, rebuilt every frame in the Windows editor and parsed once on
	/// the first frame.
	/// </summary>
	[HeaderAttribute("The Save String")]
	public string save_string;
	
	/// <summary>
	/// Counts calls so the text pivot is refreshed on every 20th one.
	/// </summary>
	private int text_rel;
	
	/// <summary>
	/// Counts the first 100 frames, during which the text pivot is refreshed every frame.
	/// </summary>
	private int step2;
	
	private gg_s gg_s;
	
	/// <summary>
	/// scale 1 means no hover enlargement; angle_eff 1000 and scale_eff 2 are the intro start
	/// values, reset on the first frame when their effect is off; ref_height 800 is the
	/// 800-pixel reference height at which text is drawn unscaled.
	/// </summary>
	public gui_hp_s()
	{
		scale = 1;
		screen_side = TextAnchor.MiddleCenter;
		button = true;
		mask_size = new Vector2(1, 1);
		ref_height = 800;
		loaded_string = new string[30];
		angle_eff = 1000;
		scale_eff = 2;
		color_text = new Color(1, 1, 1, 1);
		color_shadow_text = new Color(0, 0, 0, 1);
		size_text = 25;
		text_alignment = TextAnchor.MiddleCenter;
		shadow_offset = new Vector2(2, 2);
	}
	
	public virtual void Start()
	{
		AudioListener.volume = 1;
		// Needs a GameObject named gg carrying gg_s, whose hp and dead are read every frame.
		this.gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
		// Sets default geometry, which the first z_button_process run replaces when save_string is
		// not empty.
		z_init();
	}
	
	public virtual void a_press()
	{
		print("press " + this.gameObject.name);
	}
	
	public virtual void Update()
	{
		z_button_process();
	}
	
	public virtual void FixedUpdate()
	{
		// Rounded to whole points, e.g. hp 57.6 shows "HP: 58".
		one_string = "HP: " + Mathf.Round(this.gg_s.hp).ToString();
		z_process_anim();
	}
	
	public virtual void z_button_process()
	{
		x_to_centr = false;
		x_to_left = false;
		x_to_right = false;
		y_to_centr = false;
		y_to_top = false;
		y_to_bottom = false;
		// Scale against the 800-pixel reference: at 1080 pixels this is 1.35, so a 300x100
		// base_size is drawn at 405x135.
		abs_size = Screen.height / 800F;
		width = base_size.x * abs_size;
		height = base_size.y * abs_size;
		half_width = width * 0.5F;
		half_height = height * 0.5F;
		// On an anchor change the offset is rebuilt so the box lies inside the screen: right
		// anchors pull it back by its full width and bottom anchors by its full height, because x
		// or y then starts at the screen edge. For LowerRight the offset becomes (-base_size.x,
		// -base_size.y), so the lower-right corner of the box sits on the screen corner.
		if (pre_screen_side != screen_side)
		{
			offset = Vector2.zero;
			pre_screen_side = screen_side;
			if (pre_screen_side == TextAnchor.LowerRight)
			{
				offset.x = offset.x - width / abs_size;
				offset.y = offset.y - height / abs_size;
			}
			if (pre_screen_side == TextAnchor.UpperRight || pre_screen_side == TextAnchor.MiddleRight)
			{
				offset.x = offset.x - width / abs_size;
			}
			if (pre_screen_side == TextAnchor.LowerLeft || pre_screen_side == TextAnchor.LowerCenter)
			{
				offset.y = offset.y - height / abs_size;
			}
		}
		// Maps the anchor to one horizontal and one vertical rule; each of the nine TextAnchor
		// values sets exactly one of each.
		if (screen_side == TextAnchor.MiddleCenter)
		{
			y_to_centr = true;
			x_to_centr = true;
		}
		if (screen_side == TextAnchor.UpperLeft)
		{
			y_to_top = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.LowerRight)
		{
			y_to_bottom = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.UpperCenter)
		{
			y_to_top = true;
			x_to_centr = true;
		}
		if (screen_side == TextAnchor.UpperRight)
		{
			y_to_top = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.MiddleLeft)
		{
			y_to_centr = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.MiddleRight)
		{
			y_to_centr = true;
			x_to_right = true;
		}
		if (screen_side == TextAnchor.LowerLeft)
		{
			y_to_bottom = true;
			x_to_left = true;
		}
		if (screen_side == TextAnchor.LowerCenter)
		{
			y_to_bottom = true;
			x_to_centr = true;
		}
		// Center anchors start half a box left of or above the screen centre, left and top anchors
		// at 0, right and bottom anchors at the screen edge; the offset then moves the box in
		// scaled units.
		if (x_to_centr)
		{
			x = Screen.width / 2 - half_width;
			x += offset.x * abs_size;
		}
		if (x_to_left)
		{
			x = 0;
			x += offset.x * abs_size;
		}
		if (x_to_right)
		{
			x = Screen.width;
			x += offset.x * abs_size;
		}
		if (y_to_centr)
		{
			y = Screen.height / 2 - half_height;
			y += offset.y * abs_size;
		}
		if (y_to_top)
		{
			y = 0;
			y += offset.y * abs_size;
		}
		if (y_to_bottom)
		{
			y = Screen.height;
			y += offset.y * abs_size;
		}
		// Rows and columns step by whole box sizes, so boxes sharing an anchor can be stacked.
		y += height * vertical_number;
		x += width * horizontal_number;
		mouse_x = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom and GUI coordinates count from the top, so
		// y is flipped before comparing with the box.
		mouse_y = Screen.height - Input.mousePosition.y;
		// Distances from the cursor to the box centre.
		coord_x = Mathf.Abs(mouse_x - (x + half_width));
		coord_y = Mathf.Abs(mouse_y - (y + half_height));
		// Read as (inside x and inside y) or resize, so while a drag is in progress this branch
		// keeps running even after the cursor leaves the box. resize is cleared here and set again
		// only while a drag button is held, so releasing the button ends the drag on the next
		// frame.
		if (!(coord_x >= half_width * mask_size.x) && coord_y < half_height * mask_size.y || resize)
		{
			resize = false;
			// Hovering enlarges to 1.05 and pressing to 1.1, swapping to image2 or image3 when
			// set; the twitch in z_process_anim keys off exactly 1.05.
			if (button)
			{
				scale = 1.05F;
				if (image2 != null)
				{
					button_image = image2;
				}
				if (Input.GetMouseButton(0))
				{
					scale = 1.1F;
					if (image3 != null)
					{
						button_image = image3;
					}
				}
				// Fires on the press frame only, and not before the intro has started.
				if (Input.GetMouseButtonDown(0))
				{
					if (draw != 0)
					{
						a_press();
					}
				}
			}
			// Editing works only in the Windows editor: the right button moves the box and the
			// middle button resizes it.
			if (Application.platform == RuntimePlatform.WindowsEditor)
			{
				if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
				{
					if (vertical_number != 0 || horizontal_number != 0)
					{
						print("Edit not allowed! Used horizontal or Vertical offset.");
					}
					else
					{
						// The offset is solved so the box centre lands on the cursor for every
						// anchor; for a left anchor, x = offset.x * abs_size = mouse_x -
						// half_width.
						if (Input.GetMouseButton(1))
						{
							scale = 1;
							resize = true;
							if (x_to_centr)
							{
								offset.x = (mouse_x - Screen.width / 2) / abs_size;
							}
							if (x_to_left)
							{
								offset.x = (mouse_x - half_width) / abs_size;
							}
							if (x_to_right)
							{
								offset.x = (mouse_x - Screen.width - half_width) / abs_size;
							}
							if (y_to_centr)
							{
								offset.y = (mouse_y - Screen.height / 2) / abs_size;
							}
							if (y_to_top)
							{
								offset.y = (mouse_y - half_height) / abs_size;
							}
							if (y_to_bottom)
							{
								offset.y = (mouse_y - Screen.height - half_height) / abs_size;
							}
						}
						// Keeps the top-left corner in place and puts the bottom-right corner at
						// the cursor; dragging left of or above that corner gives a negative size.
						if (Input.GetMouseButton(2))
						{
							scale = 1;
							base_size.x = (mouse_x - x) / abs_size;
							base_size.y = (mouse_y - y) / abs_size;
							resize = true;
						}
					}
				}
			}
		}
		else
		{
			// Outside the box and not dragging: normal scale and image1.
			scale = 1;
			button_image = image1;
		}
		// one_string comes first, then each extra text line followed by a newline.
		textline = one_string;
		for (cycle = 0; cycle < text.Length; cycle++)
		{
			textline += text[cycle] + "\n";
		}
		// Runs once, on the first frame. The load comes before the effect switches so that they
		// see the loaded flags; an effect that is off is set straight to its resting value.
		if (one_load == 0)
		{
			one_load = 1;
			if (save_string != string.Empty)
			{
				z_load_from_string(save_string);
			}
			if (!rotate_effect)
			{
				angle_eff = 0;
			}
			if (!scale_effect)
			{
				scale_eff = 1;
			}
			if (!alpha_effect)
			{
				alpha = 1;
			}
		}
		// In the Windows editor the layout is written every frame as 27 star-terminated fields in
		// the index order z_load_from_string reads, and the GUI styles are refreshed so inspector
		// edits show at once.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			save_string = string.Empty;
			save_string += base_size.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += base_size.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += offset.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += offset.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += screen_side + "*";
			save_string += color_text.r.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_text.g.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_text.b.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_text.a.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += size_text + "*";
			save_string += text_alignment + "*";
			save_string += text_offset.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += text_offset.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_shadow_text.r.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_shadow_text.g.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_shadow_text.b.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += color_shadow_text.a.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += rotate_effect + "*";
			save_string += scale_effect + "*";
			save_string += alpha_effect + "*";
			save_string += move_effect + "*";
			save_string += twitching_effect + "*";
			save_string += start_by_offset + "*";
			save_string += mask_size.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += mask_size.y.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += shadow_offset.x.ToString(CultureInfo.InvariantCulture) + "*";
			save_string += shadow_offset.y.ToString(CultureInfo.InvariantCulture) + "*";
			font_base.font = font;
			font_base.alignment = text_alignment;
			font_base.normal.textColor = color_text;
			font_base.fontSize = size_text;
			font_base.contentOffset = text_offset;
			font_shadow.fontSize = size_text;
			font_shadow.font = font;
			// The shadow sits at the main text offset plus shadow_offset, e.g. text_offset (0,0)
			// and shadow_offset (2,2) put it 2 pixels right of and below the text.
			font_shadow.contentOffset = new Vector2(text_offset.x + shadow_offset.x, text_offset.y + shadow_offset.y);
			font_shadow.alignment = text_alignment;
			font_shadow.normal.textColor = color_shadow_text;
		}
		// FixedUpdate does not run while time is stopped, so the animation is stepped from here
		// instead.
		if (Time.timeScale == 0)
		{
			z_process_anim();
		}
		// While the box may still be sliding in during the first 100 frames, the text pivot
		// follows every frame; after that it is refreshed only every 20th frame.
		if (step2 < 100)
		{
			z_text_position_calc(1);
			step2++;
		}
		else
		{
			z_text_position_calc(0);
		}
	}
	
	/// <summary>
	/// Sets coord_for_scale to the point of the box, slide offset included, that matches
	/// text_alignment, so text scaled in OnGUI stays attached at that point. A value of 1 forces
	/// the update; otherwise it runs only when text_rel reaches 20.
	/// </summary>
	public virtual void z_text_position_calc(int value)
	{
		text_rel++;
		if (text_rel == 20 || value == 1)
		{
			text_rel = 0;
			if (text_alignment == TextAnchor.MiddleCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.UpperLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.UpperRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.UpperCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y;
			}
			if (text_alignment == TextAnchor.MiddleLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.MiddleRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + half_height;
			}
			if (text_alignment == TextAnchor.LowerRight)
			{
				coord_for_scale.x = x + first_offset.x + width;
				coord_for_scale.y = y + first_offset.y + height;
			}
			if (text_alignment == TextAnchor.LowerLeft)
			{
				coord_for_scale.x = x + first_offset.x;
				coord_for_scale.y = y + first_offset.y + height;
			}
			if (text_alignment == TextAnchor.LowerCenter)
			{
				coord_for_scale.x = x + first_offset.x + half_width;
				coord_for_scale.y = y + first_offset.y + height;
			}
		}
	}
	
	/// <summary>
	/// One intro tick, run from FixedUpdate or from Update while paused. After the row delay,
	/// rotation loses a tenth per tick (1000, 900, 810 ...) until it is at most 0.1, the scale
	/// loses a thirtieth of itself until it is at most 1, alpha rises 0.015 per tick and reaches 1
	/// after about 67 ticks, and the slide offset loses a fifteenth.
	/// </summary>
	public virtual void z_process_anim()
	{
		step++;
		if (step >= 10 * vertical_number)
		{
			if (draw < 2)
			{
				draw++;
			}
			if (!(angle_eff <= 0.1F))
			{
				angle_eff -= (angle_eff - 0) / 10;
			}
			if (!(scale_eff <= 1))
			{
				scale_eff -= (scale_eff - 0) / 30;
			}
			if (!(alpha >= 1))
			{
				alpha += 0.015F;
			}
			first_offset.x = first_offset.x - first_offset.x / 15;
			first_offset.y = first_offset.y - first_offset.y / 15;
			// While the box is hovered but not pressed, twitch_angle swings as a cosine with an
			// amplitude of 2 degrees; otherwise it is 0.
			if (twitching_effect)
			{
				if (scale == 1.05F)
				{
					twitch_phase += 0.5F;
					twitch_angle = Mathf.Cos(twitch_phase) * 2;
				}
				else
				{
					twitch_angle = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Splits value on "*" into loaded_string and applies each field in the order the editor code
	/// writes them. Text after the last "*" is never stored, so every field needs its trailing
	/// star. Enum fields are matched by name and left unchanged when no name matches; flags are
	/// true only for the exact text "True"; sizes are rounded up to whole units.
	/// </summary>
	public virtual void z_load_from_string(string value)
	{
		string field_text = null;
		string curr_char = null;
		int field_index = 0;
		for (cycle = 0; cycle < value.Length; cycle++)
		{
			curr_char = value.Substring(cycle, 1);
			if (curr_char != "*")
			{
				field_text += curr_char;
			}
			else
			{
				loaded_string[field_index] = field_text;
				field_text = string.Empty;
				field_index++;
			}
		}
		base_size.x = Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[0]));
		base_size.y = Mathf.Ceil(UnityBuiltins.parseFloat(loaded_string[1]));
		offset.x = UnityBuiltins.parseFloat(loaded_string[2]);
		offset.y = UnityBuiltins.parseFloat(loaded_string[3]);
		if (loaded_string[4] == "MiddleCenter")
		{
			screen_side = TextAnchor.MiddleCenter;
		}
		if (loaded_string[4] == "MiddleLeft")
		{
			screen_side = TextAnchor.MiddleLeft;
		}
		if (loaded_string[4] == "MiddleRight")
		{
			screen_side = TextAnchor.MiddleRight;
		}
		if (loaded_string[4] == "LowerCenter")
		{
			screen_side = TextAnchor.LowerCenter;
		}
		if (loaded_string[4] == "LowerLeft")
		{
			screen_side = TextAnchor.LowerLeft;
		}
		if (loaded_string[4] == "LowerRight")
		{
			screen_side = TextAnchor.LowerRight;
		}
		if (loaded_string[4] == "UpperCenter")
		{
			screen_side = TextAnchor.UpperCenter;
		}
		if (loaded_string[4] == "UpperLeft")
		{
			screen_side = TextAnchor.UpperLeft;
		}
		if (loaded_string[4] == "UpperRight")
		{
			screen_side = TextAnchor.UpperRight;
		}
		color_text.r = UnityBuiltins.parseFloat(loaded_string[5]);
		color_text.g = UnityBuiltins.parseFloat(loaded_string[6]);
		color_text.b = UnityBuiltins.parseFloat(loaded_string[7]);
		color_text.a = UnityBuiltins.parseFloat(loaded_string[8]);
		size_text = (int)UnityBuiltins.parseFloat(loaded_string[9]);
		if (loaded_string[10] == "MiddleCenter")
		{
			text_alignment = TextAnchor.MiddleCenter;
		}
		if (loaded_string[10] == "MiddleLeft")
		{
			text_alignment = TextAnchor.MiddleLeft;
		}
		if (loaded_string[10] == "MiddleRight")
		{
			text_alignment = TextAnchor.MiddleRight;
		}
		if (loaded_string[10] == "LowerCenter")
		{
			text_alignment = TextAnchor.LowerCenter;
		}
		if (loaded_string[10] == "LowerLeft")
		{
			text_alignment = TextAnchor.LowerLeft;
		}
		if (loaded_string[10] == "LowerRight")
		{
			text_alignment = TextAnchor.LowerRight;
		}
		if (loaded_string[10] == "UpperCenter")
		{
			text_alignment = TextAnchor.UpperCenter;
		}
		if (loaded_string[10] == "UpperLeft")
		{
			text_alignment = TextAnchor.UpperLeft;
		}
		if (loaded_string[10] == "UpperRight")
		{
			text_alignment = TextAnchor.UpperRight;
		}
		text_offset.x = UnityBuiltins.parseFloat(loaded_string[11]);
		text_offset.y = UnityBuiltins.parseFloat(loaded_string[12]);
		color_shadow_text.r = UnityBuiltins.parseFloat(loaded_string[13]);
		color_shadow_text.g = UnityBuiltins.parseFloat(loaded_string[14]);
		color_shadow_text.b = UnityBuiltins.parseFloat(loaded_string[15]);
		color_shadow_text.a = UnityBuiltins.parseFloat(loaded_string[16]);
		rotate_effect = false;
		scale_effect = false;
		alpha_effect = false;
		move_effect = false;
		twitching_effect = false;
		start_by_offset = false;
		if (loaded_string[17] == "True")
		{
			rotate_effect = true;
		}
		if (loaded_string[18] == "True")
		{
			scale_effect = true;
		}
		if (loaded_string[19] == "True")
		{
			alpha_effect = true;
		}
		if (loaded_string[20] == "True")
		{
			move_effect = true;
		}
		if (loaded_string[21] == "True")
		{
			twitching_effect = true;
		}
		// Without start_by_offset the counter is advanced past the row delay: vertical_number 2
		// gives 39, already over the threshold of 20, and vertical_number 0 gives -2, so animation
		// starts on the second tick.
		if (loaded_string[22] == "True")
		{
			start_by_offset = true;
		}
		else
		{
			step = 20 * vertical_number - 1;
			if (vertical_number == 0)
			{
				step = -2;
			}
		}
		mask_size.x = UnityBuiltins.parseFloat(loaded_string[23]);
		mask_size.y = UnityBuiltins.parseFloat(loaded_string[24]);
		shadow_offset.x = UnityBuiltins.parseFloat(loaded_string[25]);
		shadow_offset.y = UnityBuiltins.parseFloat(loaded_string[26]);
		// Matches the loaded anchor so that z_button_process sees no change and keeps the loaded
		// offset.
		pre_screen_side = screen_side;
		font_base.font = font;
		font_base.alignment = text_alignment;
		font_base.normal.textColor = color_text;
		font_base.fontSize = size_text;
		font_base.contentOffset = text_offset;
		font_shadow.fontSize = size_text;
		font_shadow.font = font;
		font_shadow.contentOffset = new Vector2(text_offset.x + shadow_offset.x, text_offset.y + shadow_offset.y);
		font_shadow.alignment = text_alignment;
		font_shadow.normal.textColor = color_shadow_text;
		// Starts the box displaced toward its side, so it slides in as z_process_anim shrinks
		// first_offset.
		if (move_effect)
		{
			if (screen_side == TextAnchor.LowerLeft || screen_side == TextAnchor.MiddleLeft)
			{
				first_offset.x = -(offset.x + base_size.x) * abs_size;
			}
			if (screen_side == TextAnchor.LowerRight || screen_side == TextAnchor.MiddleRight)
			{
				first_offset.x = (Mathf.Abs(offset.x) + base_size.x) * abs_size;
			}
			if (screen_side == TextAnchor.LowerCenter || screen_side == TextAnchor.MiddleCenter)
			{
				first_offset.y = Screen.height + offset.y * abs_size;
			}
			if (screen_side == TextAnchor.UpperCenter || screen_side == TextAnchor.UpperLeft || screen_side == TextAnchor.UpperRight)
			{
				first_offset.y = -(offset.y + base_size.y) * abs_size;
				first_offset.y = first_offset.y - height * vertical_number;
			}
		}
		// Sets the initial text pivot and the resting image before the first draw.
		z_text_position_calc(1);
		button_image = image1;
	}
	
	/// <summary>
	/// Builds GUI.matrix in this order: twitch rotation, intro rotation (angle_eff in the opposite
	/// direction), intro scale, hover scale, then text scale. Each call multiplies onto the
	/// previous ones, so the text also gets every box transform. The shadow label is drawn first so
	/// that the main text lies on top of it.
	/// </summary>
	public virtual void OnGUI()
	{
		if (draw == 2 && this.gg_s.dead == 0)
		{
			if (!(alpha <= 0))
			{
				GUI.color = new Color(1, 1, 1, alpha);
			}
			if (twitch_angle != 0)
			{
				GUIUtility.RotateAroundPivot(twitch_angle, new Vector2(x + half_width, y + half_height));
			}
			if (!(angle_eff <= 0.1F))
			{
				GUIUtility.RotateAroundPivot(-angle_eff, new Vector2(x + half_width, y + half_height));
			}
			if (!(scale_eff <= 1))
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale_eff, scale_eff), new Vector2(x + half_width, y + half_height));
			}
			if (button_image != null)
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + half_width, y + half_height));
				GUI.DrawTexture(new Rect(x + first_offset.x, y + first_offset.y, width, height), button_image);
			}
			if (textline != string.Empty)
			{
				// Screen.height / 800 equals abs_size, so size_text is in reference pixels: 25 on
				// an 800-pixel screen is drawn at about 34 on a 1080-pixel one.
				GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / ref_height, Screen.height / ref_height), coord_for_scale);
				GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_shadow);
				GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_base);
			}
		}
	}
	
	public virtual void z_init()
	{
		x = 100;
		y = 100;
		width = 300;
		height = 100;
		base_x = x;
		base_y = y;
		base_size.x = width;
		base_size.y = height;
		// Falls back to arial_black from Resources when no font is assigned.
		if (font == null)
		{
			font = (Font)Resources.Load("arial_black");
		}
	}
}
