using System.Collections;
using System.Collections.Generic;
using Eagle;
using UnityEngine;

/// <summary>
/// The Gacha scene's root: gives each tile its gacha from the master (a tile whose gacha is not
/// offered is hidden), lets the tiles be tapped once loaded and, for a gacha code, opens its draw;
/// the Now Loading overlay closes when all have loaded.
/// </summary>
public class GachaManager : MonoBehaviour
{
	public enum GachaMode
	{
		GACHA_TOP = 0,
	}

	[SerializeField]
	private BoxGachaExplainDialog boxGachaExplainDialog;

	private readonly List<Gacha> gachas = new List<Gacha>();

	private void Awake()
	{
		var gachaTable = MasterDataManager.Instance.Get<GachaTable>();
		foreach (var gacha in GetComponentsInChildren<Gacha>(true))
		{
			gacha.GachaData = gachaTable.Get(gacha.GachaCode);
			gacha.gameObject.SetActive(gacha.GachaData != null);
			if (gacha.GachaData != null)
			{
				gacha.onExecuteDialogChange += OnExecuteDialogChange;
				gachas.Add(gacha);
			}
		}
	}

	private IEnumerator Start()
	{
		// GACHA_TOP, or the code of the gacha to open, as SceneSelector.LoadGacha registered it.
		var gachaId = (int)SharedObjectManager.Get("GachaId");
		foreach (var gacha in gachas)
		{
			while (!gacha.LoadFinished)
			{
				yield return null;
			}
			gacha.Clickable = true;
			if (gacha.GachaCode == gachaId)
			{
				gacha.SendMessage("OnClick");
			}
		}
		SceneSelector.CloseNowLoading();
	}

	/// <summary>
	/// While one tile's draw dialog is open the others take no taps; a box gacha's dialog brings
	/// its explanation.
	/// </summary>
	private void OnExecuteDialogChange(Gacha changed)
	{
		foreach (var gacha in gachas)
		{
			gacha.Clickable = gacha == changed || !changed.IsExcuteDialogVisible;
		}
		if (changed.IsExcuteDialogVisible && changed.GachaData.gacha_type == 2)
		{
			boxGachaExplainDialog.ShowDialog();
		}
	}

	private void OnPressReturnButton()
	{
		foreach (var gacha in gachas)
		{
			if (gacha.OnPressReturnButton())
			{
				return;
			}
		}
		SceneSelector.LoadMainMenu();
	}
}
