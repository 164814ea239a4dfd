// Stand-in for Unity's rendering, animation, audio and particle types: plain state holders that show nothing.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Shader : Object
	{
		/// <summary>
		/// Any name gives a new Shader here, whereas Unity returns null for a shader it cannot
		/// find.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Vector2 mainTextureOffset { get; set; }

		/// <summary>
		/// Only "_MainTex" is stored; any other property name is ignored, whereas Unity sets the
		/// offset of whichever texture property is named.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset) { if (propertyName == "_MainTex") mainTextureOffset = offset; }
	}

	public class Renderer : Component
	{
		Material m_material;

		public bool enabled { get; set; } = true;
		public Material material { get { return m_material ?? (m_material = new Material()); } set { m_material = value; } }
	}

	// Projects as a camera looking down its z axis with one world unit to a pixel, the screen centred on it.
	public class Camera : Behaviour
	{
		/// <summary>
		/// This returns whichever camera is found first, whereas Unity returns the first enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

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
		internal List<AnimationEvent> m_events = new List<AnimationEvent>();

		public float length { get; set; }
		public AnimationEvent[] events { get { return m_events.ToArray(); } }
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

		/// <summary>
		/// The keys' tangents play no part here, whereas Unity interpolates between keys along
		/// curves shaped by inTangent and outTangent.
		/// </summary>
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

	// Nothing moves: playing the clip sends each of its events' functions to the object at the event's time, while the object is active.
	public class Animation : Behaviour
	{
		Coroutine m_playing;

		public AnimationClip clip { get; set; }

		public bool Play()
		{
			Stop();
			if (clip == null) return false;
			m_playing = new Coroutine(null, Events(), null, false);
			return true;
		}

		public void Stop()
		{
			if (m_playing != null) m_playing.Finish();
			m_playing = null;
		}

		IEnumerator Events()
		{
			float start = Time.time;
			foreach (AnimationEvent e in clip.m_events.OrderBy(e => e.time).ToList())
			{
				yield return new WaitForSeconds(start + e.time - Time.time);
				if (!gameObject.activeInHierarchy) yield break;
				gameObject.SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	// Plays nothing: logs the clip and the volume that it would be heard at.
	public class AudioSource : Behaviour
	{
		public float volume { get; set; } = 1f;
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { Debug.Log("AudioSource: " + clip?.name + " at " + volume * volumeScale); }
		public void Play() { Debug.Log("AudioSource: " + clip?.name + (loop ? " looped" : "") + " at " + volume); }
		public void Stop() { }
	}

	public class ParticleSystem : Component
	{
		public bool enableEmission { get; set; } = true;
		public float startSpeed { get; set; } = 5f;
		public bool loop { get; set; } = true;
	}
}
