/*
 * Holds one recorded golf shot: the swing inputs, spin, ground and the ball's flight path as a
 * RecordedShot. Create reads it from JSON and ToJsonData writes the same keys back, so a shot
 * survives the round trip. GetCurveData looks up its curve in master data by type and level.
 */
using System.Collections.Generic;
using LitJson;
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
			// Looks up by the pair of ShotCurveType and ShotCurveLevel, so the master data must be
			// loaded first.
			return MasterDataManager.Instance.Get<ShotCurveTable>().Get(ShotCurveType, ShotCurveLevel);
		}

		public RecordedShot GetRecordShot()
		{
			return RecordShot;
		}

		/// <summary>JSONデータからの作成</summary>
		public static ShotRecordInfo Create(JsonData jsonData)
		{
			// Unlike the other readers, every key is read with the indexer, so each one is
			// required and a missing key throws.
			if (jsonData == null) return null;
			var instance = new ShotRecordInfo
			{
				ShotNumber = (int)jsonData["shotNumber"],
				ClubType = (int)jsonData["clubType"],
				LieType = (int)jsonData["lieType"],
				ShotDirection = (double)jsonData["shotDirection"],
				ShotPower = (double)jsonData["shotPower"],
				ShotImpact = (double)jsonData["shotImpact"],
				ShotImpactRate = (double)jsonData["shotImpactRate"],
				ShotCurveType = (int)jsonData["shotCurveType"],
				ShotCurveLevel = (int)jsonData["shotCurveLevel"],
				SkillCode = (int)jsonData["skillCode"],
				SkillLevel = (int)jsonData["skillLevel"],
				SpinDirection = new Vector2((float)(double)jsonData["spinDirection"][0], (float)(double)jsonData["spinDirection"][1]),
				SpinPower = (int)jsonData["spinPower"],
				GroundType = (int)jsonData["groundType"],
				RecordShot = new RecordedShot { TimeToLanding = (float)(double)jsonData["timeToLanding"] }
			};
			// Each path element is [x, y, z, time]. Points are added in array order after
			// RecordShot exists, with TimeToLanding already set.
			foreach (JsonData point in jsonData["path"])
			{
				instance.RecordShot.Add(new Vector3((float)(double)point[0], (float)(double)point[1], (float)(double)point[2]), (float)(double)point[3]);
			}
			return instance;
		}

		public static List<ShotRecordInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<ShotRecordInfo>();
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}

		/// <summary>The shot as the JSON that Create reads: its path as [x, y, z, time] points.</summary>
		public JsonData ToJsonData()
		{
			var json = new JsonData();
			json["shotNumber"] = ShotNumber;
			json["clubType"] = ClubType;
			json["lieType"] = LieType;
			json["shotDirection"] = ShotDirection;
			json["shotPower"] = ShotPower;
			json["shotImpact"] = ShotImpact;
			json["shotImpactRate"] = ShotImpactRate;
			json["shotCurveType"] = ShotCurveType;
			json["shotCurveLevel"] = ShotCurveLevel;
			json["skillCode"] = SkillCode;
			json["skillLevel"] = SkillLevel;
			// The Vector2 parts become a two-element array, the shape that Create reads back by
			// index.
			json["spinDirection"] = Numbers(SpinDirection.x, SpinDirection.y);
			json["spinPower"] = SpinPower;
			json["groundType"] = GroundType;
			// Widened to double because Create reads it as double before narrowing it to float.
			json["timeToLanding"] = (double)RecordShot.TimeToLanding;
			json["path"] = new JsonData();
			json["path"].SetJsonType(JsonType.Array);
			// One [x, y, z, time] array per point, in list order, so Create restores the same
			// order.
			RecordShot.PointList.ForEach(p => json["path"].Add(Numbers(p.point.x, p.point.y, p.point.z, p.time)));
			return json;
		}

		/// <summary>
		/// Widens each float to double into a JSON array: Numbers(1.5f, 0.25f) gives [1.5, 0.25].
		/// </summary>
		static JsonData Numbers(params float[] values)
		{
			var json = new JsonData();
			json.SetJsonType(JsonType.Array);
			foreach (var value in values) json.Add((double)value);
			return json;
		}
	}
}
