/*
 * Applies the stored graphic level, 1 to 4, to the fog particles, the second camera and Unity's
 * quality setting at start, and reapplies it when options change. update_by_options reads the
 * preference, writes it back with a log line and hands off to update_graphic_level, which also
 * forwards the level to weapon_box.
 */
using System;
using UnityEngine;

[Serializable]
public class quality_controller_s : MonoBehaviour
{
	public int graphic_level;

	private ParticleEmitter fog_emit;

	private GameObject camera2;

	public virtual void Start()
	{
		this.graphic_level = PlayerPrefs.GetInt("graphic_level");
		this.fog_emit = GameObject.Find("fog_effect").GetComponent<ParticleEmitter>();
		this.camera2 = GameObject.Find("camera2");
		// Only level 4 keeps the fog; a missing preference reads as 0, which turns the fog off and
		// selects quality index 4.
		if (this.graphic_level <= 3)
		{
			this.fog_emit.emit = false;
		}
		if (this.graphic_level == 1)
		{
			this.camera2.SendMessage("off");
		}
		// The level maps inversely onto quality indices: level 4 gives index 0 and level 1 gives
		// index 3.
		QualitySettings.SetQualityLevel(4 - this.graphic_level);
	}

	public virtual void Update()
	{
	}

	public virtual void update_graphic_level()
	{
		GameObject.Find("weapon_box").SendMessage("update_graphic_level", this.graphic_level);
		if (this.graphic_level == 1)
		{
			this.camera2.SendMessage("off");
		}
		else
		{
			this.camera2.SendMessage("on");
		}
		QualitySettings.SetQualityLevel(4 - this.graphic_level);
	}

	public virtual void update_by_options()
	{
		// Values outside 1 to 4 match no branch and change nothing.
		int level = PlayerPrefs.GetInt("graphic_level");
		if (level == 4)
		{
			this.fog_emit.emit = true;
			PlayerPrefs.SetInt("graphic_level", 4);
			print("Уровень графики: " + PlayerPrefs.GetInt("graphic_level"));
			this.graphic_level = 4;
			this.update_graphic_level();
		}
		if (level == 3)
		{
			this.fog_emit.emit = false;
			PlayerPrefs.SetInt("graphic_level", 3);
			print("Уровень графики: " + PlayerPrefs.GetInt("graphic_level"));
			this.graphic_level = 3;
			this.update_graphic_level();
		}
		if (level == 2)
		{
			this.fog_emit.emit = false;
			PlayerPrefs.SetInt("graphic_level", 2);
			print("Уровень графики: " + PlayerPrefs.GetInt("graphic_level"));
			this.graphic_level = 2;
			this.update_graphic_level();
		}
		if (level == 1)
		{
			this.fog_emit.emit = false;
			PlayerPrefs.SetInt("graphic_level", 1);
			print("Уровень графики: " + PlayerPrefs.GetInt("graphic_level"));
			this.graphic_level = 1;
			this.update_graphic_level();
		}
	}
}
