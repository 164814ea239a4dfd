/*
 * Holds one ranking or score row (a point type, an optional rank, a character, a name and a value)
 * and converts it between LitJson data and a JSON-shaped string. Parse and ParseList parse text
 * with JsonMapper and pass the tree to Create or CreateList, and CreateList runs Create on each
 * element. Rank is the only Nullable member. Create sets it to null when the key is missing, and
 * ToString writes the literal null for it.
 */
using System.Collections.Generic;
using System.Linq;
using LitJson;

namespace Solleren.Eagle.Network
{
	/// <summary>クエストイベントスコア情報</summary>
	/// <para> EventScoreInfo </para>
	[System.Serializable]
	public class EventScoreInfo
	{
		/// <summary>ポイント種別#VALUES:#NAME:グミ採集-comコイン獲得#VALUE:11;#NAME:グミ採集-bbaコイン獲得#VALUE:21;#NAME:グミ採集-dfcコイン獲得#VALUE:31;#NAME:トライアスロン合体SV-comコイン獲得#VALUE:12;#NAME:トライアスロン合体SV-bbaコイン獲得#VALUE:22;#NAME:トライアスロン合体SV-dfcコイン獲得#VALUE:32;#NAME:トライアスロン合体SV-スコア獲得(自分)#VALUE:41;#NAME:トライアスロン合体SV-スコア獲得(チーム)#VALUE:51;#NAME:トライアスロン合体EX-comコイン獲得#VALUE:13;#NAME:トライアスロン合体EX-bbaコイン獲得#VALUE:23;#NAME:トライアスロン合体EX-dfcコイン獲得#VALUE:33;#NAME:トライアスロン合体EX-スコア獲得(自分)#VALUE:42;#NAME:トライアスロン合体EX-スコア獲得(チーム)#VALUE:52;#NAME:激突!?荒漏出中になった前回-gooコイン獲得#VALUE:14;#NAME:激突!?荒漏出中になった前回-raguコイン獲得#VALUE:24;#NAME:暗雲のハントカーニバル-comコイン獲得#VALUE:15;#NAME:暗雲のハントカーニバル-bbaコイン獲得#VALUE:25;#NAME:暗雲のハントカーニバル-dfcコイン獲得#VALUE:35;#NAME:魔王の逆襲-老いたハンタコイン獲得#VALUE:16;#NAME:魔王の逆襲-血のハンタコイン獲得#VALUE:26;#NAME:魔王の逆襲-煉のハンタコイン獲得#VALUE:36;#NAME:甦れ!謎の天体SPDX!-yardコイン獲得#VALUE:17;#NAME:甦れ!謎の天体SPDX!-airコイン獲得#VALUE:27;#NAME:甦れ!謎の天体SPDX!-詠唱#VALUE:37;#NAME:甦れ!謎の天体SPDX!-ジェット#VALUE:47;#NAME:???-優コイン獲得#VALUE:18;#NAME:???-寂コイン獲得#VALUE:28;#NAME:???-睦コイン獲得#VALUE:38;#NAME:サイコビートスタジアム-スプラッシュスタイルコイン獲得#VALUE:19;#NAME:サイコビートスタジアム-インモースタイルコイン獲得#VALUE:29;#NAME:サイコビートスタジアム-ムーンスタイルコイン獲得#VALUE:39;#NAME:アスレチックデイズ-バトル-KS獲得#VALUE:110;#NAME:アスレチックデイズ-ゴール-KS獲得#VALUE:120;#NAME:TP計#VALUE:99;#NAME:TEP#VALUE:990;#NAME:個人ランキング#VALUE:9901;#NAME:クラスランキング#VALUE:9902;#NAME:TP詳細#VALUE:9903;#NAME:魔王の逆襲神乗り切り#VALUE:9904;#NAME:激突!?荒漏出中になった前回-荒らしミッション達成#VALUE:9905;#NAME:魔王の逆襲完了#VALUE:9906;</summary>
		public int PointType { get; set; }
		
		/// <summary>順位</summary>
		public int? Rank { get; set; }

		/// <summary>キャラクターID</summary>
		public int CharacterId { get; set; }

		/// <summary>スコアランキングのスコア名</summary>
		public string Name { get; set; }
		
		/// <summary>スコアランキングの値</summary>
		public int Value { get; set; }

		/// <summary>コンストラクタ</summary>
		public EventScoreInfo()
		{
		}
		
		/// <summary>フルコンストラクタ</summary>
		public EventScoreInfo(int pointType, int? rank, int characterId, string name, int value)
		{
			PointType = pointType;
			Rank = rank;
			CharacterId = characterId;
			Name = name;
			Value = value;
		}
		
		/// <summary>文字列への変換定義</summary>
		public override string ToString()
		{
			// Rank prints as a bare number when it has a value and as the word null otherwise.
			// Name is quoted as-is, and a null Name prints as an empty quoted string.
			var arguments = new[]
			{
				"\"pointType\":" + PointType.ToString(),
				"\"rank\":" + (Rank.HasValue ? Rank.ToString() : "null"),
				"\"characterId\":" + CharacterId.ToString(),
				"\"name\":\"" + Name + "\"",
				"\"value\":" + Value.ToString()
			};
			// For example, PointType 11, Rank null, CharacterId 7, Name "a" and Value 300 give
			// {"pointType":11,"rank":null,"characterId":7,"name":"a","value":300}.
			return "{" + string.Join(",", arguments) + "}";
		}

		/// <summary>JSONデータからの作成</summary>
		/// <returns> EventScoreInfo </returns>
		public static EventScoreInfo Create(JsonData jsonData)
		{
			// A null tree returns null rather than an empty instance.
			if (jsonData == null) return null;

			var instance = new EventScoreInfo();
			
			// pointType
			{
				JsonData v;
				if (jsonData.TryGetValue("pointType", out v)) instance.PointType = (int)v;
			}
			
			// rank
			{
				JsonData v;
				// Rank is read through the nullable cast. A missing key leaves it null, which
				// ToString renders as null rather than 0.
				if (jsonData.TryGetValue("rank", out v)) instance.Rank = (int?)v;
				else instance.Rank = null;
			}
			
			// characterId
			{
				JsonData v;
				// A missing key for a non-nullable field falls back to 0 or null from the
				// constructor, so an absent value and a real 0 look alike.
				if (jsonData.TryGetValue("characterId", out v)) instance.CharacterId = (int)v;
			}
			
			// name
			{
				JsonData v;
				if (jsonData.TryGetValue("name", out v)) instance.Name = (string)v;
			}
			
			// value
			{
				JsonData v;
				if (jsonData.TryGetValue("value", out v)) instance.Value = (int)v;
			}

			return instance;
		}
		
		public static List<EventScoreInfo> CreateList(JsonData jsonData)
		{
			if (jsonData == null) return null;
			var list = new List<EventScoreInfo>();
			// The loop indexes from 0 to Count-1, so the tree must be an array. An empty array
			// yields an empty list.
			for (var i = 0; i < jsonData.Count; i++) list.Add(Create(jsonData[i]));
			return list;
		}
		
		public static EventScoreInfo Parse(string json)
		{
			// JsonMapper.ToObject builds only the generic tree, and Create performs the mapping
			// onto this type.
			return Create(JsonMapper.ToObject(json));
		}
		
		public static List<EventScoreInfo> ParseList(string json)
		{
			return CreateList(JsonMapper.ToObject(json));
		}
	}
}
