/*
 * Holds a feature flag as a Key string with an optional Extra string, and maps it from LitJson
 * data and out to a JSON-shaped string. Parse and ParseList parse text with JsonMapper and pass
 * the result to Create or CreateList, which builds one instance per array element.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>機能フラグ情報</summary>
	/// <para> FeatureFlagInfo </para>
	[System.Serializable]
	public class FeatureFlagInfo
	{
		/// <summary>機能フラグのキー#VALUES:#NAME:初心の道降臨機能#VALUE:PUSH_PIONEER_AND_SPDX!;#NAME:白銀の湾岸降臨機能#VALUE:PUSH_SILVER_COAST;#NAME:蒼天の樹海降臨機能#VALUE:PUSH_BLUE_OCEAN;#NAME:冥界の洞窟降臨機能#VALUE:PUSH_NETHER_CAVE;#NAME:魔都の残滓降臨機能#VALUE:PUSH_DEMONS_DREGS;#NAME:ナイトメア魔王根刮ぎ機能#VALUE:NIGHTMARE_REVIVAL_LEVEL_CAP;#NAME:アバター着せ替え機能#VALUE:CHARACER_CHANGE_IMAGE;#NAME:ナイトメアデイリー登場機能#VALUE:NIGHTMARE_DAILY_OPEN_FEATURE;</summary>
		public string Key { get; set; }

		/// <summary>機能フラグの追加情報#VALUES:#NAME:初心の道降臨機能#VALUE:2014-03-18 00:00:00;#NAME:白銀の湾岸降臨機能#VALUE:2014-07-08 00:00:00;#NAME:蒼天の樹海降臨機能#VALUE:2015-01-22 00:00:01;#NAME:冥界の洞窟降臨機能#VALUE:2015-03-19 00:00:00;#NAME:魔都の残滓降臨機能#VALUE:2015-05-28 00:00:01;#NAME:ナイトメア魔王根刮ぎ機能#VALUE:18;</summary>
		public string Extra { get; set; }

		/// <summary>コンストラクタ</summary>
		public FeatureFlagInfo()
		{
		}
		
		/// <summary>フルコンストラクタ</summary>
		public FeatureFlagInfo(string key, string extra)
		{
			Key = key;
			Extra = extra;
		}
		
		/// <summary>文字列への変換定義</summary>
		public override string ToString()
		{
			// Both values are quoted. A null Extra prints as "", so the output cannot show that
			// Extra was missing.
			var arguments = new[]
			{
				"\"key\":\"" + Key + "\"",
				"\"extra\":\"" + Extra + "\""
			};
			return "{" + string.Join(",", arguments) + "}";
		}

		/// <summary>JSONデータからの作成</summary>
		/// <returns> FeatureFlagInfo </returns>
		public static FeatureFlagInfo Create(JsonData jsonData)
		{
			if (jsonData == null) return null;

			var instance = new FeatureFlagInfo();
			
			// key
			{
				JsonData v;
				// Key has no else branch, so it keeps its constructor default of null when absent.
				if (jsonData.TryGetValue("key", out v)) instance.Key = (string)v;
			}
			
			// extra
			{
				JsonData v;
				// Extra is set to null when its key is missing, which matches the constructor
				// default.
				if (jsonData.TryGetValue("extra", out v)) instance.Extra = (string)v;
				else instance.Extra = null;
			}

			return instance;
		}
		
		public static List<FeatureFlagInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<FeatureFlagInfo>();
			// The same per-element loop as the other Info types. A null tree gives null, and an
			// empty array gives an empty list.
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
		
		public static FeatureFlagInfo Parse(string json)
		{
			return Create(JsonMapper.ToObject(json));
		}
		
		public static List<FeatureFlagInfo> ParseList(string json)
		{
			return CreateList(JsonMapper.ToObject(json));
		}
	}
}
