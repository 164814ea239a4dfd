using UnityEngine;

/// <summary>
/// The kept audio sources for music and for sound effects, played at the volumes of VolumeManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
	static SoundManager instance;

	public static SoundManager Instance
	{
		get
		{
			if (instance == null)
			{
				var obj = new GameObject("SoundManager");
				DontDestroyOnLoad(obj);
				instance = obj.AddComponent<SoundManager>();
			}
			return instance;
		}
	}

	internal AudioSource bgmSource;
	internal AudioSource seSource;

	void Awake()
	{
		bgmSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
		ReloadVolume();
	}

	public void ReloadVolume()
	{
		bgmSource.volume = VolumeManager.BGM;
		seSource.volume = VolumeManager.SE;
	}
}
