// Placeholder until the replay battle brings it: only what the golf course names. Delete it then.
using System;
using System.Collections.Generic;
using Solleren.Eagle.Network;
using UnityEngine;

public class ReplayBattleHoleSetStartInfoUI : MonoBehaviour
{
	public void SetHoleSetStartInfo(CharacterHoleInfo holeInfo, List<GolfPlayer> playerList) { throw new NotImplementedException(); }
}
