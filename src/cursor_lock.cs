/*
 * Keeps the cursor lock in step with play state and shows a lock hint label. Update toggles the
 * lock on a middle-click while Time.timeScale is 1, unlocks while paused or once gg_s.dead is 1,
 * and mirrors the state into cursor_locked for OnGUI, which hides the label while paused.
 */
using System;
using UnityEngine;

[Serializable]
public class cursor_lock : MonoBehaviour
{
	private float x;
	
	private float y;
	
	private float width;
	
	private float height;
	
	public GUIStyle font;
	
	private bool cursor_locked;
	
	private float ref_height;
	
	private bool pause_time;
	
	private int hide_info;
	
	public GUIStyle font2;
	
	private gg_s gg_s;
	
	public void Start()
	{
		ref_height = 500;
		gg_s = GameObject.Find("gg").GetComponent("gg_s") as gg_s;
	}
	
	public void Update()
	{
		// Checked first, so once dead is 1 no toggle or Tab input is read.
		if (gg_s.dead == 1)
		{
			Cursor.lockState = CursorLockMode.None;
			cursor_locked = false;
		}
		else
		{
			if (Time.timeScale == 1)
			{
				pause_time = false;
				// Refreshed from the real lock state every frame, so locks set elsewhere also
				// change the label.
				if (Cursor.lockState == CursorLockMode.Locked)
				{
					cursor_locked = true;
				}
				else
				{
					cursor_locked = false;
				}

				if (Input.GetMouseButtonDown(2))
				{
					if (Cursor.lockState == CursorLockMode.Locked)
					{
						cursor_locked = false;
						Cursor.lockState = CursorLockMode.None;
					}
					else
					{
						cursor_locked = true;
						Cursor.lockState = CursorLockMode.Locked;
					}
				}
			}
			else
			{
				Cursor.lockState = CursorLockMode.None;
				pause_time = true;
			}

			if (Input.GetKeyDown(KeyCode.Tab))
			{
				hide_info = 1;
			}
		}
	}
	
	public void FixedUpdate()
	{
	}
	
	public void OnGUI()
	{
		if (pause_time == false)
		{
			// Scales around the bottom centre by screen height over 500; on a 1000-pixel-high
			// screen the text is doubled.
			GUIUtility.ScaleAroundPivot(new Vector2(Screen.height / ref_height, Screen.height / ref_height), new Vector2(Screen.width / 2, Screen.height));
			if (cursor_locked == true)
			{
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Press L to UNLOCK Cursor", font);
			}
			else
			{
				GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Press L to LOCK Cursor", font);
			}
		}
	}
}
