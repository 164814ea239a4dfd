/*
 * Holds one event score log entry (a character, an event code, a display name and term string, and
 * three scores) and converts it both ways between JSON and objects. Parse and ParseList turn text
 * into a LitJson tree with JsonMapper and hand it to Create or CreateList. CreateList calls Create
 * once per array element. Create copies only the keys it finds and leaves the rest at their
 * defaults. ToString writes the same keys back out as a JSON-shaped string.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>イベントスコアログ情報</summary>
	/// <para> AllEventScoreLogInfo </para>
	[System.Serializable]
	public class AllEventScoreLogInfo
	{
		/// <summary>到達したキャラクターのID</summary>
		public int CharacterId { get; set; }

		/// <summary>イベントコード#VALUES:#NAME:グミ採集#VALUE:101;#NAME:トライアスロン合体SV#VALUE:201;#NAME:トライアスロン合体EX#VALUE:202;#NAME:激突!?レース漏出中になった前回#VALUE:301;#NAME:暗雲のハントカーニバル#VALUE:401;#NAME:魔王の逆襲#VALUE:501;#NAME:甦れ!謎の天体SPDX!#VALUE:601;#NAME:???#VALUE:701;#NAME:サイコビートスタジアム#VALUE:801;#NAME:アスレチックデイズ#VALUE:901;#NAME:エンフォレスト・ウィーク#VALUE:1001;</summary>
		public int EventCode { get; set; }

		/// <summary>イベント名</summary>
		public string EventName { get; set; }
		
		/// <summary>イベント期間文字列</summary>
		public string EventTerm { get; set; }
		
		/// <summary>イベントスコア情報01</summary>
		public int Score01 { get; set; }
		
		/// <summary>イベントスコア情報02</summary>
		public int Score02 { get; set; }
		
		/// <summary>イベントスコア情報03</summary>
		public int Score03 { get; set; }

		/// <summary>コンストラクタ</summary>
		public AllEventScoreLogInfo()
		{
		}
		
		/// <summary>フルコンストラクタ</summary>
		public AllEventScoreLogInfo(int characterId, int eventCode, string eventName, string eventTerm, int score01, int score02, int score03)
		{
			CharacterId = characterId;
			EventCode = eventCode;
			EventName = eventName;
			EventTerm = eventTerm;
			Score01 = score01;
			Score02 = score02;
			Score03 = score03;
		}
		
		/// <summary>文字列への変換定義</summary>
		public override string ToString()
		{
			// Numbers are written bare and the two strings are wrapped in double quotes with
			// nothing escaped. A null EventName or EventTerm concatenates as an empty string, so
			// it prints as "" rather than null.
			var arguments = new[]
			{
				"\"characterId\":" + CharacterId.ToString(),
				"\"eventCode\":" + EventCode.ToString(),
				"\"eventName\":\"" + EventName + "\"",
				"\"eventTerm\":\"" + EventTerm + "\"",
				"\"score01\":" + Score01.ToString(),
				"\"score02\":" + Score02.ToString(),
				"\"score03\":" + Score03.ToString()
			};
			// The pieces are joined with commas inside braces, giving for example
			// {"characterId":5,"eventCode":101,...,"score03":0}.
			return "{" + string.Join(",", arguments) + "}";
		}

		/// <summary>JSONデータからの作成</summary>
		/// <returns> AllEventScoreLogInfo </returns>
		public static AllEventScoreLogInfo Create(JsonData jsonData)
		{
			// A null tree yields null rather than an empty object, so callers of Create, Parse and
			// CreateList must check the result.
			if (jsonData == null) return null;

			// The instance starts from the parameterless constructor, so any key missing from the
			// JSON leaves 0 for the ints and null for the strings.
			var instance = new AllEventScoreLogInfo();
			
			// characterId
			{
				JsonData v;
				// Each field is read only when its key exists, and the explicit LitJson cast then
				// converts the value. A value held as a different JSON type is not coerced here;
				// the cast throws.
				if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			}
			
			// eventCode
			{
				JsonData v;
				if (jsonData.TryGetValue("eventCode", out v)) instance.EventCode = (int)v;
			}
			
			// eventName
			{
				JsonData v;
				if (jsonData.TryGetValue("eventName", out v)) instance.EventName = (string)v;
			}
			
			// eventTerm
			{
				JsonData v;
				if (jsonData.TryGetValue("eventTerm", out v)) instance.EventTerm = (string)v;
			}
			
			// score01
			{
				JsonData v;
				if (jsonData.TryGetValue("score01", out v)) instance.Score01 = (int)v;
			}
			
			// score02
			{
				JsonData v;
				if (jsonData.TryGetValue("score02", out v)) instance.Score02 = (int)v;
			}
			
			// score03
			{
				JsonData v;
				if (jsonData.TryGetValue("score03", out v)) instance.Score03 = (int)v;
			}

			return instance;
		}
		
		public static List<AllEventScoreLogInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<AllEventScoreLogInfo>();
			// The loop indexes from 0 to Count-1, so the tree is expected to be a JSON array. An
			// empty array gives an empty list, and any element Create receives as null becomes a
			// null entry.
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
		
		public static AllEventScoreLogInfo Parse(string json)
		{
			// JsonMapper.ToObject only builds a generic JsonData tree. All mapping onto this
			// type's properties happens in Create.
			return Create(JsonMapper.ToObject(json));
		}
		
		public static List<AllEventScoreLogInfo> ParseList(string json)
		{
			return CreateList(JsonMapper.ToObject(json));
		}
	}
}
