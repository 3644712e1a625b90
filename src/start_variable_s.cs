/*
 * Sets up the screen at launch from saved preferences, seeding defaults on the first run. Awake
 * fills a table of ten resolutions, then picks one from the stored resolution fraction in
 * fullscreen mode or uses a fixed 960 by 540 window otherwise, and Update lets a key combination
 * wipe all preferences.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class start_variable_s : MonoBehaviour
{
	private Vector2[] resolutions = new Vector2[10];

	private float curr_res;

	public virtual void Awake()
	{
		this.resolutions[0] = new Vector2(800f, 600f);
		this.resolutions[1] = new Vector2(1024f, 768f);
		this.resolutions[2] = new Vector2(1152f, 864f);
		this.resolutions[3] = new Vector2(1280f, 720f);
		this.resolutions[4] = new Vector2(1280f, 768f);
		this.resolutions[5] = new Vector2(1280f, 800f);
		this.resolutions[6] = new Vector2(1360f, 768f);
		this.resolutions[7] = new Vector2(1366f, 768f);
		this.resolutions[8] = new Vector2(1600f, 900f);
		this.resolutions[9] = new Vector2(1920f, 1200f);
		// Runs once: after second_launch is written these defaults are not seeded again unless the
		// preferences are deleted.
		if (PlayerPrefs.GetString("second_launch") == string.Empty)
		{
			PlayerPrefs.SetString("second_launch", "1");
			PlayerPrefs.SetInt("sound", 1);
			PlayerPrefs.SetInt("music", 1);
			PlayerPrefs.SetFloat("mouse_value", 0.5f);
			PlayerPrefs.SetInt("graphic_level", 4);
			PlayerPrefs.SetFloat("graph_value", 1f);
			PlayerPrefs.SetFloat("resolution", 0.3f);
			PlayerPrefs.SetInt("screen", 1);
		}
		this.curr_res = PlayerPrefs.GetFloat("resolution");
		// Turns the 0 to 1 fraction into a table index: the default 0.3 gives ceil(2.7) = 3, which
		// is 1280 by 720, and 1 gives index 9.
		this.curr_res = Mathf.Ceil(this.curr_res * 9f);
		if (PlayerPrefs.GetInt("screen") == 1)
		{
			Screen.SetResolution((int)Mathf.Ceil(this.resolutions[(int)this.curr_res].x), (int)Mathf.Ceil(this.resolutions[(int)this.curr_res].y), true);
		}
		else
		{
			Screen.SetResolution(960, 540, false);
		}
	}

	public virtual void FixedUpdate()
	{
	}

	public virtual void Update()
	{
		if (Input.GetKey(KeyCode.C) && Input.GetKey(KeyCode.DownArrow))
		{
			// The defaults are seeded again on the next Awake.
			PlayerPrefs.DeleteAll();
			print("memory_clear");
		}
	}
}
