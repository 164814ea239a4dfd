/// <summary>
/// The music and sound-effect volumes, from 0 to 1, kept on the device; both start full.
/// </summary>
public static class VolumeManager
{
	public static float BGM
	{
		get { return PlayerPrefsManager.GetFloat(PlayerPrefsManager.AppKey.BGMVolume, 1f); }
		set { PlayerPrefsManager.SetFloat(PlayerPrefsManager.AppKey.BGMVolume, value); }
	}

	public static float SE
	{
		get { return PlayerPrefsManager.GetFloat(PlayerPrefsManager.AppKey.SEVolume, 1f); }
		set { PlayerPrefsManager.SetFloat(PlayerPrefsManager.AppKey.SEVolume, value); }
	}
}
