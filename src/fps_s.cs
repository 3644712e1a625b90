/*
 * Sets the target frame rate to 60 and counts frames within each rounded second of Time.time,
 * keeping the last full count in fps.
 */
using System;
using UnityEngine;

[Serializable]
public class fps_s : MonoBehaviour
{
	public GUIStyle fps_font;
	
	private int frame_count;
	
	private float fps;
	
	private float sec;
	
	private float curr_sec;
	
	public void Start()
	{
		Application.targetFrameRate = 60;
	}
	
	public void Update()
	{
		curr_sec = Mathf.Round(Time.time);
		if (sec == curr_sec)
		{
			frame_count++;
		}
		else
		{
			fps = frame_count;
			frame_count = 1;
		}

		sec = curr_sec;
	}
	
	public void OnGUI()
	{
	}
}
