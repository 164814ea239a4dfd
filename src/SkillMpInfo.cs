using System.Collections;
using UnityEngine;

/// <summary>
/// The player's MP and, while a skill is looked at, what it would cost.
/// </summary>
public class SkillMpInfo : MonoBehaviour
{
	const float recoverSeconds = 0.5f;

	[SerializeField] private UILabel mpLabel;
	[SerializeField] private UILabel costLabel;

	public void UpdateInfo(GolfPlayer player, SkillInfo skill = null)
	{
		mpLabel.text = player.Mp + "/" + player.MaxMp;
		costLabel.text = skill == null || skill.IsEmpty ? "" : "-" + skill.GetCost();
	}

	/// <summary>Counts the MP up from before the recovery.</summary>
	public IEnumerator MpRecoverAnimation(int beforePoint, int recoverPoint)
	{
		for (float time = 0f; time < recoverSeconds; time += Time.deltaTime)
		{
			mpLabel.text = Mathf.RoundToInt(beforePoint + recoverPoint * time / recoverSeconds).ToString();
			yield return null;
		}
	}
}
