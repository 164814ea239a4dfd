// Placeholder until the replay battle, the trial stages and the nightmare stages bring them: only what the golf course names of a hole's play in those modes. Delete each then.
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
		public NIGHTMARE_STAGE_HOLE_DATA NightmareStageHoleData { get; set; }
		public NightmareStageResultData NightmareStageResultData { get; set; }

		public int GetHoleCount() { throw new NotImplementedException(); }

		public void StartReplayBattle() { throw new NotImplementedException(); }

		public void UpdateHonorCharacterId(List<GolfPlayer> players, int score) { throw new NotImplementedException(); }

		public void SetNightmareHoleResult(HoleRecord holeRecord) { throw new NotImplementedException(); }
	}
}
