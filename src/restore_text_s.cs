    /*
     * Draws an IMGUI text button, with optional images, at a screen anchor plus an offset that
     * scales with screen height, and fades it out and destroys it once no object named
     * restore_point(Clone) exists. Each frame Update calls z_button_process, which recomputes size
     * and position, handles hover, click and editor dragging, builds the text, loads save_string
     * once, and in the OSX editor rewrites save_string. FixedUpdate runs the intro animation in
     * z_process_anim and the fade. OnGUI draws only after that animation has raised draw to 2. The
     * fields x, y, width, height, first_offset, alpha and the angle and scale values carry state
     * from those methods into OnGUI.
     */
    using System.Globalization;
    using UnityEngine;

[System.Serializable]
public class restore_text_s : MonoBehaviour
{
    [Header("Image Settings")]
    public Texture2D image1;
    public Texture2D image2;
    public Texture2D image3;
    /// <summary>
    /// Loop index shared by the text-building loop and the parser in z_load_from_string.
    /// </summary>
    int cycle;
    Texture2D button_image;
    float coord_x;
    float coord_y;
    float x;
    float y;
    float width;
    float height;
    float base_x;
    float base_y;
    /// <summary>
    /// Button size in reference units for an 800-pixel-tall screen; z_button_process multiplies it
    /// by abs_size to get pixels.
    /// </summary>
    public Vector2 base_size;
    float half_width;
    float half_height;
    float scale = 1;
    bool resize;
    float mouse_x;
    float mouse_y;
    float abs_size;
    bool x_to_centr;
    bool x_to_left;
    bool x_to_right;
    bool y_to_centr;
    bool y_to_top;
    bool y_to_bottom;
    /// <summary>
    /// Position relative to the anchor chosen by screen_side, in the same reference units as
    /// base_size.
    /// </summary>
    public Vector2 offset;
    public TextAnchor screen_side = TextAnchor.MiddleCenter;
    /// <summary>
    /// Last anchor that was applied; when it differs from screen_side, z_button_process resets
    /// offset for the new side.
    /// </summary>
    TextAnchor pre_screen_side;
    /// <summary>
    /// Shifts the button down by whole button heights, delays its intro by 10 fixed steps per unit,
    /// and while nonzero blocks mouse editing.
    /// </summary>
    public int vertical_number;
    public int horizontal_number;

    public bool button = true;

    /// <summary>
    /// Hit area as a fraction of the half-size on each axis; (1,1) makes the whole rectangle
    /// clickable.
    /// </summary>
    public Vector2 mask_size = new Vector2(1, 1);


    [Header("Text Settings")]
    public string one_string;
    public string[] text;
    [HideInInspector]
    public GUIStyle font_shadow;
    [HideInInspector]
    public GUIStyle font_base;
    string textline;
    /// <summary>
    /// Divisor for text scaling in OnGUI: the scale is Screen.height / 500, so on a 1000-pixel-tall
    /// screen text is drawn at twice size_text.
    /// </summary>
    float ref_height=500;

    /// <summary>
    /// Holds the fields split out of save_string; z_load_from_string reads entries 0 to 26.
    /// </summary>
    string[] loaded_string = new string[30];
    int one_load;
    /// <summary>
    /// Intro rotation in degrees, which decays each animation step; it starts at 0 when
    /// rotate_effect is off.
    /// </summary>
    float angle_eff = 1000;
    float twitch_phase;
    float twitch_angle;
    /// <summary>
    /// Intro scale, starting at 2 and decaying toward 1; it is set to 1 when scale_effect is off.
    /// </summary>
    float scale_eff = 2;
    float alpha;
    /// <summary>
    /// Intro slide offset in pixels, added to the drawn rectangle and shrunk toward zero by
    /// z_process_anim.
    /// </summary>
    Vector2 first_offset;
    int step;
    /// <summary>
    /// Counts up to 2 once the intro delay has passed; clicks need it to be nonzero, and OnGUI
    /// draws only at 2.
    /// </summary>
    int draw;

    //только в редакторе
    public Font font;
    public Color color_text = new Color(1, 1, 1, 1);
    public Color color_shadow_text = new Color(0, 0, 0, 1);
    public int size_text = 25;
    public TextAnchor text_alignment = TextAnchor.MiddleCenter;
    public Vector2 text_offset;
    public Vector2 shadow_offset = new Vector2(2, 2);
    Vector2 coord_for_scale;

    [Header("Effect On Start")]
    public bool rotate_effect;
    public bool scale_effect;
    public bool alpha_effect;
    public bool move_effect;
    public bool twitching_effect;
    public bool start_by_offset;

    [Header("The Save String")]
    public string save_string;

    /// <summary>
    /// Call counter that limits z_text_position_calc to one recalculation in 20 calls, unless a
    /// recalculation is forced.
    /// </summary>
    int text_rel;
    /// <summary>
    /// Counts the first 100 frames, during which the text pivot is recalculated every frame.
    /// </summary>
    int step2;

    gg_s gg_s;
    /// <summary>
    /// Set to 1 by hide() or by a missing restore point; from then on FixedUpdate fades the button
    /// and finally destroys it.
    /// </summary>
    int start_hide;

    public virtual void Start()
    {
        // Needs an object named gg with a gg_s component in the scene; GameObject.Find returns
        // null otherwise, and the GetComponent call then throws.
        gg_s = (gg_s)GameObject.Find("gg").GetComponent("gg_s");
        // Sets the default rectangle and font; a non-empty save_string later replaces these values
        // on the first Update.
        z_init();
    }

    /// <summary>
    /// The base press response only logs the object name; overriding methods supply the real action
    /// and are called from z_button_process after a left click.
    /// </summary>
    public virtual void a_press()
    {
        print("press " + gameObject.name);
    }

    public virtual void Update()
    {
        z_button_process();
    }

    public virtual void FixedUpdate()
    {

        if (start_hide == 1)
        {
            // z_process_anim below still adds 0.015 while alpha is under 1, so the net fade is
            // 0.035 per step; from alpha 1 the object is destroyed after about 29 fixed steps.
            alpha -= 0.05f;
            if (alpha < 0)
            {
                Destroy(gameObject);
            }
        }

        //процесс анимации
        z_process_anim();

        // Searched by name every fixed step; as soon as no restore_point(Clone) object exists, the
        // fade starts.
        if (GameObject.Find("restore_point(Clone)") == null)
        {
            start_hide = 1;
        }

    }

    //обработка кнопки
    public virtual void z_button_process()
    {
       
        //определение где кнопка
        x_to_centr = false;
        x_to_left = false;
        x_to_right = false;

        y_to_centr = false;
        y_to_top = false;
        y_to_bottom = false;

        // Example: a 1600-pixel-tall screen gives abs_size 2, so a base_size of 300x100 becomes
        // 600x200 pixels.
        abs_size = Screen.height / 800f;
        width = base_size.x * abs_size;
        height = base_size.y * abs_size;

        half_width = width * 0.5f;
        half_height = height * 0.5f;

        //фикс при смене позиции
        if (pre_screen_side != screen_side)
        {
            // Right and bottom anchors place x or y at the screen edge itself, so the reset
            // subtracts one full width or height (base_size in reference units) to keep the button
            // on screen; LowerRight with a 300x100 base_size gives offset (-300,-100). On the
            // first frame pre_screen_side still holds the enum default UpperLeft, so any other
            // side zeroes the inspector offset here. Loading save_string later in the same frame
            // restores offset and syncs pre_screen_side.
            offset = Vector2.zero;
            pre_screen_side = screen_side;
            if (pre_screen_side == TextAnchor.LowerRight)
            {
                offset.x -= width / abs_size;
                offset.y -= height / abs_size;
            }
            if (pre_screen_side == TextAnchor.UpperRight || pre_screen_side == TextAnchor.MiddleRight)
            {
                offset.x -= width / abs_size;
            }
            if (pre_screen_side == TextAnchor.LowerLeft || pre_screen_side == TextAnchor.LowerCenter)
            {
                offset.y -= height / abs_size;
            }
        }

        // Each of the nine anchors sets exactly one horizontal and one vertical flag; all flags
        // were cleared above, so only the current side is used.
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

        //определение координат кнопки
        if (x_to_centr)
        {
            // Example: a 1280-pixel-wide screen and a 600-pixel-wide button give x = 640 - 300 =
            // 340, before the scaled offset is added.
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
            // The right anchor starts at the screen edge, so only a negative offset.x brings the
            // button on screen; the bottom anchor works the same way for y.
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

        // Stacks buttons in a grid by whole button sizes; vertical_number 2 moves the button down
        // by two heights.
        y += height * vertical_number;
        x += width * horizontal_number;

        mouse_x = Input.mousePosition.x;//0 1280

        // Input.mousePosition counts y from the bottom of the screen, while GUI rectangles count
        // from the top, so y is flipped to match x and y.
        mouse_y = Screen.height - Input.mousePosition.y;

        // Distance from the cursor to the button centre on each axis; the cursor is inside when
        // both distances are below the half-size scaled by mask_size.
        coord_x = Mathf.Abs(mouse_x - (x + half_width));
        coord_y = Mathf.Abs(mouse_y - (y + half_height));

       

        // The & binds tighter than ||, so resize alone keeps this branch active for one frame
        // after an editor drag, even if the cursor has left the button.
        if (coord_x < half_width * mask_size.x & coord_y < half_height * mask_size.y || resize)
        {
            resize = false;
            if (button)
            {
                // Hover draws at 1.05 and a held left button at 1.1; the twitch effect in
                // z_process_anim runs only at exactly 1.05, which means hover without a press.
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

                if (Input.GetMouseButtonDown(0))
                {
                    // Clicks made before the intro has started, while draw is still 0, are
                    // ignored.
                    if(draw != 0)
                    {
                        a_press();
                    }
                  
                }

            }

            //редактор
            if (Application.platform == RuntimePlatform.OSXEditor)
            {
                // Mouse editing works only when running in the OSX editor: the right button moves
                // the button and the middle button resizes it. It is refused when a grid number is
                // set, because that shift is not stored in offset.
                if (Input.GetMouseButton(1) || Input.GetMouseButton(2))
                {
                    if (vertical_number != 0 || horizontal_number != 0)
                    {
                        print("Edit not allowed! Used horizontal or Vertical offset.");
                    }
                    else
                    {
                        if (Input.GetMouseButton(1))
                        {
                            scale = 1;
                            resize = true;

                            if (x_to_centr)
                            {
                                // Each formula inverts the matching position formula so the button
                                // centre lands under the cursor; for a centred button on a
                                // 1280-pixel-wide screen with abs_size 1, the cursor at 740 gives
                                // offset.x 100 and therefore x = 340 - 300 + 100... more exactly x
                                // = 640 - half_width + 100, whose centre is 740.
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

                        if (Input.GetMouseButton(2))
                        {
                            scale = 1;
                            // The new size is the distance from the button's top-left corner to
                            // the cursor, in reference units; a cursor left of or above that
                            // corner gives a negative size.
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
           // Outside the hit area the button returns to normal scale and to the first image.
           scale = 1;
           button_image = image1;
        }
            
       
        // The text is rebuilt every frame: one_string followed by each text entry, each entry
        // ending in a newline.
        textline = one_string;
        for (cycle = 0; cycle < text.Length; cycle++)
        {
            textline += text[cycle] + "\n";
        }

        if (one_load == 0)
        {
            // This runs once, on the first Update rather than in Start, so that the GUIStyles set
            // in the Inspector are available when save_string is loaded.
            one_load = 1;
            if (save_string != string.Empty)
            {
                z_load_from_string(save_string);
            }

            // The effect flags may just have been set from save_string; disabled effects get their
            // end values, so z_process_anim and OnGUI skip them.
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



        //сохранить в текст
        if (Application.platform == RuntimePlatform.OSXEditor)
        {
            // In the OSX editor, save_string is rewritten every frame with 27 fields, each
            // followed by '*', in the exact order that z_load_from_string reads them, so the
            // inspector value can be copied and stored.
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

            // The styles are refreshed from the editor fields every frame so that inspector
            // changes show live.
            font_base.font = font;
            font_base.alignment = text_alignment;
            font_base.normal.textColor = color_text;
            font_base.fontSize = size_text;
            font_base.contentOffset = text_offset;
            font_shadow.fontSize = size_text;
            font_shadow.font = font;
            // The shadow is offset from the text by shadow_offset.
            font_shadow.contentOffset = new Vector2(text_offset.x + shadow_offset.x, text_offset.y + shadow_offset.y);
            font_shadow.alignment = text_alignment;
            font_shadow.normal.textColor = color_shadow_text;
        }

        //если пауза двигаем scale
        if (Time.timeScale == 0)
        {
            // FixedUpdate does not run while Time.timeScale is 0, so the intro animation advances
            // here once per frame instead.
            z_process_anim();
        }

        //высчитать так указанный пункт
        if (step2 < 100)
        {
            // During the first 100 frames every call forces a recalculation; after that
            // z_text_position_calc recalculates only on every 20th call.
            z_text_position_calc(1);
            step2 += 1;
        }
        else
        {
            z_text_position_calc(0);
        }
       
   
    }

    //отдельная функция для расчета координат (для размещения текста)
    public virtual void z_text_position_calc(int value)
    {
        // A value of 1 forces a recalculation and restarts the 20-call count. The result,
        // coord_for_scale, is the point of the button rectangle that matches text_alignment (for
        // example the top-right corner for UpperRight), shifted by first_offset. OnGUI scales the
        // text around this point, so scaled text stays attached to its aligned edge.
        text_rel += 1;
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

    public virtual void z_process_anim()
    {
        //процесс анимирования с задержкой
        step += 1;
        // A larger vertical_number delays the start: with vertical_number 3 the intro starts after
        // 30 fixed steps, so lower rows appear later.
        if (step >= 10 * (vertical_number))
        {

            if (draw < 2)
            {
                // draw reaches 2, and drawing begins, on the second step after the delay.
                draw += 1;
            }

            if (angle_eff > 0.1f)
            {
                // The angle loses a tenth of itself each step (1000, 900, 810 and so on) and stops
                // changing once it is at or below 0.1.
                angle_eff -= (angle_eff - 0) / 10;
            }

            if (scale_eff > 1)
            {
                // The scale loses a thirtieth of itself each step (2, then about 1.933) and stops
                // once it reaches 1 or less; OnGUI ignores any value of 1 or less.
                scale_eff -= (scale_eff - 0) / 30;
            }

            if (alpha < 1)
            {
                alpha += 0.015f;
            }

            // The slide offset loses a fifteenth of itself each step, so the button eases into
            // place without ever snapping to exactly zero.
            first_offset.x -= first_offset.x / 15;
            first_offset.y -= first_offset.y / 15;

            if (twitching_effect)
            {
               
                if (scale == 1.05f)
                {
                    // While the button is hovered, twitch_phase advances 0.5 radians per step, so
                    // twitch_angle swings between -2 and 2 degrees; otherwise the tilt is zero.
                    twitch_phase += 0.5f;
                    twitch_angle = Mathf.Cos(twitch_phase) * 2;
                }
                else
                {
                    twitch_angle = 0;
                }
            }


        }


    }

    //загрузка из строки
    public virtual void z_load_from_string(string value)
    {
       
        string field_text = null;
        string curr_char = null;
        int field_index = 0;

        // The string is scanned one character at a time. Each '*' stores the characters collected
        // so far as the next field, so text after the last '*' is dropped.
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
                field_index += 1;
            }

        }

        //раздел расшифровки


        base_size.x = Mathf.Ceil(float.Parse(loaded_string[0], CultureInfo.InvariantCulture));
        base_size.y = Mathf.Ceil(float.Parse(loaded_string[1], CultureInfo.InvariantCulture));
        offset.x = float.Parse(loaded_string[2], CultureInfo.InvariantCulture);
        offset.y = float.Parse(loaded_string[3], CultureInfo.InvariantCulture);
        // The anchor is matched against the enum names as ToString writes them; an unknown name
        // leaves screen_side unchanged.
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
        // The size is parsed as a float and truncated to an int.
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


        // All flags are cleared, then each is set only by the exact text "True", which is what
        // bool.ToString writes.
        rotate_effect = false;
        scale_effect = false;
        alpha_effect = false;
        move_effect = false;
        twitching_effect = false;
        start_by_offset = false;

        if (loaded_string[17] == "True") { rotate_effect = true; }
        if (loaded_string[18] == "True") { scale_effect = true; }
        if (loaded_string[19] == "True") { alpha_effect = true; }
        if (loaded_string[20] == "True") { move_effect = true; }
        if (loaded_string[21] == "True") { twitching_effect = true; }
        if (loaded_string[22] == "True") { start_by_offset = true; }
        else
        {
            // Without start_by_offset, step starts past the 10 * vertical_number delay:
            // vertical_number 2 gives 39, so the intro starts at once. With vertical_number 0,
            // step becomes -2, so z_process_anim starts on its second call instead of its first.
            step = (20 * vertical_number) - 1;
            if (vertical_number == 0)
            {
                step = -2;
            }

        }

        mask_size.x = float.Parse(loaded_string[23], CultureInfo.InvariantCulture);
        mask_size.y = float.Parse(loaded_string[24], CultureInfo.InvariantCulture);

        shadow_offset.x = float.Parse(loaded_string[25], CultureInfo.InvariantCulture);
        shadow_offset.y = float.Parse(loaded_string[26], CultureInfo.InvariantCulture);
       

        // pre_screen_side is synced to the loaded anchor so that the reset in z_button_process
        // does not clear the loaded offset.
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

       

        // The move effect starts the button off screen on its own side, then z_process_anim slides
        // it in. A left-anchored button with offset.x 20 and base_size.x 300 starts with
        // first_offset.x -320 units, in pixels -320 × abs_size. Top-anchored rows also start one
        // button height higher for each vertical_number unit.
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

                first_offset.y -= (height * (vertical_number));
            }
        }

        // The text pivot is recalculated at once, so the first frame drawn already uses the new
        // first_offset.
        z_text_position_calc(1);

        button_image = image1;

      

    }

    //draw

    public virtual void OnGUI()
    {
        
       
        // The transforms below add up in GUI.matrix in order: twitch rotation, intro rotation,
        // intro scale and hover scale, all around the button centre, followed by text scaling.
        if (draw == 2)
        {

            if (alpha > 0)
            {
                GUI.color = new Color(1, 1, 1, alpha);
            }

            if (twitch_angle != 0)
            {
                GUIUtility.RotateAroundPivot(twitch_angle, new Vector2(x + half_width, y + half_height));
            }
            if (angle_eff > 0.1f)
            {
                GUIUtility.RotateAroundPivot(-angle_eff, new Vector2(x + half_width, y + half_height));
            }
            if (scale_eff > 1)
            {
                GUIUtility.ScaleAroundPivot(new Vector2(scale_eff, scale_eff), new Vector2(x + half_width, y + half_height));

            }
            

            if (button_image != null)
            {
                // The hover scale is applied only when an image is set; the text scale below is
                // applied on top of it.
                GUIUtility.ScaleAroundPivot(new Vector2(scale, scale), new Vector2(x + half_width, y + half_height));
                GUI.DrawTexture(new Rect(x + first_offset.x, y + first_offset.y, width, height), button_image);
            }


            if (textline != string.Empty)
            {
                // The text scale is Screen.height / 500 around coord_for_scale. The shadow label
                // is drawn first, so the base text covers it, and both share the button rectangle.
                GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / ref_height, Screen.height / ref_height), coord_for_scale);

                GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_shadow);
                GUI.Label(new Rect(x + first_offset.x, y + first_offset.y, width, height), textline, font_base);
            }

        }


    }
    //конец драв

    //восстановление кнопки
    public virtual void z_init()
    {
        // Default rectangle of 300x100 at (100,100), also copied into base_size; z_button_process
        // recomputes x, y, width and height every frame.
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
            // When no font is assigned, a font named arial_black is loaded from a Resources
            // folder.
            font = Resources.Load("arial_black") as Font;
        }
    }
    //end init

    public virtual void hide()
    {
        // Starts the same fade that a missing restore point triggers.
        start_hide = 1;
    }
}
