using System;
using UnityEngine;

/// <summary>
/// The window of the classes and their rewards; a card's tap (ShowRewardDetail) shows that class's
/// rewards.
/// </summary>
public class ClassRewardWindow : MonoBehaviour
{
	[SerializeField]
	RewardDetailRoot rewardDetailRoot;

	public event Action onOpen;
	public event Action onClose;

	public bool IsOpen
	{
		get { return gameObject.activeSelf; }
	}

	public void Open()
	{
		rewardDetailRoot.gameObject.SetActive(false);
		gameObject.SetActive(true);
		if (onOpen != null)
		{
			onOpen();
		}
	}

	public void Close()
	{
		gameObject.SetActive(false);
		if (onClose != null)
		{
			onClose();
		}
	}

	void ShowRewardDetail(int rank)
	{
		rewardDetailRoot.UpdateInfo(rank);
	}
}
