/*
 * Drives one volume slider, set by type to BGM or SE, writing its value into VolumeManager and
 * reloading SoundManager on each change. The mute button saves the current level in PlayerPrefs as
 * the default and zeroes the slider, and unmuting restores that default, which falls back to 1.
 * isMute marks a zero set through the button, so dragging to zero instead saves 0 as the default
 * and disables the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class Volume : MonoBehaviour {

	private enum Type {
		BGM,
		SE
	}

	private const PlayerPrefsManager.AppKey BGMVolumeDefaultKey = PlayerPrefsManager.AppKey.BGMVolumeDefault;
	private const PlayerPrefsManager.AppKey SEVolumeDefaultKey = PlayerPrefsManager.AppKey.SEVolumeDefault;

	[SerializeField] private UISprite muteSprite;
	[SerializeField] private List<UISprite> volumeSprites = new List<UISprite>();
	[SerializeField] private Type type;
	[SerializeField] private UISlider slider;
	[SerializeField] private UIImageButton muteImageButton;

	private bool isMute;

	private void Awake()
	{
		// Starts muted only when the saved level is zero but a nonzero default exists to restore.
		isMute = GetVolume() == 0f && GetDefaultVolume() > 0f;
		slider.sliderValue = GetVolume();
	}

	private void OnSliderChange(float value)
	{
		if (value > 0f) {
			isMute = false;
		}

		muteImageButton.isEnabled = true;
		muteSprite.gameObject.SetActive (value == 0f);
		// The three level icons light at fixed thresholds: at 0.6 the first two show, and at 0.95
		// all three show.
		volumeSprites [0].gameObject.SetActive (value > 0.1f);		
		volumeSprites [1].gameObject.SetActive (value > 0.5f);
		volumeSprites [2].gameObject.SetActive (value > 0.9f);

		if (!isMute && value == 0f) {
			SetDefaultVolume(value);
			muteImageButton.isEnabled = false;
		}

		SetVolume ();
	}

	private void OnClickMuteButton()
	{
		float volume = slider.sliderValue;

		// A slider at or below 0.01 counts as silent, so the click restores the saved default.
		if (volume > 0.01f) {
			Mute();
		} else {
			Unmute();
		}
	}

	private void Mute()
	{
		SetDefaultVolume(slider.sliderValue);

		isMute = true;
		slider.sliderValue = 0f;
	}

	private void Unmute()
	{
		slider.sliderValue = GetDefaultVolume();

		isMute = false;
	}

	public void SetVolume()
	{
		float volume = slider.sliderValue;

		if (type == Type.BGM) {
			VolumeManager.BGM = volume;
		} else if (type == Type.SE) {
			VolumeManager.SE = volume;
		}

		SoundManager.Instance.ReloadVolume();
	}

	private float GetVolume()
	{
		if (type == Type.BGM) {
			return VolumeManager.BGM;
		}

		return VolumeManager.SE;
	}

	private void SetDefaultVolume(float value)
	{
		if (type == Type.BGM) {
			PlayerPrefsManager.SetFloat(BGMVolumeDefaultKey, value);
		} else {
			PlayerPrefsManager.SetFloat(SEVolumeDefaultKey, value);
		}
	}

	private float GetDefaultVolume()
	{
		if (type == Type.BGM) {
			return PlayerPrefsManager.GetFloat(BGMVolumeDefaultKey, 1f);
		}

		return PlayerPrefsManager.GetFloat(SEVolumeDefaultKey, 1f);
	}
}
