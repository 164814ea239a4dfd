// Placeholder until the replay battle brings them: only what the golf course names of a hole's play in a replay battle. Delete each then.
using System;
using System.Collections.Generic;

namespace Solleren.Eagle.Network
{
	public partial class CharacterHoleInfo
	{
		public int ReplayBattleId { get; set; }
		public int CurrentHoleSetIndex { get; set; }
		public int PlayerTotalScore { get; set; }
		public int EnemyTotalScore { get; set; }

		public int GetHoleCount() { throw new NotImplementedException(); }

		public void StartReplayBattle() { throw new NotImplementedException(); }

		public void UpdateHonorCharacterId(List<GolfPlayer> players, int score) { throw new NotImplementedException(); }
	}
}
