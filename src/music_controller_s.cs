/*
 * Chooses background music at scene start: the looped menu clip in scene_menu, otherwise one of
 * three tracks at random, played only when the music preference is 1. While music is on,
 * FixedUpdate starts a new random track each time one ends, and update_settings re-reads the
 * preference to start or stop playback.
 */
using System;
using UnityEngine;

[Serializable]
public class music_controller_s : MonoBehaviour
{
	public AudioClip mus_menu;

	public AudioClip mus1;

	public AudioClip mus2;

	public AudioClip mus3;

	private AudioSource my_audio;

	private float random_mus;

	private int music;

	public virtual void Start()
	{
		this.my_audio = (AudioSource)this.GetComponent(typeof(AudioSource));
		if (Application.loadedLevelName == "scene_menu")
		{
			this.my_audio.clip = this.mus_menu;
			this.my_audio.loop = true;
		}
		else
		{
			// Random.value times 3, rounded up, gives 1 to 3: 0.5 gives ceil(1.5) = 2, so mus2 is
			// chosen.
			this.random_mus = Mathf.Ceil(UnityEngine.Random.value * 3f);
			if (this.random_mus == 1f)
			{
				this.my_audio.clip = this.mus1;
			}
			if (this.random_mus == 2f)
			{
				this.my_audio.clip = this.mus2;
			}
			if (this.random_mus == 3f)
			{
				this.my_audio.clip = this.mus3;
			}
		}
		if (PlayerPrefs.GetInt("music") == 1)
		{
			this.music = 1;
			this.my_audio.Play();
		}
	}

	public virtual void FixedUpdate()
	{
		if (this.music == 1 && !this.my_audio.isPlaying)
		{
			this.random_mus = Mathf.Ceil(UnityEngine.Random.value * 3f);
			if (this.random_mus == 1f)
			{
				this.my_audio.clip = this.mus1;
			}
			if (this.random_mus == 2f)
			{
				this.my_audio.clip = this.mus2;
			}
			if (this.random_mus == 3f)
			{
				this.my_audio.clip = this.mus3;
			}
			this.my_audio.Play();
		}
	}

	public virtual void update_settings()
	{
		if (PlayerPrefs.GetInt("music") == 1)
		{
			this.my_audio.Play();
			this.music = 1;
		}
		else
		{
			// Clearing music also keeps FixedUpdate from starting the next track.
			this.my_audio.Stop();
			this.music = 0;
		}
	}
}
