using Eagle;
using Solleren.Eagle.Network;
using UnityEngine;

/// <summary>
/// The matching scene: an opponent's battle has been found, so the battle starts on the first hole
/// of the set.
/// </summary>
public class ReplayBattleMatchingController : MonoBehaviour
{
	void Start()
	{
		var holeInfo = SharedObjectManager.Get<CharacterHoleInfo>();
		holeInfo.MasterHoleCode = MasterDataManager.Instance.Get<HoleSetTable>().Get(holeInfo.HoleSetCode).master_hole_code[0];
		holeInfo.StartReplayBattle();
	}
}
