/*
 * Declares the response payload classes, each a bag of public fields with no constructors,
 * properties or methods. They nest the Info types such as UserInfo, CharacterInfo,
 * CharacterItemInfo, GuildInfo and EventScoreInfo. Any field left unfilled keeps its C# default:
 * null for references, lists and Nullable values, false for bools and 0 for ints. Because of this,
 * only the Nullable fields can tell an absent value apart from zero. Several classes have no
 * fields at all, so an instance stands only for the fact that a reply of that kind arrived.
 */
using System;
using Solleren.Eagle.Network;

namespace Solleren.Eagle.Network
{
    /// <summary>
    /// Neither URL has an initializer, so either can be null when the payload lacks it. A string
    /// comparison against the request URL will then not match, and null has to be handled before it
    /// is used as an address.
    /// </summary>
    public class CheckVersionResponse
    {
				/// <summary>アップデート用のAPI URL（Requestのアップデート用URLと比較して、
				/// それ以外はRequestのURL、アップデートありの場合はこのURLへアップデートしてから
				/// 再度他のAPIにアクセスする）</summary>
				public string ApiUrl;
				/// <summary>アセットのURL（リソースの更新も実施する設定の場合はアップデート前に必ず通してください）</summary>
				public string AssetUrl;
    }
    
    /// <summary>
    /// Holds only a UserInfo reference, which stays null until assigned.
    /// </summary>
    public class LoginResponse
    {
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// Has no fields, so an instance carries nothing beyond its own type.
    /// </summary>
    public class LogoutResponse
    {
    }
    
    /// <summary>
    /// The sanitized name arrives as its own string field, separate from whatever name the caller
    /// sent, and it is null until set.
    /// </summary>
    public class SanitizeCharacterNameResponse
    {
				/// <summary>サニタイズ済みのキャラクター名</summary>
				public string SanitizedName;
    }
    
    /// <summary>
    /// Has no fields, like LogoutResponse, so its type is the whole result.
    /// </summary>
    public class TapGameStartResponse
    {
    }
    
    /// <summary>
    /// Success is a plain bool rather than a Nullable one, so a refusal and a missing value both
    /// read as false.
    /// </summary>
    public class AcceptGuildRequestResponse
    {
				/// <summary>成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Items is a List of CharacterItemInfo that is null, not empty, until assigned, so check it
    /// before iterating.
    /// </summary>
    public class AddCharacterItemResponse
    {
				/// <summary>キャラクターアイテム情報</summary>
				public System.Collections.Generic.List<CharacterItemInfo> Items;
    }
    
    /// <summary>
    /// Being Nullable, the code can stay null when none is given instead of reading as 0. A null
    /// value is therefore distinct from every number listed in the summary.
    /// </summary>
    public class ApplyUserAppRewardResponse
    {
				/// <summary>転送報酬適用済みのコード#VALUES:#NAME:送付失敗#VALUE:1;#NAME:特殊報酬付与#VALUE:1001;#NAME:すごろく存在確認済み#VALUE:2001;#NAME:すごロクセーブ記録済み#VALUE:2002;#NAME:すごろくプレゼント記録済み#VALUE:2003;#NAME:すごろくCP記録済み#VALUE:2004;#NAME:すごロクプレゼント受取済み#VALUE:2005;#NAME:すごロクCP受取済み#VALUE:2006;#NAME:グリード記録済み#VALUE:3001;#NAME:グリードプレゼント記録済み#VALUE:3002;#NAME:グリードCP記録済み#VALUE:3003;#NAME:グリードプレゼント受取済み#VALUE:3004;#NAME:グリードCP受取済み#VALUE:3005;</summary>
				public System.Nullable<Int32> AppRewardCode;
    }
    
    /// <summary>
    /// Has the same single-bool shape as AcceptGuildRequestResponse, and false also covers an unset
    /// value.
    /// </summary>
    public class ApproveGuildRequestResponse
    {
				/// <summary>成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// A list of Int32 ticket numbers. Nothing here sorts or removes duplicates, so order and
    /// repeats are whatever was filled in.
    /// </summary>
    public class BoxGachaContentsResponse
    {
				/// <summary>クリア済みの箱のチケット番号の一覧</summary>
				public System.Collections.Generic.List<Int32> BoxContents;
    }
    
    /// <summary>
    /// Reset is a plain bool, so a failed reset and an unset field both read as false.
    /// </summary>
    public class BoxGachaResetResponse
    {
				/// <summary>実行の成否</summary>
				public bool Reset;
    }
    
    /// <summary>
    /// The two Int32 lists are independent. Nothing here ties their lengths together or checks that
    /// BoxContents is a subset of BoxTotal.
    /// </summary>
    public class BoxGachaStatusResponse
    {
				/// <summary>全ガチャで出る品物の一覧</summary>
				public System.Collections.Generic.List<Int32> BoxTotal;
				/// <summary>獲得済の品物一覧</summary>
				public System.Collections.Generic.List<Int32> BoxContents;
    }
    
    /// <summary>
    /// Carries three updated snapshots at once. CharacterItems is a list, while UserInfo and
    /// CharacterInfo are single references; all three start as null.
    /// </summary>
    public class BuyShopItemResponse
    {
				/// <summary>更新後のキャラクターアイテム情報（追加したもの）</summary>
				public System.Collections.Generic.List<CharacterItemInfo> CharacterItems;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// Here CharacterItems is typed as one CharacterItemInfo, unlike the list of the same name in
    /// BuyShopItemResponse, so code shared between the two cannot read the field the same way.
    /// </summary>
    public class BuyTradeShopResponse
    {
				/// <summary>更新後のキャラクターアイテム情報</summary>
				public CharacterItemInfo CharacterItems;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// Has the same single-bool Success shape as the other guild request replies.
    /// </summary>
    public class CancelGuildRequestResponse
    {
				/// <summary>成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Has the same single CharacterEquipmentInfo field as ChangeCharacterEquipmentResponse, so
    /// code reading the equipment snapshot can handle both alike.
    /// </summary>
    public class ChangeAvatarCustomizeResponse
    {
				/// <summary>更新後のキャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// Shares its only field's name and type with ChangeAvatarCustomizeResponse and
    /// ListCharacterEquipmentResponse.
    /// </summary>
    public class ChangeCharacterEquipmentResponse
    {
				/// <summary>更新後のキャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// A single CharacterInfo reference, null until set.
    /// </summary>
    public class ChangeCharacterNameResponse
    {
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// A plain bool, where false stands both for a refused change and for a missing value.
    /// </summary>
    public class ChangeMembershipTypeResponse
    {
				/// <summary>参加形態変更可否</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Pairs the updated character with IsReplaced. IsReplaced defaults to false, so only an
    /// explicit true marks that a replacement happened.
    /// </summary>
    public class ChangeReplayBattleCommentResponse
    {
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>コメントが置き換えられたかどうか</summary>
				public bool IsReplaced;
    }
    
    /// <summary>
    /// A list of CharacterHoleInfo, with the same field name and type as UnlockedHoleListResponse.
    /// </summary>
    public class CharacterUnlockedHoleListResponse
    {
				/// <summary>解除済みコース情報</summary>
				public System.Collections.Generic.List<CharacterHoleInfo> UnlockedHoles;
    }
    
    /// <summary>
    /// Has the same single-bool Success shape as ClearTrialStageResponse.
    /// </summary>
    public class ClearTrialEventStageResponse
    {
				/// <summary>クリア成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Has the same single-bool Success shape as ClearTrialEventStageResponse.
    /// </summary>
    public class ClearTrialStageResponse
    {
				/// <summary>クリア成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Holds two snapshots side by side, the item and the equipment set, and each is null until
    /// set.
    /// </summary>
    public class CombineEquipmentResponse
    {
				/// <summary>更新後のキャラクターアイテム情報</summary>
				public CharacterItemInfo CharacterItemInfo;
				/// <summary>更新後のキャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// A single CharacterHoleInfo, which is also the type StartHoleResponse returns.
    /// </summary>
    public class ConfirmHoleResponse
    {
				/// <summary>コース情報</summary>
				public CharacterHoleInfo CharacterHoleInfo;
    }
    
    /// <summary>
    /// Allowed is a plain bool, so an unset field reads as not allowed.
    /// </summary>
    public class ConfirmTrialEventStageResponse
    {
				/// <summary>実行可能かどうか</summary>
				public bool Allowed;
    }
    
    /// <summary>
    /// Has the same single Allowed bool as ConfirmTrialEventStageResponse.
    /// </summary>
    public class ConfirmTrialStageResponse
    {
				/// <summary>実行可能かどうか</summary>
				public bool Allowed;
    }
    
    /// <summary>
    /// Uses the same Nullable code type as ApplyUserAppRewardResponse, but its summary lists fewer
    /// values. Null means no code was given.
    /// </summary>
    public class ConfirmUserAppRewardResponse
    {
				/// <summary>報酬確定済みのコード#VALUES:#NAME:送付失敗#VALUE:1;#NAME:特殊報酬付与#VALUE:1001;#NAME:すごロクセーブ記録済み#VALUE:2002;#NAME:すごロクプレゼント受取済み#VALUE:2005;#NAME:すごロクCP受取済み#VALUE:2006;#NAME:グリードプレゼント受取済み#VALUE:3004;#NAME:グリードCP受取済み#VALUE:3005;</summary>
				public System.Nullable<Int32> AppRewardCode;
    }
    
    /// <summary>
    /// Status is a plain int that reads 0 when unset. ProductId and UserInfo stay null until
    /// assigned.
    /// </summary>
    public class ConsumeAndroidReceiptResponse
    {
				/// <summary>レシート総主の課金ステータス</summary>
				public int Status;
				/// <summary>購入された商品の product Id</summary>
				public string ProductId;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// Mirrors ConsumeAndroidReceiptResponse with TransactionId in place of ProductId. Status and
    /// UserInfo keep the same types.
    /// </summary>
    public class ConsumeIosReceiptResponse
    {
				/// <summary>レシート総主の課金ステータス</summary>
				public int Status;
				/// <summary>取引ID</summary>
				public string TransactionId;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// CharacterId is a plain int, so an unset field reads as 0.
    /// </summary>
    public class CreateCharacterResponse
    {
				/// <summary>作成したキャラクターのID</summary>
				public int CharacterId;
    }
    
    /// <summary>
    /// Holds two references of the same ReplayBattleInfo type, one for each side, and nothing here
    /// checks either for null.
    /// </summary>
    public class CreateEncountReplayBattleResponse
    {
				/// <summary>リプバト情報</summary>
				public ReplayBattleInfo ReplayBattleInfo;
				/// <summary>相手側のリプバト情報</summary>
				public ReplayBattleInfo OpponentBattleInfo;
    }
    
    /// <summary>
    /// A single GuildInfo reference, null until set. EditGuildResponse and GetGuildInfoResponse use
    /// the same field.
    /// </summary>
    public class CreateGuildResponse
    {
				/// <summary>ギルド情報</summary>
				public GuildInfo GuildInfo;
    }
    
    /// <summary>
    /// A single GuildMessageInfo, null until set.
    /// </summary>
    public class CreateGuildMessageResponse
    {
				/// <summary>発言情報</summary>
				public GuildMessageInfo GuildMessageInfo;
    }
    
    /// <summary>
    /// Success is a plain bool that reads false when unset.
    /// </summary>
    public class CreateGuildRequestApplyResponse
    {
				/// <summary>申請したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Has the same single-bool shape as CreateGuildRequestApplyResponse.
    /// </summary>
    public class CreateGuildRequestInviteResponse
    {
				/// <summary>招待したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// ReplayBattleId is a plain int while ParentBattleId is Nullable, so only the parent link can
    /// be absent without reading as 0.
    /// </summary>
    public class CreateReplayBattleResponse
    {
				/// <summary>リプレイバトルID</summary>
				public int ReplayBattleId;
				/// <summary>親リプレイのリプレイバトルID（常磐戦専用の項目です）</summary>
				public System.Nullable<Int32> ParentBattleId;
    }
    
    /// <summary>
    /// LoginId is a string that stays null until set.
    /// </summary>
    public class DebugRegisterUserResponse
    {
				/// <summary>追加したアカウントの認証名</summary>
				public string LoginId;
    }
    
    /// <summary>
    /// Has the same single LoginId string as DebugRegisterUserResponse.
    /// </summary>
    public class DebugRemoveUserResponse
    {
				/// <summary>削除したアカウントの認証名</summary>
				public string LoginId;
    }
    
    /// <summary>
    /// Has no fields, so its type alone is the result.
    /// </summary>
    public class DecideReplayBattleHoleResponse
    {
    }
    
    /// <summary>
    /// Item holds one CharacterItemInfo. RemoveCharacterItemResponse uses the same field name and
    /// type.
    /// </summary>
    public class EditCharacterItemResponse
    {
				/// <summary>更新後のキャラクターアイテム情報</summary>
				public CharacterItemInfo Item;
    }
    
    /// <summary>
    /// Has the same single GuildInfo field as CreateGuildResponse.
    /// </summary>
    public class EditGuildResponse
    {
				/// <summary>ギルド情報</summary>
				public GuildInfo GuildInfo;
    }
    
    /// <summary>
    /// Has the same two fields, with the same types, as CombineEquipmentResponse.
    /// </summary>
    public class EnchantEquipmentResponse
    {
				/// <summary>更新後のキャラクターアイテム情報</summary>
				public CharacterItemInfo CharacterItemInfo;
				/// <summary>更新後のキャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// Has no fields.
    /// </summary>
    public class ErrorReportResponse
    {
    }
    
    /// <summary>
    /// The widest reward payload among these classes. The gold, experience and point counts are
    /// plain ints that read 0 when unset. The three team-event values are Nullable, so they can be
    /// absent rather than 0. The lists and snapshots may be null.
    /// </summary>
    public class FinishHoleResponse
    {
				/// <summary>解除されたコースの一覧</summary>
				public System.Collections.Generic.List<Int32> UnlockedHoleIds;
				/// <summary>更新後のコース情報</summary>
				public CharacterHoleInfo NextCharacterHoleInfo;
				/// <summary>獲得したゴールド</summary>
				public int RewardGold;
				/// <summary>獲得した経験値</summary>
				public int RewardExperience;
				/// <summary>獲得した報奨ポイント</summary>
				public int RewardGachaPoints;
				/// <summary>獲得したアイテム  日替わりコースで、プレゼントボックスに送られていた場合はnull</summary>
				public CharacterItemInfo RewardItem;
				/// <summary>
				/// Read alongside RewardItem, which its summary says can be null. This bool has no
				/// summary of its own and defaults to false when never set.
				/// </summary>
				public bool RewardItemIsPresent;
				/// <summary>獲得したボックスガチャメダルの内訳</summary>
				public System.Collections.Generic.List<MedalBonus> MedalBonuses;
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>獲得したチームパワーポイント</summary>
				public System.Nullable<Int32> TeamEventPp;
				/// <summary>獲得したTPコイン</summary>
				public System.Nullable<Int32> TeamEventTep;
				/// <summary>獲得したチームパワーポイントの際のコーフィシエント</summary>
				public System.Nullable<Int32> TeamEventPpCoefficient;
    }
    
    /// <summary>
    /// InitialReward and BestStrokeCount are Nullable, so each can be missing entirely.
    /// CharacterInfo and UserInfo are single references that start as null.
    /// </summary>
    public class FinishNightmareStageResponse
    {
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
				/// <summary>初回報酬が支給されたかどうか</summary>
				public System.Nullable<Boolean> InitialReward;
				/// <summary>クリア時のストローク数</summary>
				public System.Nullable<Int32> BestStrokeCount;
    }
    
    /// <summary>
    /// Shares its gold, experience, point, item-list, character and user fields with
    /// FinishTrialStageResponse. It has no UnlockedHoleIds and adds the two EP counts.
    /// </summary>
    public class FinishTrialEventStageResponse
    {
				/// <summary>獲得したゴールド</summary>
				public int RewardGold;
				/// <summary>獲得した経験値</summary>
				public int RewardExperience;
				/// <summary>獲得した報奨ポイント</summary>
				public int RewardGachaPoints;
				/// <summary>獲得したアイテム</summary>
				public System.Collections.Generic.List<CharacterItemInfo> RewardItems;
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
				/// <summary>The tees (EP) and platinum tees (rare EP) the stage gave.</summary>
				public int RewardEp;
				/// <summary>
				/// The second of the two counts described by the summary on RewardEp. Both are
				/// plain ints and read 0 when not set.
				/// </summary>
				public int RewardRareEp;
    }
    
    /// <summary>
    /// Matches FinishTrialEventStageResponse without the EP counts, plus UnlockedHoleIds as an
    /// Int32 list.
    /// </summary>
    public class FinishTrialStageResponse
    {
				/// <summary>解除されたコース（というか「進行可能なステージ」）の一覧</summary>
				public System.Collections.Generic.List<Int32> UnlockedHoleIds;
				/// <summary>獲得したゴールド</summary>
				public int RewardGold;
				/// <summary>獲得した経験値</summary>
				public int RewardExperience;
				/// <summary>獲得した報奨ポイント</summary>
				public int RewardGachaPoints;
				/// <summary>獲得したアイテム</summary>
				public System.Collections.Generic.List<CharacterItemInfo> RewardItems;
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>更新後のユーザー情報（アプリ起動時間の更新などで使います）</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// ItemList keeps the order it was filled in, and nothing here groups entries or counts
    /// duplicates.
    /// </summary>
    public class GachaExecuteResponse
    {
				/// <summary>ガチャから出てきたものの一覧</summary>
				public System.Collections.Generic.List<CharacterItemInfo> ItemList;
    }
    
    /// <summary>
    /// A plain Success bool that reads false when unset.
    /// </summary>
    public class GetAllItemsResponse
    {
				/// <summary>処理の成否</summary>
				public bool Success;
    }
    
    /// <summary>
    /// A single CharacterInfo, null until set.
    /// </summary>
    public class GetCharacterInfoResponse
    {
				/// <summary>キャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// Stages uses the same CharacterTrialStageLogInfo list type as GetTrialProgressResponse and
    /// GetTrialEventProgressResponse.
    /// </summary>
    public class GetCharacterTrialProgressResponse
    {
				/// <summary>常磐戦進捗一覧</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// SerialCode is a string that stays null until set.
    /// </summary>
    public class GetDistributionSerialCodeResponse
    {
				/// <summary>配布シリアルコード</summary>
				public string SerialCode;
    }
    
    /// <summary>
    /// Logs holds AllEventScoreLogInfo entries, the type whose CreateList yields exactly such a
    /// list.
    /// </summary>
    public class GetEventLogsResponse
    {
				/// <summary>イベントスコアログ情報の配列</summary>
				public System.Collections.Generic.List<AllEventScoreLogInfo> Logs;
    }
    
    /// <summary>
    /// Has the same single GuildInfo field as CreateGuildResponse.
    /// </summary>
    public class GetGuildInfoResponse
    {
				/// <summary>ギルド情報</summary>
				public GuildInfo GuildInfo;
    }
    
    /// <summary>
    /// Members and Stages are separate lists. Nothing here matches a stage entry to a member, so
    /// any pairing has to be done by the code that reads them.
    /// </summary>
    public class GetMembersTrialEventProgressResponse
    {
				/// <summary>所属ギルドメンバー</summary>
				public System.Collections.Generic.List<CharacterInfo> Members;
				/// <summary>常磐戦進捗一覧</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// Has the same two fields and types as GetMembersTrialEventProgressResponse.
    /// </summary>
    public class GetMembersTrialEventStageLogsResponse
    {
				/// <summary>ギルド所属メンバー情報</summary>
				public System.Collections.Generic.List<CharacterInfo> Members;
				/// <summary>常磐戦ログ</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// Has the same two fields and types as GetMembersTrialEventProgressResponse.
    /// </summary>
    public class GetMembersTrialProgressResponse
    {
				/// <summary>所属ギルドメンバー</summary>
				public System.Collections.Generic.List<CharacterInfo> Members;
				/// <summary>常磐戦進捗一覧</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// Has the same two fields and types as GetMembersTrialStageLogsResponse's event counterpart.
    /// </summary>
    public class GetMembersTrialStageLogsResponse
    {
				/// <summary>ギルド所属メンバー情報</summary>
				public System.Collections.Generic.List<CharacterInfo> Members;
				/// <summary>常磐戦ログ</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// RewardCodes is an Int32 list with no ordering or uniqueness enforced here, and it is null
    /// until assigned.
    /// </summary>
    public class GetNightmareRewardLogsResponse
    {
				/// <summary>報酬獲得済みのリワードコードの一覧#VALUES:#NAME:ナイトメア階層0001#VALUE:20010001;#NAME:ナイトメア階層0050#VALUE:20010050;#NAME:ナイトメア階層0100#VALUE:20010100;#NAME:ナイトメア階層0150#VALUE:20010150;#NAME:ナイトメア階層0200#VALUE:20010200;#NAME:ナイトメア階層0250#VALUE:20010250;#NAME:ナイトメア階層0300#VALUE:20010300;#NAME:ナイトメア階層0350#VALUE:20010350;#NAME:ナイトメア階層0400#VALUE:20010400;#NAME:ナイトメア階層0450#VALUE:20010450;#NAME:ナイトメア階層0500#VALUE:20010500;#NAME:ナイトメア階層0550#VALUE:20010550;#NAME:ナイトメア階層0600#VALUE:20010600;#NAME:ナイトメア階層0650#VALUE:20010650;#NAME:ナイトメア階層0700#VALUE:20010700;#NAME:ナイトメア階層0750#VALUE:20010750;#NAME:ナイトメア階層0800#VALUE:20010800;#NAME:ナイトメア階層0850#VALUE:20010850;#NAME:ナイトメア階層0900#VALUE:20010900;#NAME:ナイトメア階層0950#VALUE:20010950;#NAME:ナイトメア階層1000#VALUE:20011000;#NAME:ナイトメア階層1050#VALUE:20011050;#NAME:ナイトメア階層1100#VALUE:20011100;#NAME:ナイトメア階層1150#VALUE:20011150;#NAME:ナイトメア階層1200#VALUE:20011200;#NAME:ナイトメア階層1250#VALUE:20011250;#NAME:ナイトメア階層1300#VALUE:20011300;#NAME:ナイトメア階層1350#VALUE:20011350;#NAME:ナイトメア階層1400#VALUE:20011400;#NAME:ナイトメア階層1450#VALUE:20011450;#NAME:ナイトメア階層1500#VALUE:20011500;#NAME:ナイトメア階層1550#VALUE:20011550;#NAME:ナイトメア階層1600#VALUE:20011600;#NAME:ナイトメア階層1650#VALUE:20011650;#NAME:ナイトメア階層1700#VALUE:20011700;#NAME:ナイトメア階層1750#VALUE:20011750;#NAME:ナイトメア階層1800#VALUE:20011800;#NAME:ナイトメア階層1850#VALUE:20011850;#NAME:ナイトメア階層1900#VALUE:20011900;#NAME:ナイトメア階層1950#VALUE:20011950;#NAME:ナイトメア階層2000#VALUE:20012000;#NAME:ナイトメア階層2050#VALUE:20012050;#NAME:ナイトメア階層2100#VALUE:20012100;#NAME:ナイトメア階層2150#VALUE:20012150;#NAME:ナイトメア階層2200#VALUE:20012200;#NAME:ナイトメア階層2250#VALUE:20012250;#NAME:ナイトメア階層2300#VALUE:20012300;#NAME:ナイトメア階層2350#VALUE:20012350;#NAME:ナイトメア階層2400#VALUE:20012400;#NAME:ナイトメア階層2450#VALUE:20012450;#NAME:ナイトメア階層2500#VALUE:20012500;#NAME:ナイトメア階層2550#VALUE:20012550;#NAME:ナイトメア階層2600#VALUE:20012600;#NAME:ナイトメア階層2650#VALUE:20012650;#NAME:ナイトメア階層2700#VALUE:20012700;#NAME:ナイトメア階層2750#VALUE:20012750;#NAME:ナイトメア階層2800#VALUE:20012800;#NAME:ナイトメア階層2850#VALUE:20012850;#NAME:ナイトメア階層2900#VALUE:20012900;#NAME:ナイトメア階層2950#VALUE:20012950;#NAME:ナイトメア階層3000#VALUE:20013000;#NAME:ナイトメア階層3050#VALUE:20013050;#NAME:ナイトメア階層3100#VALUE:20013100;#NAME:ナイトメア階層3150#VALUE:20013150;#NAME:ナイトメア階層3200#VALUE:20013200;#NAME:ナイトメア階層3250#VALUE:20013250;#NAME:ナイトメア階層3300#VALUE:20013300;#NAME:ナイトメア階層3350#VALUE:20013350;#NAME:ナイトメア階層3400#VALUE:20013400;#NAME:ナイトメア階層3450#VALUE:20013450;#NAME:ナイトメア階層3500#VALUE:20013500;#NAME:ナイトメア階層3550#VALUE:20013550;#NAME:ナイトメア階層3600#VALUE:20013600;#NAME:ナイトメア階層3650#VALUE:20013650;#NAME:ナイトメア階層3700#VALUE:20013700;#NAME:ナイトメア階層3750#VALUE:20013750;#NAME:ナイトメア階層3800#VALUE:20013800;#NAME:ナイトメア階層3850#VALUE:20013850;#NAME:ナイトメア階層3900#VALUE:20013900;#NAME:ナイトメア階層3950#VALUE:20013950;#NAME:ナイトメア階層4000#VALUE:20014000;#NAME:ナイトメア階層4050#VALUE:20014050;#NAME:ナイトメア階層4100#VALUE:20014100;#NAME:ナイトメア階層4150#VALUE:20014150;#NAME:ナイトメア階層4200#VALUE:20014200;#NAME:ナイトメア階層4250#VALUE:20014250;#NAME:ナイトメア階層4300#VALUE:20014300;#NAME:ナイトメア階層4350#VALUE:20014350;#NAME:ナイトメア階層4400#VALUE:20014400;#NAME:ナイトメア階層4450#VALUE:20014450;#NAME:ナイトメア階層4500#VALUE:20014500;#NAME:ナイトメア階層4550#VALUE:20014550;#NAME:ナイトメア階層4600#VALUE:20014600;#NAME:ナイトメア階層4650#VALUE:20014650;#NAME:ナイトメア階層4700#VALUE:20014700;#NAME:ナイトメア階層4750#VALUE:20014750;#NAME:ナイトメア階層4800#VALUE:20014800;#NAME:ナイトメア階層4850#VALUE:20014850;#NAME:ナイトメア階層4900#VALUE:20014900;#NAME:ナイトメア階層4950#VALUE:20014950;#NAME:ナイトメア階層5000#VALUE:20015000;#NAME:ナイトメア階層5050#VALUE:20015050;#NAME:ナイトメア階層5100#VALUE:20015100;#NAME:ナイトメア階層5150#VALUE:20015150;#NAME:ナイトメア階層5200#VALUE:20015200;#NAME:ナイトメア階層5250#VALUE:20015250;#NAME:ナイトメア階層5300#VALUE:20015300;#NAME:ナイトメア階層5350#VALUE:20015350;#NAME:ナイトメア階層5400#VALUE:20015400;#NAME:ナイトメア階層5450#VALUE:20015450;#NAME:ナイトメア階層5500#VALUE:20015500;#NAME:ナイトメア階層5550#VALUE:20015550;#NAME:ナイトメア階層5600#VALUE:20015600;#NAME:ナイトメア階層5650#VALUE:20015650;#NAME:ナイトメア階層5700#VALUE:20015700;#NAME:ナイトメア階層5750#VALUE:20015750;#NAME:ナイトメア階層5800#VALUE:20015800;#NAME:ナイトメア階層5850#VALUE:20015850;#NAME:ナイトメア階層5900#VALUE:20015900;#NAME:ナイトメア階層5950#VALUE:20015950;#NAME:ナイトメア階層6000#VALUE:20016000;#NAME:ナイトメア階層6050#VALUE:20016050;#NAME:ナイトメア階層6100#VALUE:20016100;#NAME:ナイトメア階層6150#VALUE:20016150;#NAME:ナイトメア階層6200#VALUE:20016200;#NAME:ナイトメア階層6250#VALUE:20016250;#NAME:ナイトメア階層6300#VALUE:20016300;#NAME:ナイトメア階層6350#VALUE:20016350;#NAME:ナイトメア階層6400#VALUE:20016400;#NAME:ナイトメア階層6450#VALUE:20016450;#NAME:ナイトメア階層6500#VALUE:20016500;#NAME:ナイトメア階層6550#VALUE:20016550;#NAME:ナイトメア階層6600#VALUE:20016600;#NAME:ナイトメア階層6650#VALUE:20016650;#NAME:ナイトメア階層6700#VALUE:20016700;#NAME:ナイトメア階層6750#VALUE:20016750;#NAME:ナイトメア階層6800#VALUE:20016800;#NAME:ナイトメア階層6850#VALUE:20016850;#NAME:ナイトメア階層6900#VALUE:20016900;#NAME:ナイトメア階層6950#VALUE:20016950;#NAME:ナイトメア階層7000#VALUE:20017000;#NAME:ナイトメア階層7050#VALUE:20017050;#NAME:ナイトメア階層7100#VALUE:20017100;#NAME:ナイトメア階層7150#VALUE:20017150;#NAME:ナイトメア階層7200#VALUE:20017200;#NAME:ナイトメア階層7250#VALUE:20017250;#NAME:ナイトメア階層7300#VALUE:20017300;#NAME:ナイトメア階層7350#VALUE:20017350;#NAME:ナイトメア階層7400#VALUE:20017400;#NAME:ナイトメア階層7450#VALUE:20017450;#NAME:ナイトメア階層7500#VALUE:20017500;#NAME:ナイトメア階層7550#VALUE:20017550;#NAME:ナイトメア階層7600#VALUE:20017600;#NAME:ナイトメア階層7650#VALUE:20017650;#NAME:ナイトメア階層7700#VALUE:20017700;#NAME:ナイトメア階層7750#VALUE:20017750;#NAME:ナイトメア階層7800#VALUE:20017800;#NAME:ナイトメア階層7850#VALUE:20017850;#NAME:ナイトメア階層7900#VALUE:20017900;#NAME:ナイトメア階層7950#VALUE:20017950;#NAME:ナイトメア階層8000#VALUE:20018000;#NAME:ナイトメア階層8050#VALUE:20018050;#NAME:ナイトメア階層8100#VALUE:20018100;#NAME:ナイトメア階層8150#VALUE:20018150;#NAME:ナイトメア階層8200#VALUE:20018200;#NAME:ナイトメア階層8250#VALUE:20018250;#NAME:ナイトメア階層8300#VALUE:20018300;#NAME:ナイトメア階層8350#VALUE:20018350;#NAME:ナイトメア階層8400#VALUE:20018400;#NAME:ナイトメア階層8450#VALUE:20018450;#NAME:ナイトメア階層8500#VALUE:20018500;#NAME:ナイトメア階層8550#VALUE:20018550;#NAME:ナイトメア階層8600#VALUE:20018600;#NAME:ナイトメア階層8650#VALUE:20018650;#NAME:ナイトメア階層8700#VALUE:20018700;#NAME:ナイトメア階層8750#VALUE:20018750;#NAME:ナイトメア階層8800#VALUE:20018800;#NAME:ナイトメア階層8850#VALUE:20018850;#NAME:ナイトメア階層8900#VALUE:20018900;#NAME:ナイトメア階層8950#VALUE:20018950;#NAME:ナイトメア階層9000#VALUE:20019000;#NAME:ナイトメア階層9050#VALUE:20019050;#NAME:ナイトメア階層9100#VALUE:20019100;#NAME:ナイトメア階層9150#VALUE:20019150;#NAME:ナイトメア階層9200#VALUE:20019200;#NAME:ナイトメア階層9250#VALUE:20019250;#NAME:ナイトメア階層9300#VALUE:20019300;#NAME:ナイトメア階層9350#VALUE:20019350;#NAME:ナイトメア階層9400#VALUE:20019400;#NAME:ナイトメア階層9450#VALUE:20019450;#NAME:ナイトメア階層9500#VALUE:20019500;#NAME:ナイトメア階層9550#VALUE:20019550;#NAME:ナイトメア階層9600#VALUE:20019600;#NAME:ナイトメア階層9650#VALUE:20019650;#NAME:ナイトメア階層9700#VALUE:20019700;#NAME:ナイトメア階層9750#VALUE:20019750;#NAME:ナイトメア階層9800#VALUE:20019800;#NAME:ナイトメア階層9850#VALUE:20019850;#NAME:ナイトメア階層9900#VALUE:20019900;#NAME:ナイトメア階層9950#VALUE:20019950;#NAME:ナイトメア階層10000#VALUE:20020000;</summary>
				public System.Collections.Generic.List<Int32> RewardCodes;
    }
    
    /// <summary>
    /// A single NightmareStageRecordInfo, the same type that ListNightmareStageRankingResponse
    /// lists.
    /// </summary>
    public class GetNightmareStageRecordResponse
    {
				/// <summary>ナイトメアランキング情報</summary>
				public NightmareStageRecordInfo StageRecord;
    }
    
    /// <summary>
    /// A single ReplayBattleInfo, null until set.
    /// </summary>
    public class GetReplayBattleResponse
    {
				/// <summary>リプレイバトル情報</summary>
				public ReplayBattleInfo ReplayBattleInfo;
    }
    
    /// <summary>
    /// Logs is a list of ReplayBattleRankLogInfo that is null until assigned.
    /// </summary>
    public class GetReplayBattleRankLogResponse
    {
				/// <summary>リプレイバトルランキングログ情報の配列</summary>
				public System.Collections.Generic.List<ReplayBattleRankLogInfo> Logs;
    }
    
    /// <summary>
    /// Holds three separate score objects, each null until set. TeamRank reuses RankingEntityInfo,
    /// the same type ListRankingResponse uses for its entries.
    /// </summary>
    public class GetTeamEventInfoResponse
    {
				/// <summary>個人スコア情報</summary>
				public TeamEventIndividualScoreInfo IndividualScore;
				/// <summary>チームスコア情報</summary>
				public TeamEventTeamScoreInfo TeamScore;
				/// <summary>チーム順位情報</summary>
				public RankingEntityInfo TeamRank;
    }
    
    /// <summary>
    /// Members and Progress are independent lists, so this class does not tie their lengths or
    /// order together.
    /// </summary>
    public class GetTeamEventProgressResponse
    {
				/// <summary>所属ギルドメンバー</summary>
				public System.Collections.Generic.List<CharacterInfo> Members;
				/// <summary>進捗一覧</summary>
				public System.Collections.Generic.List<TeamEventIndividualScoreInfo> Progress;
    }
    
    /// <summary>
    /// Token is a string that stays null until set. LoginLoginResponse carries a Token of the same
    /// type.
    /// </summary>
    public class GetTokenResponse
    {
				/// <summary>新しいセッショントークン</summary>
				public string Token;
    }
    
    /// <summary>
    /// MyRecords has the same name and type as in ListTournamentRankingsResponse.
    /// </summary>
    public class GetTournamentScoreResponse
    {
				/// <summary>大会スコア情報</summary>
				public System.Collections.Generic.List<EventScoreInfo> MyRecords;
    }
    
    /// <summary>
    /// Has the same Stages list as GetCharacterTrialProgressResponse.
    /// </summary>
    public class GetTrialEventProgressResponse
    {
				/// <summary>常磐戦進捗一覧</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// Has the same Stages list as GetCharacterTrialProgressResponse.
    /// </summary>
    public class GetTrialProgressResponse
    {
				/// <summary>常磐戦進捗一覧</summary>
				public System.Collections.Generic.List<CharacterTrialStageLogInfo> Stages;
    }
    
    /// <summary>
    /// UserFlags is a list of UserFlagInfo. SetUserFlagResponse returns the same field.
    /// </summary>
    public class GetUserFlagsResponse
    {
				/// <summary>ユーザーフラグ情報</summary>
				public System.Collections.Generic.List<UserFlagInfo> UserFlags;
    }
    
    /// <summary>
    /// A single UserInfo, null until set.
    /// </summary>
    public class GetUserInfoResponse
    {
				/// <summary>ユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// TotalPayCp is a plain int, so an unset field reads as 0.
    /// </summary>
    public class GetUserTotalPayCpResponse
    {
				/// <summary>累計の課金CP</summary>
				public int TotalPayCp;
    }
    
    /// <summary>
    /// A single UserInfo snapshot that starts as null.
    /// </summary>
    public class GiveupNightmareStageResponse
    {
				/// <summary>更新後のユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// A single CharacterInfo snapshot that starts as null.
    /// </summary>
    public class GiveupReplayBattleResponse
    {
				/// <summary>キャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// Uses the name IsSuccess rather than the Success used by the other guild replies. It is still
    /// a plain bool that reads false when unset.
    /// </summary>
    public class JoinGuildResponse
    {
				/// <summary>ギルド加入の成否</summary>
				public bool IsSuccess;
    }
    
    /// <summary>
    /// A plain Success bool that reads false when unset.
    /// </summary>
    public class KickMemberResponse
    {
				/// <summary>成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// LastEnabledCourseCode is a plain int. LoginLoginResponse carries the same value under the
    /// name LastEnabledCourse.
    /// </summary>
    public class LastEnabledCourseResponse
    {
				/// <summary>開放済みコースの一番弱いもののコース番号</summary>
				public int LastEnabledCourseCode;
    }
    
    /// <summary>
    /// LastMessageTime is kept as a string and is not parsed into a date here. LastMessage may be
    /// null.
    /// </summary>
    public class LastGuildMessageResponse
    {
				/// <summary>GuildMessage情報のUpdateDate</summary>
				public string LastMessageTime;
				/// <summary>GuildMessage情報</summary>
				public GuildMessageInfo LastMessage;
    }
    
    /// <summary>
    /// Adds a Nullable GuildId to the fields of LastGuildMessageResponse, so a missing guild reads
    /// as null rather than 0.
    /// </summary>
    public class LastOwnGuildMessageResponse
    {
				/// <summary>ギルドID</summary>
				public System.Nullable<Int32> GuildId;
				/// <summary>GuildMessage情報のUpdateDate</summary>
				public string LastMessageTime;
				/// <summary>GuildMessage情報</summary>
				public GuildMessageInfo LastMessage;
    }
    
    /// <summary>
    /// Has the same single CharacterItems list as ListEquipmentByAttachPointResponse.
    /// </summary>
    public class ListAvatarCustomizeByAttachPointResponse
    {
				/// <summary>キャラクターアイテム情報の配列</summary>
				public System.Collections.Generic.List<CharacterItemInfo> CharacterItems;
    }
    
    /// <summary>
    /// Billings is a list of MasterBillingInfo that is null until set.
    /// </summary>
    public class ListBillingsResponse
    {
				/// <summary>課金の一覧</summary>
				public System.Collections.Generic.List<MasterBillingInfo> Billings;
    }
    
    /// <summary>
    /// Has the same single CharacterEquipmentInfo field as ChangeCharacterEquipmentResponse.
    /// </summary>
    public class ListCharacterEquipmentResponse
    {
				/// <summary>キャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// Items is a list of CharacterItemInfo that is null until assigned.
    /// </summary>
    public class ListCharacterItemsResponse
    {
				/// <summary>キャラクターアイテム情報の配列</summary>
				public System.Collections.Generic.List<CharacterItemInfo> Items;
    }
    
    /// <summary>
    /// Features holds FeatureFlagInfo entries, whose Create sets Extra to null when that key is
    /// absent.
    /// </summary>
    public class ListEnabledFeaturesResponse
    {
				/// <summary>ユーザが現在有効にできる機能フラグの一覧</summary>
				public System.Collections.Generic.List<FeatureFlagInfo> Features;
    }
    
    /// <summary>
    /// Has the same single CharacterItems list as ListAvatarCustomizeByAttachPointResponse.
    /// </summary>
    public class ListEquipmentByAttachPointResponse
    {
				/// <summary>キャラクターアイテム情報の配列</summary>
				public System.Collections.Generic.List<CharacterItemInfo> CharacterItems;
    }
    
    /// <summary>
    /// Pages is a total count that accompanies one page of GachaLog. It is a plain int, so it reads
    /// 0 when unset.
    /// </summary>
    public class ListGachaLogResponse
    {
				/// <summary>ガチャログ情報</summary>
				public System.Collections.Generic.List<GachaLogInfo> GachaLog;
				/// <summary>総ページ数</summary>
				public int Pages;
    }
    
    /// <summary>
    /// InviteList uses the GuildRequestInfo list type that ListGuildRequestsResponse also uses.
    /// </summary>
    public class ListGuildInvitationsResponse
    {
				/// <summary>設定済みのギルド申請一覧</summary>
				public System.Collections.Generic.List<GuildRequestInfo> InviteList;
    }
    
    /// <summary>
    /// GuildMembers is a list of CharacterInfo, and SpecialInvitationsCount is an int that reads 0
    /// when unset.
    /// </summary>
    public class ListGuildMembersResponse
    {
				/// <summary>ギルドメンバー情報</summary>
				public System.Collections.Generic.List<CharacterInfo> GuildMembers;
				/// <summary>特別ギルド招待カウント数</summary>
				public int SpecialInvitationsCount;
    }
    
    /// <summary>
    /// Pages accompanies the GuildMessages page. ListOwnGuildMessagesResponse adds a Nullable
    /// GuildId to the same fields.
    /// </summary>
    public class ListGuildMessagesResponse
    {
				/// <summary>ギルドメッセージ情報</summary>
				public System.Collections.Generic.List<GuildMessageInfo> GuildMessages;
				/// <summary>ページ総数</summary>
				public int Pages;
    }
    
    /// <summary>
    /// Invitations and applications arrive as two separate lists of the same type, and either can
    /// be null.
    /// </summary>
    public class ListGuildRequestsResponse
    {
				/// <summary>招待一覧</summary>
				public System.Collections.Generic.List<GuildRequestInfo> InviteList;
				/// <summary>申請一覧</summary>
				public System.Collections.Generic.List<GuildRequestInfo> ApplyList;
    }
    
    /// <summary>
    /// A list of CharacterInfo that is null until set.
    /// </summary>
    public class ListInvitableCharactersResponse
    {
				/// <summary>キャラクター情報</summary>
				public System.Collections.Generic.List<CharacterInfo> CharacterInfoList;
    }
    
    /// <summary>
    /// MyRank is Nullable and, per its summary, null when not yet obtained. MaxRank is declared as
    /// Int32, which is the same type as int, so it cannot be null.
    /// </summary>
    public class ListNightmareStageRankingResponse
    {
				/// <summary>ランキング情報</summary>
				public System.Collections.Generic.List<NightmareStageRecordInfo> Rankings;
				/// <summary>自分の順位。未取得の場合はnull</summary>
				public System.Nullable<Int32> MyRank;
				/// <summary>表示可能な最高順位</summary>
				public Int32 MaxRank;
    }
    
    /// <summary>
    /// Has the same page fields as ListGuildMessagesResponse plus a Nullable GuildId.
    /// </summary>
    public class ListOwnGuildMessagesResponse
    {
				/// <summary>ギルドID</summary>
				public System.Nullable<Int32> GuildId;
				/// <summary>ギルドメッセージ情報</summary>
				public System.Collections.Generic.List<GuildMessageInfo> GuildMessages;
				/// <summary>ページ総数</summary>
				public int Pages;
    }
    
    /// <summary>
    /// AllPresentCount and Pages are both plain ints, so 0 can mean either none or unset.
    /// </summary>
    public class ListPresentItemsResponse
    {
				/// <summary>プレゼントアイテム情報の配列</summary>
				public System.Collections.Generic.List<PresentItemInfo> Items;
				/// <summary>プレゼントアイテムの総数（複数項目つきプレゼントは含まない）</summary>
				public int AllPresentCount;
				/// <summary>ページ総数</summary>
				public int Pages;
    }
    
    /// <summary>
    /// Unlike in ListNightmareStageRankingResponse, MyRank here is a RankingEntityInfo object
    /// rather than a number, and it can be null until set.
    /// </summary>
    public class ListRankingResponse
    {
				/// <summary>あなたの順位情報</summary>
				public RankingEntityInfo MyRank;
				/// <summary>ランキング情報</summary>
				public System.Collections.Generic.List<RankingEntityInfo> Rankings;
				/// <summary>表示可能な最高順位</summary>
				public int MaxRank;
    }
    
    /// <summary>
    /// PointType and Points are plain ints. MyRecords is a list of the EventScoreInfo type rather
    /// than a single entry.
    /// </summary>
    public class ListTournamentRankingsResponse
    {
				/// <summary>ランキングタイプ</summary>
				public int PointType;
				/// <summary>ポイント</summary>
				public int Points;
				/// <summary>あなたの順位情報</summary>
				public System.Collections.Generic.List<EventScoreInfo> MyRecords;
				/// <summary>ランキング情報</summary>
				public System.Collections.Generic.List<EventScoreInfo> Rankings;
    }
    
    /// <summary>
    /// TransactionLogs is an Int32 list whose values the summary enumerates. Nothing here checks
    /// that the values fall within that set.
    /// </summary>
    public class ListTradeShopLogResponse
    {
				/// <summary>対象のキャラクターが所持している交換済み証の一覧#VALUES:#NAME:異常値#VALUE:0;#NAME:初心の道交換済み#VALUE:101;#NAME:白銀の湾岸交換済み#VALUE:102;#NAME:蒼天の樹海交換済み#VALUE:103;#NAME:冥界の洞窟交換済み#VALUE:104;#NAME:魔都の残滓交換済み#VALUE:105;#NAME:オーシャンクイーン2015交換済み#VALUE:106;#NAME:バベルの塔交換済み#VALUE:107;</summary>
				public System.Collections.Generic.List<Int32> TransactionLogs;
    }
    
    /// <summary>
    /// Applied is a single GuildRequestInfo that is null until set, and GuildList is a separate
    /// list.
    /// </summary>
    public class ListTransferableGuildsResponse
    {
				/// <summary>申請中のギルド</summary>
				public GuildRequestInfo Applied;
				/// <summary>ギルド情報リスト</summary>
				public System.Collections.Generic.List<GuildInfo> GuildList;
    }
    
    /// <summary>
    /// Locked is a plain bool that reads false when unset.
    /// </summary>
    public class LockHoleResponse
    {
				/// <summary>ロックに成功したかどうか。</summary>
				public bool Locked;
    }
    
    /// <summary>
    /// ItemInfo and TotalLoginDays are independent fields. TotalLoginDays is a plain int.
    /// </summary>
    public class LoginBonusResponse
    {
				/// <summary>プレゼントBOXに追加された報酬に関する情報</summary>
				public ItemInfo ItemInfo;
				/// <summary>ログインしている累計ログイン回数</summary>
				public int TotalLoginDays;
    }
    
    /// <summary>
    /// Bundles the session Token with user, character and equipment snapshots and two int counts.
    /// The int fields read 0 when unset.
    /// </summary>
    public class LoginLoginResponse
    {
				/// <summary>ユーザーのセッショントークン</summary>
				public string Token;
				/// <summary>ユーザー情報</summary>
				public UserInfo UserInfo;
				/// <summary>キャラクター情報。キャラクターを作成していなければnull</summary>
				public CharacterInfo CharacterInfo;
				/// <summary>キャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
				/// <summary>現時点での登録数</summary>
				public int ReplayBattleDataCount;
				/// <summary>開放済みコースの一番弱いもののコース番号</summary>
				public int LastEnabledCourse;
    }
    
    /// <summary>
    /// Holds four RankingEntityInfo lists, one per ranking kind. Each is independent and null until
    /// set.
    /// </summary>
    public class RankingTopResponse
    {
				/// <summary>クラスポイントランキング情報</summary>
				public System.Collections.Generic.List<RankingEntityInfo> ClassPointRankings;
				/// <summary>メダル数ランキング情報</summary>
				public System.Collections.Generic.List<RankingEntityInfo> MedalCountRankings;
				/// <summary>勝利数ランキング情報</summary>
				public System.Collections.Generic.List<RankingEntityInfo> WinCountRankings;
				/// <summary>プレイポイントランキング情報</summary>
				public System.Collections.Generic.List<RankingEntityInfo> PlayPointRankings;
    }
    
    /// <summary>
    /// Has fields identical in name and type to those of ReceivePresentItemResponse, so the same
    /// handling code can read either one.
    /// </summary>
    public class ReceiveAllPresentItemResponse
    {
				/// <summary>プレゼントボックスから削除したプレゼントアイテムのIDリスト</summary>
				public System.Collections.Generic.List<Int32> ReceivedIds;
				/// <summary>存在していれば単一項目プレゼントの次のページを取ります</summary>
				public int Pages;
				/// <summary>未受領プレゼント数</summary>
				public int UnreceivedCount;
				/// <summary>未受領数上限までの残り数(所持数上限ではない)</summary>
				public int RestCount;
				/// <summary>ユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// Has fields identical to those of ReceiveAllPresentItemResponse. Pages, UnreceivedCount and
    /// RestCount are plain ints that read 0 when unset.
    /// </summary>
    public class ReceivePresentItemResponse
    {
				/// <summary>プレゼントボックスから削除したプレゼントアイテムのIDリスト</summary>
				public System.Collections.Generic.List<Int32> ReceivedIds;
				/// <summary>存在していれば単一項目プレゼントの次のページを取ります</summary>
				public int Pages;
				/// <summary>未受領プレゼント数</summary>
				public int UnreceivedCount;
				/// <summary>未受領数上限までの残り数(所持数上限ではない)</summary>
				public int RestCount;
				/// <summary>ユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// SendingRequestId is Nullable, so its absence reads as null rather than 0.
    /// SendingRequestGuild is a separate reference that can also be null.
    /// </summary>
    public class RecommendedGuildsResponse
    {
				/// <summary>申請中のギルド情報</summary>
				public GuildInfo SendingRequestGuild;
				/// <summary>ギルド申請ID</summary>
				public System.Nullable<Int32> SendingRequestId;
				/// <summary>ギルド情報</summary>
				public System.Collections.Generic.List<GuildInfo> Guilds;
    }
    
    /// <summary>
    /// A plain Success bool that reads false when unset.
    /// </summary>
    public class RejectGuildRequestResponse
    {
				/// <summary>成功したかどうか</summary>
				public bool Success;
    }
    
    /// <summary>
    /// Has the same single Item field as EditCharacterItemResponse.
    /// </summary>
    public class RemoveCharacterItemResponse
    {
				/// <summary>削除されたキャラクターアイテム情報</summary>
				public CharacterItemInfo Item;
    }
    
    /// <summary>
    /// A single CharacterInfo that starts as null.
    /// </summary>
    public class ResetCharacterResponse
    {
				/// <summary>キャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// A single UserInfo that starts as null.
    /// </summary>
    public class ResetUserResponse
    {
				/// <summary>ユーザー情報</summary>
				public UserInfo UserInfo;
    }
    
    /// <summary>
    /// A single CharacterInfo that starts as null.
    /// </summary>
    public class RetireAllUnfinishedReplayBattleResponse
    {
				/// <summary>キャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// Bundles a success flag, the reward info and the updated character.
    /// </summary>
    public class SaveHolePlayRecordResponse
    {
				/// <summary>
				/// Has no summary. Like the other bools here it reads false when unset, so false
				/// cannot be told apart from a missing value.
				/// </summary>
				public bool IsSuccess;
				/// <summary>報酬情報</summary>
				public ReplayBattleRewardInfo RewardInfo;
				/// <summary>キャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// TutorialStep is a plain int, so an unset field reads as step 0.
    /// </summary>
    public class SaveTutorialProgressResponse
    {
				/// <summary>現時点でセーブされているステップ番号</summary>
				public int TutorialStep;
    }
    
    /// <summary>
    /// Has the same Guilds field name and type as RecommendedGuildsResponse.
    /// </summary>
    public class SearchGuildResponse
    {
				/// <summary>ギルド情報</summary>
				public System.Collections.Generic.List<GuildInfo> Guilds;
    }
    
    /// <summary>
    /// Has the same single int CharacterId as CreateCharacterResponse.
    /// </summary>
    public class SelectCharacterResponse
    {
				/// <summary>選択したキャラクターのID</summary>
				public int CharacterId;
    }
    
    /// <summary>
    /// Price is a plain int. SellCharacterItemResponse carries the price alone, without the
    /// equipment snapshot.
    /// </summary>
    public class SellCharacterEquipmentResponse
    {
				/// <summary>売却額</summary>
				public int Price;
				/// <summary>キャラクター装備情報</summary>
				public CharacterEquipmentInfo CharacterEquipmentInfo;
    }
    
    /// <summary>
    /// Price is a plain int that reads 0 when unset.
    /// </summary>
    public class SellCharacterItemResponse
    {
				/// <summary>売却額</summary>
				public int Price;
    }
    
    /// <summary>
    /// Has the same UserFlags list as GetUserFlagsResponse.
    /// </summary>
    public class SetUserFlagResponse
    {
				/// <summary>ユーザーフラグ情報</summary>
				public System.Collections.Generic.List<UserFlagInfo> UserFlags;
    }
    
    /// <summary>
    /// Started, SessionKey and CharacterHoleInfo arrive together. SessionKey is a string that stays
    /// null when unset.
    /// </summary>
    public class StartHoleResponse
    {
				/// <summary>実行できたかどうか</summary>
				public bool Started;
				/// <summary>受付セッションキー</summary>
				public string SessionKey;
				/// <summary>更新後のコース情報</summary>
				public CharacterHoleInfo CharacterHoleInfo;
    }
    
    /// <summary>
    /// Has the same Allowed and SessionKey fields as StartTrialEventStageResponse and
    /// StartTrialStageResponse.
    /// </summary>
    public class StartNightmareStageResponse
    {
				/// <summary>実行できたかどうか</summary>
				public bool Allowed;
				/// <summary>リザルトレスポンスに渡すキー</summary>
				public string SessionKey;
    }
    
    /// <summary>
    /// A single HolePlayRecordInfo that is null until set.
    /// </summary>
    public class StartReplayBattleHoleResponse
    {
				/// <summary>プレイ情報</summary>
				public HolePlayRecordInfo HolePlayRecordInfo;
    }
    
    /// <summary>
    /// Has the same two fields as StartNightmareStageResponse.
    /// </summary>
    public class StartTrialEventStageResponse
    {
				/// <summary>実行可能かどうか</summary>
				public bool Allowed;
				/// <summary>リザルトレスポンスに渡すキー</summary>
				public string SessionKey;
    }
    
    /// <summary>
    /// Has the same two fields as StartNightmareStageResponse.
    /// </summary>
    public class StartTrialStageResponse
    {
				/// <summary>実行可能かどうか</summary>
				public bool Allowed;
				/// <summary>リザルトレスポンスに渡すキー</summary>
				public string SessionKey;
    }
    
    /// <summary>
    /// A single CharacterItemInfo that is null until set.
    /// </summary>
    public class SwitchLockCharacterEquipmentResponse
    {
				/// <summary>更新後のキャラクターアイテム情報</summary>
				public CharacterItemInfo CharacterItemInfo;
    }
    
    /// <summary>
    /// Unlocked is a plain bool that reads false when unset.
    /// </summary>
    public class UnlockAllHolesResponse
    {
				/// <summary>解除の成功したかどうか。</summary>
				public bool Unlocked;
    }
    
    /// <summary>
    /// Has the same single Unlocked bool as UnlockAllHolesResponse.
    /// </summary>
    public class UnlockHoleResponse
    {
				/// <summary>解除の成功したかどうか。</summary>
				public bool Unlocked;
    }
    
    /// <summary>
    /// Has the same UnlockedHoles list as CharacterUnlockedHoleListResponse.
    /// </summary>
    public class UnlockedHoleListResponse
    {
				/// <summary>解除済みコース情報</summary>
				public System.Collections.Generic.List<CharacterHoleInfo> UnlockedHoles;
    }
    
    /// <summary>
    /// A single CharacterInfo that starts as null.
    /// </summary>
    public class UseCharacterItemResponse
    {
				/// <summary>更新後のキャラクター情報</summary>
				public CharacterInfo CharacterInfo;
    }
    
    /// <summary>
    /// Pairs Success with AllPresentCount. The same two fields appear in UsePassCodeResponse and
    /// UseSerialCodeResponse.
    /// </summary>
    public class UseInviteCodeResponse
    {
				/// <summary>成否</summary>
				public bool Success;
				/// <summary>報酬プレゼント数</summary>
				public int AllPresentCount;
    }
    
    /// <summary>
    /// Has the same two fields as UseInviteCodeResponse.
    /// </summary>
    public class UsePassCodeResponse
    {
				/// <summary>成否</summary>
				public bool Success;
				/// <summary>報酬プレゼント数</summary>
				public int AllPresentCount;
    }
    
    /// <summary>
    /// Has the same two fields as UseInviteCodeResponse. Both are plain types, so they read false
    /// and 0 when unset.
    /// </summary>
    public class UseSerialCodeResponse
    {
				/// <summary>成否</summary>
				public bool Success;
				/// <summary>報酬プレゼント数</summary>
				public int AllPresentCount;
    }
}
