/*
 * Counts down from 100 in fixed steps and, at zero, sends create_boss to the enemy_controller
 * object and spawns the boss_arrived prefab. It also draws the remaining time as an IMGUI label
 * over an optional button image. Update calls z_button_process, which sizes the rectangle from
 * base_size times screen height over 800 and anchors it to a screen side plus offset. It also
 * handles hover and clicks, and in the Windows editor lets the mouse move or resize the element
 * and rewrites save_string. FixedUpdate advances the timer and z_process_anim, which eases the
 * start effects toward rest. OnGUI draws with the x, y, width and height computed in Update, and
 * z_load_from_string restores layout and style from save_string on the first Update.
 */
using System;
using System.Globalization;
using UnityEngine;

[Serializable]
public class boss_time_s : MonoBehaviour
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
	
	public Vector2 base_size;
	
	private float half_width;
	
	private float half_height;
	
	/// <summary>
	/// Feedback multiplier used in OnGUI: 1 at rest, 1.05 while hovered, 1.1 while the left button
	/// is held over the element.
	/// </summary>
	private float scale = 1;
	
	/// <summary>
	/// Set after an editor move or resize so the hover branch runs again next frame even if the
	/// cursor has left the old rectangle.
	/// </summary>
	private bool resize;
	
	private float mouse_x;
	
	private float mouse_y;
	
	/// <summary>
	/// Screen height divided by 800; offset and base_size are kept in units of an 800-pixel-high
	/// screen and multiplied by this.
	/// </summary>
	private float abs_size;
	
	private bool x_to_centr;
	
	private bool x_to_left;
	
	private bool x_to_right;
	
	private bool y_to_centr;
	
	private bool y_to_top;
	
	private bool y_to_bottom;
	
	public Vector2 offset;
	
	public TextAnchor screen_side = TextAnchor.MiddleCenter;
	
	/// <summary>
	/// Last anchor seen by z_button_process; a mismatch with screen_side triggers the offset reset
	/// there.
	/// </summary>
	private TextAnchor pre_screen_side;
	
	/// <summary>
	/// Grid row and column: the element is shifted by this many of its own heights and widths, and
	/// each row's intro waits 10 more animation steps.
	/// </summary>
	public int vertical_number;
	
	public int horizontal_number;
	
	public bool button = true;
	
	/// <summary>
	/// Share of the rectangle, measured from its centre, that reacts to the mouse; (1, 1) is the
	/// whole rectangle and (0.5, 0.5) the middle half on each axis.
	/// </summary>
	public Vector2 mask_size = new Vector2(1, 1);
	
	[HeaderAttribute("Text Settings")]
	public string one_string;
	
	public string[] text;
	
	[HideInInspector]
	public GUIStyle font_shadow;
	
	[HideInInspector]
	public GUIStyle font_base;
	
	private string textline;
	
	/// <summary>
	/// Reference screen height for text scaling in OnGUI; on an 800-pixel-high screen the text is
	/// drawn at size_text unscaled.
	/// </summary>
	private float ref_height = 800;
	
	/// <summary>
	/// Fields split out of save_string; z_load_from_string reads indices 0 to 26.
	/// </summary>
	private string[] loaded_string = new string[30];
	
	private int one_load;
	
	/// <summary>
	/// Start rotation in degrees, decayed by z_process_anim; set to 0 on the first Update when
	/// rotate_effect is off.
	/// </summary>
	private float angle_eff = 1000;
	
	private float twitch_phase;
	
	private float twitch_angle;
	
	private float scale_eff = 2;
	
	private float alpha;
	
	/// <summary>
	/// Pixel displacement for the slide-in effect, set by z_load_from_string when move_effect is on
	/// and shrunk toward zero each step.
	/// </summary>
	private Vector2 first_offset;
	
	private int step;
	
	/// <summary>
	/// Counts 0, 1, 2 once the animation starts; OnGUI draws only at 2 and clicks are ignored at 0.
	/// </summary>
	private int draw;
	
	public Font font;
	
	public Color color_text = new Color(1, 1, 1, 1);
	
	public Color color_shadow_text = new Color(0, 0, 0, 1);
	
	public int size_text = 25;
	
	public TextAnchor text_alignment = TextAnchor.MiddleCenter;
	
	public Vector2 text_offset;
	
	public Vector2 shadow_offset = new Vector2(2, 2);
	
	/// <summary>
	/// Pivot for the text scaling in OnGUI, placed by z_text_position_calc.
	/// </summary>
	private Vector2 coord_for_scale;
	
	[HeaderAttribute("Effect On Start")]
	public bool rotate_effect;
	
	public bool scale_effect;
	
	public bool alpha_effect;
	
	public bool move_effect;
	
	public bool twitching_effect;
	
	public bool start_by_offset;
	
	[HeaderAttribute("The Save String")]
	public string save_string;
	
	private int text_rel;
	
	private int step2;
	
	private gg_s gg_s;
	
	/// <summary>
	/// Ticks left in the countdown; each tick is 30 FixedUpdate calls.
	/// </summary>
	private int boss_time = 100;
	
	private int boss_time_rel;
	
	public GameObject boss_arrived;
	
	public void Start()
	{
		// Needs an object named gg with a gg_s component; FixedUpdate and nothing else reads its
		// dead field.
		gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
		z_init();
	}
	
	/// <summary>
	/// Called from z_button_process on a left-button press over the element once draw is non-zero;
	/// being virtual, subclasses can replace the print.
	/// </summary>
	public virtual void a_press()
	{
		print(("press " + gameObject.name));
	}
	
	public void Update()
	{
		z_button_process();
	}
	
	public void FixedUpdate()
	{
		one_string = ("Boss Time: " + boss_time);
		// The timer only runs while dead is 0; any other value removes this whole object.
		if (gg_s.dead == 0)
		{
			boss_time_rel++;
		}
		else
		{
			Destroy(gameObject);
		}

		// 30 fixed steps make one tick, so the full countdown from 100 takes 3000 FixedUpdate
		// calls.
		if (boss_time_rel == 30)
		{
			boss_time_rel = 0;
			boss_time--;
			// Fires only on the tick that lands exactly on 0; later ticks go negative and never
			// match again unless reset_time runs.
			if (boss_time == 0)
			{
				GameObject.Find("enemy_controller").SendMessage("create_boss");
				Instantiate(boss_arrived, Vector3.zero, Quaternion.identity);
			}
		}
		// At timeScale 0 Unity does not call FixedUpdate, so Update drives the animation instead
		// in that case.
		z_process_anim();
	}
	
	/// <summary>
	/// Restores a full countdown and clears the sub-step count, so the next tick takes a full 30
	/// steps and the spawn can fire again.
	/// </summary>
	public virtual void reset_time()
	{
		boss_time = 100;
		boss_time_rel = 0;
	}
	
	public virtual void z_button_process()
	{
		// Cleared every call so exactly one horizontal and one vertical flag come from the current
		// screen_side.
		x_to_centr = false;
		x_to_left = false;
		x_to_right = false;
		y_to_centr = false;
		y_to_top = false;
		y_to_bottom = false;
		// Example: a 1080-pixel-high screen gives 1.35, so a 300 by 100 base_size becomes 405 by
		// 135 pixels.
		abs_size = ((float) Screen.height / 800);
		width = (base_size.x * abs_size);
		height = (base_size.y * abs_size);
		half_width = (width * 0.5f);
		half_height = (height * 0.5f);
		// When the anchor changes the offset restarts at zero, and right or lower anchors are
		// pulled in by the full size so the element stays visible; LowerRight with 300 by 100
		// gives offset (-300, -100). pre_screen_side starts at the enum's default, so on the first
		// call any other anchor takes this branch.
		if (pre_screen_side != screen_side)
		{
			offset = Vector2.zero;
			pre_screen_side = screen_side;
			if (pre_screen_side == TextAnchor.LowerRight)
			{
				offset.x = (offset.x - (width / abs_size));
				offset.y = (offset.y - (height / abs_size));
			}

			if ((pre_screen_side == TextAnchor.UpperRight) || (pre_screen_side == TextAnchor.MiddleRight))
			{
				offset.x = (offset.x - (width / abs_size));
			}

			if ((pre_screen_side == TextAnchor.LowerLeft) || (pre_screen_side == TextAnchor.LowerCenter))
			{
				offset.y = (offset.y - (height / abs_size));
			}
		}

		// These nine checks cover every TextAnchor value, one pair of flags each.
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

		// Example: 1920 wide, width 405, offset.x 0 gives x = 960 - 202.5 = 757.5; Screen.width /
		// 2 is integer division.
		if (x_to_centr == true)
		{
			x = ((Screen.width / 2) - half_width);
			x = (x + (offset.x * abs_size));
		}

		if (x_to_left == true)
		{
			x = 0;
			x = (x + (offset.x * abs_size));
		}

		if (x_to_right == true)
		{
			x = Screen.width;
			x = (x + (offset.x * abs_size));
		}

		if (y_to_centr == true)
		{
			y = ((Screen.height / 2) - half_height);
			y = (y + (offset.y * abs_size));
		}

		if (y_to_top == true)
		{
			y = 0;
			y = (y + (offset.y * abs_size));
		}

		if (y_to_bottom == true)
		{
			y = Screen.height;
			y = (y + (offset.y * abs_size));
		}

		// Whole-cell shifts for grid placement, applied after the anchor.
		y = (y + (height * vertical_number));
		x = (x + (width * horizontal_number));
		mouse_x = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom while IMGUI counts from the top, hence the
		// flip.
		mouse_y = (Screen.height - Input.mousePosition.y);
		// Distances from the rectangle's centre, compared against the half sizes scaled by
		// mask_size below.
		coord_x = Mathf.Abs((mouse_x - (x + half_width)));
		coord_y = Mathf.Abs((mouse_y - (y + half_height)));
		if (((((coord_x < (half_width * mask_size.x)) && (coord_y < (half_height * mask_size.y)))) || (resize == true)))
		{
			resize = false;
			if (button == true)
			{
				scale = 1.05f;
				if (image2 != null)
				{
					button_image = image2;
				}

				if (Input.GetMouseButton(0))
				{
					scale = 1.1f;
					if (image3 != null)
					{
						button_image = image3;
					}
				}

				// GetMouseButtonDown is true only on the frame the button goes down, so one press
				// gives one a_press call.
				if (Input.GetMouseButtonDown(0) && (draw != 0))
				{
					a_press();
				}
			}

			// Editor layout editing: holding the right button keeps the element's centre under the
			// cursor, holding the middle button drags its bottom-right corner.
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
						if (Input.GetMouseButton(1) == true)
						{
							scale = 1;
							resize = true;
							if (x_to_centr == true)
							{
								// Centred case traced: next frame x = W/2 - half_width + (mouse_x
								// - W/2) = mouse_x - half_width, so the centre sits at the cursor;
								// the other anchors cancel out the same way.
								offset.x = ((mouse_x - (Screen.width / 2)) / abs_size);
							}

							if (x_to_left == true)
							{
								offset.x = ((mouse_x - half_width) / abs_size);
							}

							if (x_to_right == true)
							{
								offset.x = ((mouse_x - Screen.width - half_width) / abs_size);
							}

							if (y_to_centr == true)
							{
								offset.y = ((mouse_y - (Screen.height / 2)) / abs_size);
							}

							if (y_to_top == true)
							{
								offset.y = ((mouse_y - half_height) / abs_size);
							}

							if (y_to_bottom == true)
							{
								offset.y = ((mouse_y - Screen.height - half_height) / abs_size);
							}
						}

						if (Input.GetMouseButton(2) == true)
						{
							scale = 1;
							// New size is the cursor's distance from the top-left corner,
							// converted back to 800-pixel units.
							base_size.x = ((mouse_x - x) / abs_size);
							base_size.y = ((mouse_y - y) / abs_size);
							resize = true;
						}
					}
				}
			}
		}
		else
		{
			// Not hovered: scale and image fall back to rest.
			scale = 1;
			button_image = image1;
		}

		// one_string gets no newline of its own, so the first text entry joins its line: "Boss
		// Time: 42" with text ["a"] gives "Boss Time: 42a\n".
		textline = one_string;
		for (cycle = 0; cycle < text.Length; cycle++)
		{
			textline = (textline + (text[cycle] + '\n'));
		}

		// First call only; it runs after the geometry above, so a loaded layout shows from the
		// next call on.
		if (one_load == 0)
		{
			one_load = 1;
			if (save_string != string.Empty)
			{
				z_load_from_string(save_string);
			}

			// A disabled effect starts at its resting value, so z_process_anim and OnGUI leave it
			// alone.
			if (rotate_effect == false)
			{
				angle_eff = 0;
			}

			if (scale_effect == false)
			{
				scale_eff = 1;
			}

			if (alpha_effect == false)
			{
				alpha = 1;
			}
		}

		// In the Windows editor save_string is rebuilt every frame as 27 fields, each ending in
		// '*', in the index order z_load_from_string reads; elsewhere it is only read.
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			save_string = string.Empty;
			save_string = (save_string + (base_size.x.ToString(CultureInfo.InvariantCulture) + '*'));
			save_string = (save_string + (base_size.y.ToString(CultureInfo.InvariantCulture) + '*'));
			save_string = (save_string + (offset.x.ToString(CultureInfo.InvariantCulture) + '*'));
			save_string = (save_string + (offset.y.ToString(CultureInfo.InvariantCulture) + '*'));
			// Enum and bool values are written by ToString, giving member names and "True" or
			// "False", the forms z_load_from_string compares against.
			save_string = (save_string + (screen_side + "*"));
			save_string = (save_string + (color_text.r.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_text.g.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_text.b.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_text.a.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (size_text + "*"));
			save_string = (save_string + (text_alignment + "*"));
			save_string = (save_string + (text_offset.x.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (text_offset.y.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_shadow_text.r.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_shadow_text.g.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_shadow_text.b.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (color_shadow_text.a.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (rotate_effect + "*"));
			save_string = (save_string + (scale_effect + "*"));
			save_string = (save_string + (alpha_effect + "*"));
			save_string = (save_string + (move_effect + "*"));
			save_string = (save_string + (twitching_effect + "*"));
			save_string = (save_string + (start_by_offset + "*"));
			save_string = (save_string + (mask_size.x.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (mask_size.y.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (shadow_offset.x.ToString(CultureInfo.InvariantCulture) + "*"));
			save_string = (save_string + (shadow_offset.y.ToString(CultureInfo.InvariantCulture) + "*"));
			// The styles are refreshed every frame here so inspector changes show at once;
			// z_load_from_string does the same setup once.
			font_base.font = font;
			font_base.alignment = text_alignment;
			font_base.normal.textColor = color_text;
			font_base.fontSize = size_text;
			font_base.contentOffset = text_offset;
			font_shadow.fontSize = size_text;
			font_shadow.font = font;
			// The shadow lands at text_offset plus shadow_offset, for example 2 pixels right and
			// down.
			font_shadow.contentOffset = new Vector2(text_offset.x + shadow_offset.x, text_offset.y + shadow_offset.y);
			font_shadow.alignment = text_alignment;
			font_shadow.normal.textColor = color_shadow_text;
		}

		if (Time.timeScale == 0)
		{
			z_process_anim();
		}

		// For the first 100 Update calls the text pivot is recomputed every frame so it follows
		// the slide-in; after that, every 20th call.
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
	/// Places the text scaling pivot at the point of the rectangle named by text_alignment, moved
	/// by first_offset, so scaled text keeps that edge or corner fixed. A value of 1 forces the
	/// recompute, otherwise it happens every 20th call.
	/// </summary>
	public virtual void z_text_position_calc(int value)
	{
		text_rel++;
		if ((text_rel == 20 || value == 1))
		{
			text_rel = 0;
			if (text_alignment == TextAnchor.MiddleCenter)
			{
				coord_for_scale.x = ((x + first_offset.x) + half_width);
				coord_for_scale.y = ((y + first_offset.y) + half_height);
			}

			if (text_alignment == TextAnchor.UpperLeft)
			{
				coord_for_scale.x = (x + first_offset.x);
				coord_for_scale.y = (y + first_offset.y);
			}

			if (text_alignment == TextAnchor.UpperRight)
			{
				coord_for_scale.x = ((x + first_offset.x) + width);
				coord_for_scale.y = (y + first_offset.y);
			}

			if (text_alignment == TextAnchor.UpperCenter)
			{
				coord_for_scale.x = ((x + first_offset.x) + half_width);
				coord_for_scale.y = (y + first_offset.y);
			}

			if (text_alignment == TextAnchor.MiddleLeft)
			{
				coord_for_scale.x = (x + first_offset.x);
				coord_for_scale.y = ((y + first_offset.y) + half_height);
			}

			if (text_alignment == TextAnchor.MiddleRight)
			{
				coord_for_scale.x = ((x + first_offset.x) + width);
				coord_for_scale.y = ((y + first_offset.y) + half_height);
			}

			if (text_alignment == TextAnchor.LowerRight)
			{
				coord_for_scale.x = ((x + first_offset.x) + width);
				coord_for_scale.y = ((y + first_offset.y) + height);
			}

			if (text_alignment == TextAnchor.LowerLeft)
			{
				coord_for_scale.x = (x + first_offset.x);
				coord_for_scale.y = ((y + first_offset.y) + height);
			}

			if (text_alignment == TextAnchor.LowerCenter)
			{
				coord_for_scale.x = ((x + first_offset.x) + half_width);
				coord_for_scale.y = ((y + first_offset.y) + height);
			}
		}
	}
	
	/// <summary>
	/// One animation step: it waits until step reaches 10 times vertical_number, then advances draw
	/// and eases each start effect toward rest.
	/// </summary>
	public virtual void z_process_anim()
	{
		step++;
		if (step >= (10 * vertical_number))
		{
			if (draw < 2)
			{
				draw++;
			}

			if ((angle_eff > 0.1f))
			{
				// Loses a tenth per step: 1000, 900, 810 and so on, dropping under 0.1 after 88
				// steps.
				angle_eff = (angle_eff - ((angle_eff - 0) / 10));
			}

			if ((scale_eff > 1))
			{
				// Loses a thirtieth per step: from 2 it reaches 1 or below after 21 steps, after
				// which OnGUI skips the scaling.
				scale_eff = (scale_eff - ((scale_eff - 0) / 30));
			}

			if ((alpha < 1))
			{
				// From 0 it passes 1 after 67 steps (0.015 × 67 = 1.005).
				alpha = (alpha + 0.015f);
			}

			// Keeps 14/15 each step, so the slide-in slows as it nears the resting position.
			first_offset.x = (first_offset.x - (first_offset.x / 15));
			first_offset.y = (first_offset.y - (first_offset.y / 15));
			// Sways only while scale is exactly 1.05 (hovered, not pressed); twitch_angle swings
			// between -2 and 2 degrees as twitch_phase grows 0.5 radians per step.
			if (twitching_effect == true)
			{
				if (scale == 1.05f)
				{
					twitch_phase = (twitch_phase + 0.5f);
					twitch_angle = (Mathf.Cos(twitch_phase) * 2);
				}
				else
				{
					twitch_angle = 0;
				}
			}
		}
	}
	
	/// <summary>
	/// Splits value on '*' into loaded_string and applies the fields in order. A trailing piece
	/// with no '*' after it is dropped, more than 30 fields run past the array, and float.Parse
	/// throws on a missing or non-numeric field.
	/// </summary>
	public virtual void z_load_from_string(string value)
	{
		string field_text = null;
		string curr_char = null;
		int field_index = 0;
		cycle = 0;
		while (cycle < value.Length)
		{
			curr_char = value.Substring(cycle, 1);
			if (!(curr_char == "*"))
			{
				field_text = (field_text + curr_char);
			}
			else
			{
				loaded_string[field_index] = field_text;
				field_text = string.Empty;
				field_index++;
			}

			cycle++;
		}

		// Sizes are rounded up to whole units.
		base_size.x = Mathf.Ceil(float.Parse(loaded_string[0], CultureInfo.InvariantCulture));
		base_size.y = Mathf.Ceil(float.Parse(loaded_string[1], CultureInfo.InvariantCulture));
		offset.x = float.Parse(loaded_string[2], CultureInfo.InvariantCulture);
		offset.y = float.Parse(loaded_string[3], CultureInfo.InvariantCulture);
		// An anchor name that matches none of these leaves screen_side unchanged.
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

		color_text.r = float.Parse(loaded_string[5], CultureInfo.InvariantCulture);
		color_text.g = float.Parse(loaded_string[6], CultureInfo.InvariantCulture);
		color_text.b = float.Parse(loaded_string[7], CultureInfo.InvariantCulture);
		color_text.a = float.Parse(loaded_string[8], CultureInfo.InvariantCulture);
		// Parsed as a float and truncated, so "25.7" gives 25.
		size_text = (int)float.Parse(loaded_string[9], CultureInfo.InvariantCulture);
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

		text_offset.x = float.Parse(loaded_string[11], CultureInfo.InvariantCulture);
		text_offset.y = float.Parse(loaded_string[12], CultureInfo.InvariantCulture);
		color_shadow_text.r = float.Parse(loaded_string[13], CultureInfo.InvariantCulture);
		color_shadow_text.g = float.Parse(loaded_string[14], CultureInfo.InvariantCulture);
		color_shadow_text.b = float.Parse(loaded_string[15], CultureInfo.InvariantCulture);
		color_shadow_text.a = float.Parse(loaded_string[16], CultureInfo.InvariantCulture);
		// All flags are cleared first; only the exact text "True" turns one back on.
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

		// Without start_by_offset, step is preset past the row delay: vertical_number 2 gives 39,
		// already beyond the threshold of 20. For row 0, -2 means draw first rises on the second
		// step.
		if (loaded_string[22] == "True")
		{
			start_by_offset = true;
		}
		else
		{
			step = ((20 * vertical_number) - 1);
			if (vertical_number == 0)
			{
				step = -2;
			}
		}

		mask_size.x = float.Parse(loaded_string[23], CultureInfo.InvariantCulture);
		mask_size.y = float.Parse(loaded_string[24], CultureInfo.InvariantCulture);
		shadow_offset.x = float.Parse(loaded_string[25], CultureInfo.InvariantCulture);
		shadow_offset.y = float.Parse(loaded_string[26], CultureInfo.InvariantCulture);
		// Matching the anchor here stops z_button_process from treating it as changed and wiping
		// the loaded offset.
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
		// Move effect start points: left anchors start off the left edge, right anchors off the
		// right, centre and lower-centre from below, top anchors above; z_process_anim then
		// shrinks first_offset to slide the element in.
		if (move_effect == true)
		{
			if ((screen_side == TextAnchor.LowerLeft || screen_side == TextAnchor.MiddleLeft))
			{
				first_offset.x = (-(offset.x + base_size.x) * abs_size);
			}

			if ((screen_side == TextAnchor.LowerRight || screen_side == TextAnchor.MiddleRight))
			{
				first_offset.x = ((Mathf.Abs(offset.x) + base_size.x) * abs_size);
			}

			if ((screen_side == TextAnchor.LowerCenter || screen_side == TextAnchor.MiddleCenter))
			{
				first_offset.y = (Screen.height + offset.y * abs_size);
			}

			if ((((screen_side == TextAnchor.UpperLeft || screen_side == TextAnchor.UpperCenter)) || screen_side == TextAnchor.UpperRight))
			{
				first_offset.y = (-(offset.y + base_size.y) * abs_size);
				first_offset.y = (first_offset.y - (height * vertical_number));
			}
		}

		z_text_position_calc(1);
		button_image = image1;
	}
	
	public void OnGUI()
	{
		// Higher depth draws behind OnGUI calls with lower depth.
		GUI.depth = 1000;
		// Drawn only once the intro has advanced draw to 2 and while ticks remain.
		if (draw == 2 && boss_time > 0)
		{
			if (alpha > 0)
			{
				GUI.color = new Color(1, 1, 1, alpha);
			}

			// These rotations and scales build up in GUI.matrix for the rest of this call, so each
			// one also affects everything drawn after it; all pivot on the rectangle's centre.
			if (twitch_angle != 0)
			{
				GUIUtility.RotateAroundPivot(twitch_angle, new Vector2((x + half_width), (y + half_height)));
			}

			if ((angle_eff > 0.1f))
			{
				GUIUtility.RotateAroundPivot(-angle_eff, new Vector2((x + half_width), (y + half_height)));
			}

			if ((scale_eff > 1))
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale_eff, scale_eff), new Vector2((x + half_width), (y + half_height)));
			}

			if ((button_image != null))
			{
				GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2((x + half_width), (y + half_height)));
				GUI.DrawTexture(new Rect((x + first_offset.x), (y + first_offset.y), width, height), button_image);
			}

			if (textline != string.Empty)
			{
				// ref_height is a float, so this is real division: 1080 / 800 scales the text by
				// 1.35.
				GUIUtility.ScaleAroundPivot(new Vector2((Screen.height / ref_height), (Screen.height / ref_height)), coord_for_scale);
				// Shadow first, so the base label is painted over it.
				GUI.Label(new Rect((x + first_offset.x), (y + first_offset.y), width, height), textline, font_shadow);
				GUI.Label(new Rect((x + first_offset.x), (y + first_offset.y), width, height), textline, font_base);
			}
		}
	}
	
	/// <summary>
	/// Sets a 300 by 100 default at (100, 100) and overwrites any inspector base_size, so a custom
	/// size comes back only through save_string. The font falls back to the arial_black resource.
	/// </summary>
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
		if (font == null)
		{
			font = (Font)Resources.Load("arial_black");
		}
	}
}
