using System;
using System.Collections;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The encounter cut-in: the boss of a trial event stage appears before the stage is played.
/// </summary>
public class EncountUI : MonoBehaviour
{
	[SerializeField]
	private UISprite enemySprite;

	const float cutInSeconds = 2f;

	public void ShowTrialEventCutIn(HolePlayRecordInfo info, Action onFinished)
	{
		enemySprite.spriteName = string.Format("Chara{0} On", info.CharacterId);
		StartCoroutine(CutIn(onFinished));
	}

	IEnumerator CutIn(Action onFinished)
	{
		yield return new WaitForSeconds(cutInSeconds);
		Destroy(gameObject);
		onFinished();
	}
}
