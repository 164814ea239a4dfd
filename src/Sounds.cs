using UnityEngine;

/// <summary>
/// The game's sounds by kind; each plays on one kept audio source.
/// </summary>
public static class Sounds
{
	static AudioSource source;

	public class Sound
	{
		readonly string path;

		public Sound(string path)
		{
			this.path = path;
		}

		public void Play()
		{
			if (source == null)
			{
				var go = new GameObject("Sounds");
				Object.DontDestroyOnLoad(go);
				source = go.AddComponent<AudioSource>();
			}
			source.PlayOneShot(Resources.Load<AudioClip>(path));
		}
	}

	public static class Jingle
	{
		public static readonly Sound Title = new Sound("Sounds/Jingle/Title");
	}
}
