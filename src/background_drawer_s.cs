/*
 * Stretches the image texture over the whole screen on every IMGUI pass, and Start and FixedUpdate
 * do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class background_drawer_s : MonoBehaviour
{
	public Texture2D image;
	
	public void Start()
	{
	}
	
	public void FixedUpdate()
	{
	}
	
	public void OnGUI()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), image);
	}
}
