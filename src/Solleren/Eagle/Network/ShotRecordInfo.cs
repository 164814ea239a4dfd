using UnityEngine;

namespace Solleren.Eagle.Network
{
	/// <summary>ショットの記録</summary>
	[System.Serializable]
	public class ShotRecordInfo
	{
		public int ShotNumber { get; set; }
		public int ClubType { get; set; }
		public int LieType { get; set; }
		public double ShotDirection { get; set; }
		public double ShotPower { get; set; }
		public double ShotImpact { get; set; }
		public double ShotImpactRate { get; set; }
		public int ShotCurveType { get; set; }
		public int ShotCurveLevel { get; set; }
		public int SkillCode { get; set; }
		public int SkillLevel { get; set; }
		public Vector2 SpinDirection { get; set; }
		public int SpinPower { get; set; }
		public int GroundType { get; set; }
		public RecordedShot RecordShot { get; set; }

		public SHOT_CURVE_DATA GetCurveData()
		{
			return MasterDataManager.Instance.Get<ShotCurveTable>().Get(ShotCurveType, ShotCurveLevel);
		}

		public RecordedShot GetRecordShot()
		{
			return RecordShot;
		}
	}
}
