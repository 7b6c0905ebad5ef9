// Stand-in for the engine's audio, animation, particle and GUI component API (UnityEngine), written for this project's scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// These components only keep state. AudioSource plays no sound and derives isPlaying from real
	/// time and clip length over pitch. Animation.CrossFade just records the name.
	/// </summary>
	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute;
		public float pitch = 1;
		public float volume = 1;
		bool _loop, _playing;
		float _start, _oneShotEnd;

		float Now { get { return Time.realtimeSinceStartup; } }
		float Duration(AudioClip c) { return c.length / Math.Abs(pitch); }

		public bool loop
		{
			get { return _loop; }
			set
			{
				if (_loop && !value && _playing && clip)
				{
					float d = Duration(clip);
					_start += (float)Math.Floor((Now - _start) / d) * d;
				}
				_loop = value;
			}
		}

		public bool isPlaying
		{
			get { return (_playing && clip && (_loop || Now < _start + Duration(clip))) || Now < _oneShotEnd; }
		}

		public void Play() { _playing = true; _start = Now; }
		public void Stop() { _playing = false; _oneShotEnd = 0; }
		public void PlayOneShot(AudioClip c) { _oneShotEnd = Math.Max(_oneShotEnd, Now + Duration(c)); }
	}

	public class AnimationClip : Object
	{
	}

	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		Dictionary<int, int> _params;

		Dictionary<int, int> Params { get { return _params ?? (_params = new Dictionary<int, int>()); } }
		int Get(int id) { int v; Params.TryGetValue(id, out v); return v; }

		public static int StringToHash(string s)
		{
			uint h = 2166136261;
			foreach (char c in s) h = (h ^ c) * 16777619;
			return (int)h;
		}

		public void SetBool(string name, bool value) { SetBool(StringToHash(name), value); }
		public void SetBool(int id, bool value) { Params[id] = value ? 1 : 0; }
		public bool GetBool(string name) { return Get(StringToHash(name)) != 0; }
		public void SetInteger(string name, int value) { Params[StringToHash(name)] = value; }
		public int GetInteger(string name) { return Get(StringToHash(name)); }
		/// <summary>
		/// This always returns a default state with nameHash 0 and ignores layer, unlike Unity,
		/// which reports the running state.
		/// </summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(); }
	}

	public class AnimationState
	{
		public string name;
		public int layer;
		public float speed = 1;
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> _states;

		public string crossFaded { get; private set; }

		public AnimationState this[string name]
		{
			get
			{
				if (_states == null) _states = new Dictionary<string, AnimationState>();
				AnimationState s;
				if (!_states.TryGetValue(name, out s)) _states[name] = s = new AnimationState { name = name };
				return s;
			}
		}

		public void CrossFade(string name) { crossFaded = name; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Font : Object
	{
	}

	public class Material : Object
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class LineRenderer : Renderer
	{
		public Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class GUIText : Behaviour
	{
		public string text;
		public Font font;
		public Material material;
		public Vector2 pixelOffset;
	}

	public static class Gizmos
	{
		public static Color color;
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		/// <summary>
		/// The type is ignored, so AddComponent here does not add the required component as Unity
		/// does.
		/// </summary>
		public RequireComponentAttribute(Type type) { }
	}

	public class ExecuteInEditModeAttribute : Attribute
	{
	}

	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}
}
