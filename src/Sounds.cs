using System;
using UnityEngine;

// The game's sounds by kind: jingles and sound effects play once on SoundManager's source for
// effects; one background music plays at a time, on its source for music.
namespace Sounds
{
	public class Sound
	{
		readonly string path;

		public Sound(string path)
		{
			this.path = path;
		}

		public void Play()
		{
			Play(1f);
		}

		public void Play(float volume)
		{
			Source.PlayOneShot(Resources.Load<AudioClip>(path), volume);
		}

		internal static AudioSource Source
		{
			get { return SoundManager.Instance.seSource; }
		}
	}

	public static class Jingle
	{
		public static readonly Sound Title = new Sound("Sounds/Jingle/Title");
		public static readonly Sound ResultHIO = new Sound("Sounds/Jingle/ResultHIO");
		public static readonly Sound ResultEagle = new Sound("Sounds/Jingle/ResultEagle");
		public static readonly Sound ResultBirdie = new Sound("Sounds/Jingle/ResultBirdie");
		public static readonly Sound ResultPar = new Sound("Sounds/Jingle/ResultPar");
		public static readonly Sound ResultBogey = new Sound("Sounds/Jingle/ResultBogey");
	}

	public static class SE
	{
		public static readonly Sound CupIn = new Sound("Sounds/SE/CupIn");
		public static readonly Sound WaterHazard = new Sound("Sounds/SE/WaterHazard");
		public static readonly Sound Leaf = new Sound("Sounds/SE/Leaf");
		public static readonly Sound Splash = new Sound("Sounds/SE/Splash");

		/// <summary>The ball landing on the ground type.</summary>
		public static Sound TouchGround(GroundType groundType)
		{
			return new Sound("Sounds/SE/TouchGround" + groundType);
		}

		/// <summary>The club hitting the ball.</summary>
		public static Sound ShotImpact(GolfClub club)
		{
			return new Sound("Sounds/SE/ShotImpact" + club.Type);
		}

		/// <summary>Stops the sound effects that are playing.</summary>
		public static void Stop()
		{
			Sound.Source.Stop();
		}
	}

	public static class BGM
	{
		public static readonly SoundLoader GreenChance = new SoundLoader("Sounds/BGM/GreenChance");

		/// <summary>The music of a course.</summary>
		public static SoundLoader GolfCourse(int courseCode)
		{
			return new SoundLoader(string.Format("Sounds/BGM/GolfCourse{0:D2}", courseCode));
		}

		public static void Stop()
		{
			SoundLoader.playing = null;
			SoundManager.Instance.bgmSource.Stop();
		}
	}

	/// <summary>
	/// A background music: loaded, then played in place of the one playing; OnComplete is told when
	/// it plays.
	/// </summary>
	public class SoundLoader
	{
		internal static SoundLoader playing;

		readonly string path;
		AudioClip clip;

		public Action OnComplete { get; set; }

		public SoundLoader(string path)
		{
			this.path = path;
		}

		public bool IsLoaded
		{
			get { return clip != null; }
		}

		public bool IsPlaying
		{
			get { return playing == this; }
		}

		public void Load()
		{
			clip = Resources.Load<AudioClip>(path);
		}

		public void Play()
		{
			if (!IsLoaded)
			{
				Load();
			}
			// The music playing goes on; another takes its place on the source.
			if (playing != this)
			{
				var source = SoundManager.Instance.bgmSource;
				source.clip = clip;
				source.loop = true;
				source.Play();
			}
			playing = this;
			if (OnComplete != null)
			{
				OnComplete();
			}
		}
	}
}
