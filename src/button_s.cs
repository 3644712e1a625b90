/*
 * Draws one immediate-mode GUI button with text. Its position comes from a screen anchor plus an
 * offset, in units scaled by screen height/800, so the layout keeps its proportions at any
 * resolution. Update rebuilds the rectangle and handles hover and press. In the Windows editor,
 * right-drag moves the button and middle-drag resizes it, and the layout is written into
 * save_string; the first Update reads save_string back instead. FixedUpdate drives the entry
 * animations, or Update does while time is stopped, and OnGUI draws only once draw reaches 2.
 * press is the hook called on a click.
 */
using System.Globalization;
using UnityEngine;

[System.Serializable]
public class button_s : MonoBehaviour
{
	int cycle;
	/// <summary>
	/// This is the texture OnGUI draws: image1 when the cursor is away, image2 on hover and image3
	/// while pressed, but only when those textures are set.
	/// </summary>
	Texture2D button_image;
	public Texture2D image1;
	public Texture2D image2;
	public Texture2D image3;
	 /// <summary>
	 /// These hold the distance of the cursor from the button centre on each axis, compared with
	 /// the half size for hover.
	 /// </summary>
	 float coord_x ;
	  float coord_y ;
	
	float x;
	 float y ;
	
	float width;
	float height;
	float base_x;
	float base_y;
	/// <summary>
	/// Size in reference units at 800 pixels of screen height; init sets 300 by 100, but loading
	/// save_string replaces it.
	/// </summary>
	public float base_width=0;
	public float base_height;
	float half_width;
	float half_height;
	/// <summary>
	/// 1 at rest, 1.05 on hover and 1.1 while pressed; the twitch effect tests for exactly 1.05f.
	/// </summary>
	float scale=1;
	
	/// <summary>
	/// Set by an edit drag so the hover branch runs again on the next frame, even if the cursor has
	/// already left the rectangle.
	/// </summary>
	bool resize;
	
	float mouse_x;
	float mouse_y;
	
	/// <summary>
	/// Screen height over 800; for example, 1080 pixels gives 1.35, so a base_width of 300 draws
	/// 405 pixels wide.
	/// </summary>
	float abs_size;
	
	bool x_to_centr;
	bool x_to_left;
	bool x_to_right;
	bool y_to_centr;
	bool y_to_top;
	bool y_to_bottom;
	
	/// <summary>
	/// Distance from the anchor point, in reference units; it resets whenever screen_side changes.
	/// </summary>
	public  Vector2 offset;
	public TextAnchor screen_side;
	/// <summary>
	/// This is the last anchor applied; when it differs from screen_side, Update resets offset.
	/// </summary>
	TextAnchor pre_screen_side;
		public bool button =true;
		public GUIStyle font;
		public GUIStyle font_shadow;
	
		public string[] text;
	
		string textline;
		
		float ref_height=500;
		/// <summary>
		/// These shift the button by whole heights or widths to stack rows; vertical_number also
		/// delays the entry animation, and a non-zero value blocks editing.
		/// </summary>
		public int vertical_number;
		public int horizontal_number;
		
		/// <summary>
		/// Holds 23 fields, each ending in '*', in the order load_from_string reads them.
		/// </summary>
		public string save_string;
		string[] loaded_string=new string[30];

		/// <summary>
		/// Zero until the first Update has loaded save_string.
		/// </summary>
		int one_load;
	
		public bool rotate_effect;
		public bool scale_effect;
		public bool alpha_effect;
		public bool move_effect;
		public bool twitching_effect;
		public bool start_by_offset;

	/// <summary>
	/// Entry rotation in degrees, which decays toward 0; it starts at 0 when rotate_effect is off.
	/// </summary>
	float angle_eff=1000;
	float twitch_phase;
	float twitch_angle;

	/// <summary>
	/// Entry scale factor, which shrinks from 2 toward 1; it starts at 1 when scale_effect is off.
	/// </summary>
	float scale_eff=2;

	/// <summary>
	/// Starts at 0 and fades in only when alpha_effect is on; otherwise the first Update sets it to
	/// 1.
	/// </summary>
	float alpha;

	/// <summary>
	/// Pixel shift of the drawn button for the slide-in, which shrinks toward zero.
	/// </summary>
	Vector2 first_offset;
	
	/// <summary>
	/// step counts animation ticks; draw runs from 0 to 2 and gates both drawing and clicks.
	/// </summary>
	int step;
	int draw;
	
	public button_s () {
		scale=1;button =true;ref_height=500;loaded_string=new string[30];angle_eff=1000;scale_eff=2;
	}

	public virtual void Start ()
	{
		init();
	}

	public virtual  void press ()
	{
	// этот метод нужно перекрывать в дочернем классе по необходимости
	print("press "+gameObject.name);
	}

	public virtual void Update ()
	{
		// The anchor flags are rebuilt every frame; each of the nine TextAnchor values sets
		// exactly one x flag and one y flag.
		x_to_centr=false;
		x_to_left=false;
		x_to_right=false;
		y_to_centr=false;
		y_to_top=false;
		y_to_bottom=false;
		// All pixel sizes come from base sizes times abs_size.
		abs_size=Screen.height/800f;
		width=base_width*abs_size;
		height=base_height*abs_size;
		half_width=width*0.5f;
		half_height=height*0.5f;
		// On an anchor change, offset is reset so the button stays inside the screen: right
		// anchors move it left by the width, and bottom anchors move it up by the height.
		if (pre_screen_side!=screen_side)
			{
			offset=Vector2.zero;
			pre_screen_side=screen_side;
			if (pre_screen_side==TextAnchor.LowerRight){
				 				offset.x-=width/abs_size;
								offset.y-=height/abs_size;
			}
			if (pre_screen_side==TextAnchor.UpperRight||pre_screen_side==TextAnchor.MiddleRight) offset.x-=width/abs_size;
			
			if (pre_screen_side==TextAnchor.LowerLeft||pre_screen_side==TextAnchor.LowerCenter) offset.y-=height/abs_size;
			}
		
		if (screen_side==TextAnchor.MiddleCenter) {y_to_centr=true;x_to_centr=true;}
		if (screen_side==TextAnchor.UpperLeft) {y_to_top=true;x_to_left=true;}
		if (screen_side==TextAnchor.LowerRight) {y_to_bottom=true;x_to_right=true;}
		if (screen_side==TextAnchor.UpperCenter) {y_to_top=true;x_to_centr=true;}
		if (screen_side==TextAnchor.UpperRight) {y_to_top=true;x_to_right=true;}
		if (screen_side==TextAnchor.MiddleLeft) {y_to_centr=true;x_to_left=true;}
		if (screen_side==TextAnchor.MiddleRight) {y_to_centr=true;x_to_right=true;}
		if (screen_side==TextAnchor.LowerLeft) {y_to_bottom=true;x_to_left=true;}
		if (screen_side==TextAnchor.LowerCenter) {y_to_bottom=true;x_to_centr=true;}
		
		//------x-------
		if (x_to_centr) {x=Screen.width/2-half_width;x+=offset.x*abs_size;}
		if (x_to_left) {x=0;x+=offset.x*abs_size;}
		// Right and bottom anchors start at the far screen edge without subtracting the size, so
		// their offsets are normally negative.
		if (x_to_right) {x=Screen.width;x+=offset.x*abs_size;}

		//------y-------		
		if (y_to_centr) {y=Screen.height/2-half_height;y+=offset.y*abs_size;}
		if (y_to_top) {y=0;y+=offset.y*abs_size;}
		if (y_to_bottom) {y=Screen.height;y+=offset.y*abs_size;}
		// Stacked rows: for example, vertical_number 2 places the button two heights below its
		// anchored spot.
		y+=height*vertical_number;
		x+=width*horizontal_number;
			{
			mouse_x=Input.mousePosition.x;
			// GUI y grows downward while Input.mousePosition y grows upward, so the value is
			// flipped to GUI space.
			mouse_y=Screen.height -Input.mousePosition.y;
			}
		coord_x=Mathf.Abs(mouse_x-(x+half_width));
		coord_y=Mathf.Abs(mouse_y-(y+half_height));
		
		
		// Hover means the cursor lies within half the size of the centre on both axes; resize
		// forces this branch for one frame after an edit.
		if ((coord_x<half_width&&coord_y<half_height)||resize)
				{
				resize = false;
					if (button){
					scale=1.05f;
						    if (image2!=null)	button_image=image2;
								if ((Input.GetMouseButton (0))) {
								scale=1.1f;
								if (image3!=null) button_image=image3;
								}
							// Clicks count only after the first animation tick has raised draw
							// above 0.
							if ((Input.GetMouseButtonDown (0))&&draw!=0)
									{
									press();
									}
					}
					//------------------ РЕЖИМ РЕДАКТИРОВАНИЯ-----------------------------------
				if (Application.platform==RuntimePlatform.WindowsEditor)
				{	   
						// Right button drag moves the button and middle button drag resizes it,
						// and only in the Windows editor.
						if ((Input.GetMouseButton (1)||Input.GetMouseButton (2)))						
						{
							// Stacked buttons take their position from their index, so they can't
							// be dragged.
							if (vertical_number!=0||horizontal_number!=0) print("Edit not allowed! Used horizontal or Vertical offset.");
								else
				{								
							
						if (Input.GetMouseButton (1)){
									scale=1;
									// Each branch inverts the placement formula so the button
									// centre lands on the cursor; for example, with a left anchor,
									// mouse at 500, half_width 150 and abs_size 1, offset.x is
									// 350, x is 350 and the centre is 500.
									resize=true;
											//------x-------
									if (x_to_centr) offset.x=(mouse_x-(Screen.width/2))/abs_size;
									if (x_to_left) offset.x=(mouse_x-half_width)/abs_size;
									if (x_to_right) offset.x=(mouse_x-Screen.width-half_width)/abs_size;
											//------y-------
									if (y_to_centr) offset.y=(mouse_y-(Screen.height/2))/abs_size;
									if (y_to_top) offset.y=(mouse_y-half_height)/abs_size;
									if (y_to_bottom) offset.y=(mouse_y-Screen.height-half_height)/abs_size;
									
									}
							 if (Input.GetMouseButton (2)){
									scale=1;
									// The top-left corner stays fixed and the bottom-right corner
									// follows the cursor.
									base_width=(mouse_x-x)/abs_size;
									base_height=(mouse_y-y)/abs_size;
									resize=true;
									}
						
				}
						}				
						
						}
				}
				else {
						// Cursor away: back to normal scale and image1.
						scale=1;
						button_image=image1;
						}
		// Joins the text lines with a newline after each one, the last included.
		textline=string.Empty;
		for (cycle=0;cycle<text.Length;cycle++)
			{
			textline+=text[cycle]+"\n";
			}
			
			// The first Update loads the saved layout, if any, over init's defaults; effects that
			// are off are set to their final state so they never animate.
			if (one_load==0)
			{
			one_load=1;
			
			if (save_string!=string.Empty) load_from_string(save_string);
			
			if (!rotate_effect) angle_eff=0;
			if (!scale_effect) scale_eff=1;
			if (!alpha_effect) alpha=1;
			}
		
				if (Application.platform==RuntimePlatform.WindowsEditor)
				{
				// In the editor, save_string is rebuilt every frame from live values; the field
				// order must match the indices load_from_string reads.
				save_string=string.Empty;
				save_string+=base_width.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=base_height.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=offset.x.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=offset.y.ToString(CultureInfo.InvariantCulture)+"*";
				// The anchor is written as its enum name, which load_from_string compares as text.
				save_string+=screen_side+"*";
				
				save_string+=font.normal.textColor.r.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font.normal.textColor.g.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font.normal.textColor.b.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font.normal.textColor.a.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font.fontSize+"*";			
				save_string+=font.alignment+"*";
				save_string+=font.contentOffset.x.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font.contentOffset.y.ToString(CultureInfo.InvariantCulture)+"*";
				//shadow
				save_string+=font_shadow.normal.textColor.r.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font_shadow.normal.textColor.g.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font_shadow.normal.textColor.b.ToString(CultureInfo.InvariantCulture)+"*";
				save_string+=font_shadow.normal.textColor.a.ToString(CultureInfo.InvariantCulture)+"*";
			
			// Booleans are written as True or False, and on load only the exact text True switches
			// an effect on.
			save_string+=rotate_effect+"*";
			
			save_string+=scale_effect+"*";
			save_string+=alpha_effect+"*";
			save_string+=move_effect+"*";
			save_string+=twitching_effect+"*";
			save_string+=start_by_offset+"*";
				}

			// FixedUpdate is not called while Time.timeScale is 0, so Update drives the animation
			// then, at frame rate.
			if (Time.timeScale==0) process_anim();
	}

	public virtual void FixedUpdate ()
	{
		process_anim();
	}

	public virtual  void process_anim ()
	{
		
		// A row starts animating once step reaches 10 times vertical_number; for example, row 3
		// waits 30 ticks unless load_from_string set step ahead.
		step+=1;
			
			if (step>=10*vertical_number)
				{
				// draw goes 0, 1, 2: clicks work from the first active tick, and drawing starts
				// from the second.
				if (draw<2) draw+=1;
				// Loses a tenth each tick (1000, 900, 810 and so on) and stops after about 88
				// ticks, once it reaches 0.1 or less.
				if (angle_eff>0.1f) angle_eff-=(angle_eff-0)/(10);
// Loses 1/30 of its whole value each tick (2, 1.933 and so on) and stops after about 21 ticks,
// once it reaches 1 or less.
if (scale_eff>1) scale_eff-=(scale_eff-0)/(30);
				// At 0.015 a tick, a full fade-in takes about 67 ticks.
				if (alpha<1) alpha+=0.015f;

				// Shrinks by 1/15 each tick; for example, 300, 280, 261.3.
				first_offset.x-=first_offset.x/15;
				first_offset.y-=first_offset.y/15;

	// Twitch only while hovered and not pressed: twitch_angle swings between -2 and 2 degrees as
	// twitch_phase steps 0.5 radians.
	if (twitching_effect)
				if (scale==1.05f)
					{twitch_phase+=0.5f;
					twitch_angle=Mathf.Cos(twitch_phase)*2;}
					else twitch_angle=0;
				}
	}

	public virtual  void load_from_string (string value)
	{
	string field_text=null;
	string curr_char=null;
	int field_index=0;
		// Splits the text on '*' into loaded_string; any text after the last '*' is dropped, a
		// missing field leaves null for float.Parse to throw on, and more than 30 fields overflow
		// the array.
		for (cycle=0;cycle<value.Length;cycle++)
		{
		curr_char=value.Substring(cycle,1);
			if (curr_char!="*") field_text+=curr_char; else
			{
				loaded_string[field_index]=field_text;
				field_text=string.Empty;
				field_index+=1;
			}
		}
		// Sizes are rounded up to whole units, while offsets keep their fractions.
		base_width=Mathf.Ceil(float.Parse(loaded_string[0], CultureInfo.InvariantCulture));
		base_height=Mathf.Ceil(float.Parse(loaded_string[1], CultureInfo.InvariantCulture));
		offset.x=float.Parse(loaded_string[2], CultureInfo.InvariantCulture);
		offset.y=float.Parse(loaded_string[3], CultureInfo.InvariantCulture);
		
		// A name that matches none of these leaves screen_side unchanged.
		if (loaded_string[4]=="MiddleCenter") screen_side=TextAnchor.MiddleCenter;
		if (loaded_string[4]=="MiddleLeft") screen_side=TextAnchor.MiddleLeft;
		if (loaded_string[4]=="MiddleRight") screen_side=TextAnchor.MiddleRight;
		if (loaded_string[4]=="LowerCenter") screen_side=TextAnchor.LowerCenter;
		if (loaded_string[4]=="LowerLeft") screen_side=TextAnchor.LowerLeft;
		if (loaded_string[4]=="LowerRight") screen_side=TextAnchor.LowerRight;
		if (loaded_string[4]=="UpperCenter") screen_side=TextAnchor.UpperCenter;
		if (loaded_string[4]=="UpperLeft") screen_side=TextAnchor.UpperLeft;
		if (loaded_string[4]=="UpperRight") screen_side=TextAnchor.UpperRight;
		// textColor returns a Color struct, so a copy is changed one channel at a time and
		// assigned back.
		var font_normal_txcolor=font.normal.textColor;
		font_normal_txcolor.r=float.Parse(loaded_string[5], CultureInfo.InvariantCulture);
		font.normal.textColor = font_normal_txcolor;
		
		font_normal_txcolor.g=float.Parse(loaded_string[6], CultureInfo.InvariantCulture);
		font.normal.textColor = font_normal_txcolor;
		
		font_normal_txcolor.b=float.Parse(loaded_string[7], CultureInfo.InvariantCulture);
		font.normal.textColor = font_normal_txcolor;
		
		font_normal_txcolor.a=float.Parse(loaded_string[8], CultureInfo.InvariantCulture);
		font.normal.textColor = font_normal_txcolor;
		 
		// fontSize is parsed as a float and then truncated to an int.
		font.fontSize=(int)float.Parse(loaded_string[9], CultureInfo.InvariantCulture);
		
		if (loaded_string[10]=="MiddleCenter") font.alignment=TextAnchor.MiddleCenter;
		if (loaded_string[10]=="MiddleLeft") font.alignment=TextAnchor.MiddleLeft;
		if (loaded_string[10]=="MiddleRight") font.alignment=TextAnchor.MiddleRight;
		if (loaded_string[10]=="LowerCenter") font.alignment=TextAnchor.LowerCenter;
		if (loaded_string[10]=="LowerLeft") font.alignment=TextAnchor.LowerLeft;
		if (loaded_string[10]=="LowerRight") font.alignment=TextAnchor.LowerRight;
		
		if (loaded_string[10]=="UpperCenter") font.alignment=TextAnchor.UpperCenter;
		if (loaded_string[10]=="UpperLeft") font.alignment=TextAnchor.UpperLeft;
		if (loaded_string[10]=="UpperRight") font.alignment=TextAnchor.UpperRight;
		
		var font_offset=font.contentOffset;
		font_offset.x=float.Parse(loaded_string[11], CultureInfo.InvariantCulture);
		font.contentOffset=font_offset;
		
		font_offset.y=float.Parse(loaded_string[12], CultureInfo.InvariantCulture);
		font.contentOffset=font_offset;
		//shadow
		var shadow_normal_txcolor=font_shadow.normal.textColor;
		shadow_normal_txcolor.r=float.Parse(loaded_string[13], CultureInfo.InvariantCulture);
		font_shadow.normal.textColor = shadow_normal_txcolor;
		
		shadow_normal_txcolor.g=float.Parse(loaded_string[14], CultureInfo.InvariantCulture);
		font_shadow.normal.textColor = shadow_normal_txcolor;
		
		shadow_normal_txcolor.b=float.Parse(loaded_string[15], CultureInfo.InvariantCulture);
		font_shadow.normal.textColor = shadow_normal_txcolor;
		
		shadow_normal_txcolor.a=float.Parse(loaded_string[16], CultureInfo.InvariantCulture);
		font_shadow.normal.textColor = shadow_normal_txcolor;
		
		// All flags are cleared first, so any text other than True leaves an effect off.
		rotate_effect=false;
		scale_effect=false;
		 alpha_effect=false;
		move_effect=false;
		twitching_effect=false;
		start_by_offset=false;
		if (loaded_string[17]=="True") rotate_effect=true;
		if (loaded_string[18]=="True") scale_effect=true;
		if (loaded_string[19]=="True") alpha_effect=true;
		if (loaded_string[20]=="True") move_effect=true;
		if (loaded_string[21]=="True") twitching_effect=true;
		if (loaded_string[22]=="True") start_by_offset=true;
			else 
		{
		// Without start_by_offset, step is preset past the row's 10*vertical_number threshold, so
		// every row starts on its first tick; row 0 gets -2, which gives two idle ticks.
		step=20*vertical_number-1;
		if (vertical_number==0) step=-2;
		}
		// Syncing pre_screen_side keeps the next Update from treating the loaded anchor as a
		// change and wiping the loaded offset.
		pre_screen_side=screen_side;
		// The shadow copies size, font and alignment from font and sits 2 pixels right and 2
		// pixels down.
		font_shadow.fontSize=font.fontSize;
		font_shadow.font=font.font;
		
		font_shadow.contentOffset=new Vector2(font.contentOffset.x+2,font.contentOffset.y+2);
		
		
		
		font_shadow.alignment=font.alignment;
		
		// Slide-in start: left anchors begin further left, right anchors further right, centre and
		// lower anchors one screen height lower, and upper anchors above the screen, stacked rows
		// included.
		if (move_effect)
			{
				if (screen_side==TextAnchor.LowerLeft||screen_side==TextAnchor.MiddleLeft) first_offset.x=-(offset.x+base_width)*abs_size;
				if (screen_side==TextAnchor.LowerRight||screen_side==TextAnchor.MiddleRight) first_offset.x=(Mathf.Abs(offset.x)+base_width)*abs_size;
				if (screen_side==TextAnchor.LowerCenter||screen_side==TextAnchor.MiddleCenter) first_offset.y=Screen.height+offset.y*abs_size;
				if (screen_side==TextAnchor.UpperCenter||screen_side==TextAnchor.UpperLeft||screen_side==TextAnchor.UpperRight)
				{				first_offset.y=-(offset.y+base_height)*abs_size;
					first_offset.y-=height*vertical_number;
					}
			}
	}

	 public virtual void OnGUI ()
	{
		
		// Nothing is drawn until process_anim has ticked twice.
		if (draw==2)
		{					
		// A low depth draws these buttons above OnGUI content with higher depth.
		GUI.depth=-1000;
		if (alpha>0) GUI.color =new Color(1,1,1,alpha);
			// Rotations and scales build up on GUI.matrix in this order: twitch, entry rotation,
			// entry scale, hover scale and text scale; all pivot on the unshifted centre except
			// the text scale.
			if (twitch_angle!=0) GUIUtility.RotateAroundPivot(twitch_angle, new Vector2(x+half_width,y+half_height));
				
				if (angle_eff>0.1f) GUIUtility.RotateAroundPivot(-angle_eff, new Vector2(x+half_width,y+half_height));
				
					if (scale_eff>1) GUIUtility.ScaleAroundPivot(new Vector2(scale_eff,scale_eff), new Vector2(x+half_width,y+half_height));
				
					if (button_image!=null)
						{
							
							// The matrix is not restored, so the hover scale also applies to the
							// labels drawn after it.
							GUIUtility.ScaleAroundPivot(new Vector2(scale,scale), new Vector2(x+half_width,y+half_height));
				// first_offset moves only the drawn rectangle; the hover test in Update uses the
				// unshifted x and y.
				GUI.DrawTexture(new Rect(x+first_offset.x,y+first_offset.y,width,height),button_image);
						}
				// Text scales by Screen.height/500, for example 1.6 at 800 pixels; the shadow is
				// drawn first so the main text covers it.
				GUIUtility.ScaleAroundPivot(new Vector2(Screen.height/ref_height,Screen.height/ref_height), new Vector2(x+first_offset.x+half_width,y+first_offset.y+half_height));
			GUI.Label(new Rect(x+first_offset.x,y+first_offset.y,width,height),textline,font_shadow);
		GUI.Label(new Rect(x+first_offset.x,y+first_offset.y,width,height),textline,font);
		}
	}
	

	public virtual void init ()
	{
		// Placeholder layout of 300 by 100 at (100, 100); the first Update recomputes x and y and
		// loads the size from save_string.
		x=100;
		y=100;
		width=300;
		height=100;
		
		base_x=x;
		base_y=y;
		base_width=width;
		base_height=height;
	}
}
