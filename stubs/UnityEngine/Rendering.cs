// Stand-in for Unity's rendering, physics, animation and audio types: plain state holders that show nothing.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
	}

	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

		public Shader shader { get; set; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset { get; set; }

		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	// Projects as a camera looking down its z axis with one world unit to a pixel, the screen centred on it.
	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			return new Vector3(local.x + Screen.width / 2f, local.y + Screen.height / 2f, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return transform.TransformPoint(new Vector3(position.x - Screen.width / 2f, position.y - Screen.height / 2f, position.z));
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 screen = WorldToScreenPoint(position);
			return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			return ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
		}
	}

	public class AnimationClip : Object
	{
		List<AnimationEvent> m_events = new List<AnimationEvent>();

		public float length { get; set; }
		public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
	}

	public class AnimationEvent
	{
		public string functionName { get; set; }
		public float time { get; set; }
	}

	public struct Keyframe
	{
		public float time, value, inTangent, outTangent;

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	// Evaluates linearly between its keys.
	public class AnimationCurve
	{
		public Keyframe[] keys;

		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public float Evaluate(float time)
		{
			if (keys.Length == 0) return 0f;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
				if (time <= keys[i].time)
					return Mathf.Lerp(keys[i - 1].value, keys[i].value, Mathf.InverseLerp(keys[i - 1].time, keys[i].time, time));
			return keys[keys.Length - 1].value;
		}
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class AnimationState
	{
		public string name { get; set; }
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public float length { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	// Holds clips by name and reports none as playing: nothing animates.
	public class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		public bool isPlaying { get { return false; } }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				if (!m_states.TryGetValue(name, out state)) m_states[name] = state = new AnimationState { name = name };
				return state;
			}
		}

		public bool Play() { return true; }
		public bool Play(string animation) { return true; }
		public void Stop() { }
		public void Stop(string name) { }
		public bool IsPlaying(string name) { return false; }
		public void AddClip(AnimationClip clip, string newName) { this[newName].length = clip != null ? clip.length : 0f; }
		public IEnumerator GetEnumerator() { return m_states.Values.GetEnumerator(); }
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float startSpeed { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
	}
}
