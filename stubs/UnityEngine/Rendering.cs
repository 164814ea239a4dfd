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
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material material { get; set; }
		public Material sharedMaterial { get { return material; } set { material = value; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
		public float fieldOfView { get; set; } = 60f;
		public int cullingMask { get; set; } = -1;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; }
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
		public bool isPlaying { get { return false; } }
		public void Play() { }
		public void Stop() { }
	}
}
