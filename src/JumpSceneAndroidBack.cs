/*
 * Marks the Android back-button event handled and jumps to the configured scene with `option`.
 */
using UnityEngine;

public class JumpSceneAndroidBack : MonoBehaviour
{
	[SerializeField]
	private JumpScene.SceneName sceneName;
	[SerializeField]
	private string option;

	public void OnAndroidBackButton(AndroidBackListener listener)
	{
		listener.EventReceived = true;
		JumpScene.Jump(sceneName, option);
	}
}
