// Engine stand-in: animation states, sound sources, renderers, materials, lights, particle
// emitters and blank placeholder assets. They keep what the scripts set and advance in game
// time; nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>A blank placeholder texture made by the host.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Font : Object { }

	public class AnimationClip : Object
	{
		/// <summary>Host setting: the clip's length in seconds.</summary>
		public float length { get; set; } = 1;
	}

	public class AudioClip : Object
	{
		/// <summary>Host setting: the clip's length in seconds.</summary>
		public float length { get; set; } = 1;
	}

	public static class Resources
	{
		static readonly Dictionary<string, Font> loaded = new Dictionary<string, Font>();

		// The only assets the game loads by path are fonts, so each path gives a blank font of
		// that name.
		public static Object Load(string path)
		{
			if (!loaded.TryGetValue(path, out var font)) loaded[path] = font = new Font { name = path };
			return font;
		}
	}

	public class AnimationState
	{
		internal AnimationClip clip;
		public float time { get; set; }
		public float speed { get; set; } = 1;
		public float length => clip.length;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		/// <summary>Host setting: the default clip that Play() starts.</summary>
		public AnimationClip clip { get; set; }

		public AnimationState this[string name] => name != null && states.TryGetValue(name, out var s) ? s : null;

		public void AddClip(AnimationClip clip, string newName)
		{
			states[newName] = new AnimationState { clip = clip };
		}

		public bool Play()
		{
			if (clip == null) return false;
			if (!states.ContainsKey(clip.name)) AddClip(clip, clip.name);
			return Play(clip.name);
		}

		public bool Play(string animation)
		{
			if (animation == null || !states.TryGetValue(animation, out var s)) return false;
			playing = s;
			return true;
		}

		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);

		public void Rewind(string name)
		{
			if (name != null && states.TryGetValue(name, out var s)) s.time = 0;
		}

		public bool IsPlaying(string name) => playing != null && name != null && states.TryGetValue(name, out var s) && s == playing;

		internal void Advance()
		{
			if (enabled && playing != null) playing.time += Time.deltaTime * playing.speed;
		}

		internal override Component CloneOnto(GameObject target)
		{
			var a = (Animation)base.CloneOnto(target);
			a.states = new Dictionary<string, AnimationState>();
			a.playing = null;
			return a;
		}
	}

	public class AudioSource : Behaviour
	{
		float startedAt = float.NegativeInfinity;
		bool on;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }

		public void Play()
		{
			on = clip != null;
			startedAt = Time.time;
		}

		public void Stop() { on = false; }

		public bool isPlaying => on && (loop || Time.time - startedAt < clip.length);
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1;
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Vector2 mainTextureOffset { get; set; }
		public int renderQueue { get; set; } = 2000;

		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetFloat(string name, float value) { floats[name] = value; }
		/// <summary>Read back what a script set.</summary>
		public Color GetColor(string name) => colors.TryGetValue(name, out var c) ? c : Color.white;
		public float GetFloat(string name) => floats.TryGetValue(name, out var f) ? f : 0;
	}

	public class Renderer : Component
	{
		Material own;

		public bool enabled { get; set; } = true;

		// Each renderer gets its own material on first use, as the engine does.
		public Material material => own ??= new Material();

		internal override Component CloneOnto(GameObject target)
		{
			var r = (Renderer)base.CloneOnto(target);
			r.own = null;
			return r;
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1;
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; } = true;
		public Vector3 localVelocity { get; set; }
	}
}
