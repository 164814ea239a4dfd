using System;
using System.Collections;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The wipe between the course's path and the hole: it covers the screen showing the hole's
/// number and par, then uncovers it.
/// </summary>
public class HoleWipeUI : MonoBehaviour
{
	const float wipeSeconds = 0.5f;

	[SerializeField] private UILabel holeLabel;
	[SerializeField] private UILabel parLabel;

	public bool IsPlaying { get; private set; }

	public void SetCondition(CharacterHoleInfo holeInfo)
	{
		var holeData = holeInfo.GetHoleData();
		holeLabel.text = holeData.hole_num.ToString();
		parLabel.text = holeData.par.ToString();
	}

	public void WipeIn(Action onEnd)
	{
		gameObject.SetActive(true);
		StartCoroutine(Wipe(onEnd));
	}

	public void WipeOut(Action onEnd)
	{
		StartCoroutine(Wipe(onEnd));
	}

	IEnumerator Wipe(Action onEnd)
	{
		IsPlaying = true;
		yield return new WaitForSeconds(wipeSeconds);
		IsPlaying = false;
		if (onEnd != null)
		{
			onEnd();
		}
	}
}
