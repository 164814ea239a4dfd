/*
 * Declares each server call the game can make as one method that takes plain ids, codes, strings
 * and flags and returns a Task of that call's own response type. Almost every call names the
 * acting character by characterId, and guild calls also take a guildId. The interface does not
 * check whether calls come in order, such as a start before a finish. Several calls have
 * parameters of the same type next to each other, so a swapped argument still compiles; the notes
 * below point these out.
 */
using System.Collections.Generic;

using Solleren.IteratorTasks;

namespace Solleren.Eagle.Network {
    /// <summary>
    /// The calls that the game makes; each returns a cold task, started by WebAPI.StartTask or ContinueWithTask.
    /// </summary>
    public interface APIInterface {
        /// <summary>
        /// Approve, cancel and reject each take the characterId with the guild request's own id,
        /// and no guildId; only CreateGuildRequestApply takes the guildId.
        /// </summary>
        Task<ApproveGuildRequestResponse> ApproveGuildRequestAsync(int characterId, int guildRequestId);
        /// <summary>
        /// Status and reset take the same pair, characterId and gachaCode, so a reset can be
        /// followed by a status read with the same arguments.
        /// </summary>
        Task<BoxGachaResetResponse> BoxGachaResetAsync(int characterId, int gachaCode);
        Task<BoxGachaStatusResponse> BoxGachaStatusAsync(int characterId, int gachaCode);
        Task<BuyTradeShopResponse> BuyTradeShopAsync(int characterId, int lineupCode);
        Task<CancelGuildRequestResponse> CancelGuildRequestAsync(int characterId, int guildRequestId);
        /// <summary>
        /// Both the acting characterId and the targetCharacterId are ints, so swapping them
        /// compiles. KickMember has the same issue. membershipType is a plain int code.
        /// </summary>
        Task<ChangeMembershipTypeResponse> ChangeMembershipTypeAsync(int guildId, int characterId, int targetCharacterId, int membershipType);
        /// <summary>
        /// clientVersion is an int here but a string in ErrorReport and LoginLogin, so callers need
        /// both forms of the version.
        /// </summary>
        Task<CheckVersionResponse> CheckVersionAsync(int platform, int clientVersion);
        /// <summary>
        /// Like GetUserFlags, GetUserInfo, ListEnabledFeatures, TapGameStart, ListBillings and
        /// SaveTutorialProgress, this takes no characterId.
        /// </summary>
        Task<CreateCharacterResponse> CreateCharacterAsync(string name, int gender);
        /// <summary>
        /// The bools come as recommended, autoApprove here, but as autoApprove, specialInvitation,
        /// recommended in EditGuild. Passing them in the wrong order still compiles.
        /// </summary>
        Task<CreateGuildResponse> CreateGuildAsync(int characterId, string name, string comment, bool recommended, bool autoApprove);
        Task<CreateGuildMessageResponse> CreateGuildMessageAsync(int guildId, int characterId, string message);
        Task<CreateGuildRequestApplyResponse> CreateGuildRequestApplyAsync(int guildId, int characterId);
        Task<CreateReplayBattleResponse> CreateReplayBattleAsync(int characterId, int holeSetCode);
        Task<EditGuildResponse> EditGuildAsync(int guildId, int characterId, string name, string comment, bool autoApprove, bool specialInvitation, bool recommended);
        /// <summary>
        /// clientTime is a float, unlike the int times and counts in the other calls.
        /// </summary>
        Task<ErrorReportResponse> ErrorReportAsync(string text, string clientVersion, int characterId, float clientTime, string logType);
        /// <summary>
        /// Finish and give-up calls carry a sessionKey string. The start calls take no such key, so
        /// callers must hold it between the two steps.
        /// </summary>
        Task<FinishHoleResponse> FinishHoleAsync(int characterId, string sessionKey, int strokeCount, int playPoints);
        /// <summary>
        /// Takes the same arguments as FinishTrialStage, with trialEventCode added after
        /// characterId.
        /// </summary>
        Task<FinishTrialEventStageResponse> FinishTrialEventStageAsync(int characterId, int trialEventCode, string sessionKey, bool isStageClear, int achievedTrophyCount, int playPoints, float clearTime);
        Task<FinishTrialStageResponse> FinishTrialStageAsync(int characterId, string sessionKey, bool isStageClear, int achievedTrophyCount, int playPoints, float clearTime);
        Task<GachaExecuteResponse> GachaExecuteAsync(int characterId, int gachaCode, int drawTypeCode);
        Task<GetMembersTrialEventProgressResponse> GetMembersTrialEventProgressAsync(int guildId, int trialEventCode);
        Task<GetTeamEventInfoResponse> GetTeamEventInfoAsync(int characterId, int teamEventCode);
        Task<GetTrialEventProgressResponse> GetTrialEventProgressAsync(int characterId, int trialEventCode);
        Task<GetUserFlagsResponse> GetUserFlagsAsync();
        Task<GetUserInfoResponse> GetUserInfoAsync();
        /// <summary>
        /// Takes only characterId and sessionKey, with no stroke count or stage code.
        /// </summary>
        Task<GiveupNightmareStageResponse> GiveupNightmareStageAsync(int characterId, string sessionKey);
        Task<JoinGuildResponse> JoinGuildAsync(int characterId, int guildId);
        Task<KickMemberResponse> KickMemberAsync(int guildId, int characterId, int targetCharacterId);
        Task<LastOwnGuildMessageResponse> LastOwnGuildMessageAsync(int characterId);
        Task<ListCharacterEquipmentResponse> ListCharacterEquipmentAsync(int characterId);
        Task<ListEnabledFeaturesResponse> ListEnabledFeaturesAsync();
        /// <summary>
        /// This call and the other page calls (own guild messages, present items, ranking) take a
        /// page number after the ids.
        /// </summary>
        Task<ListGachaLogResponse> ListGachaLogAsync(int characterId, int page);
        Task<ListGuildMembersResponse> ListGuildMembersAsync(int guildId);
        Task<ListGuildRequestsResponse> ListGuildRequestsAsync(int guildId, int characterId);
        Task<ListOwnGuildMessagesResponse> ListOwnGuildMessagesAsync(int characterId, int page);
        Task<ListPresentItemsResponse> ListPresentItemsAsync(int characterId, int page);
        /// <summary>
        /// rankingType, term and page are all ints in a row, so they are easy to swap.
        /// </summary>
        Task<ListRankingResponse> ListRankingAsync(int characterId, int rankingType, int term, int page);
        Task<ListTournamentRankingsResponse> ListTournamentRankingsAsync(int characterId, int eventCode, int pointType);
        Task<ListTradeShopLogResponse> ListTradeShopLogAsync(int characterId);
        Task<LoginBonusResponse> LoginBonusAsync(int characterId);
        Task<LoginLoginResponse> LoginLoginAsync(string loginId, string clientVersion, string deviceId, string deviceInfo);
        Task<RecommendedGuildsResponse> RecommendedGuildsAsync(int characterId);
        Task<RejectGuildRequestResponse> RejectGuildRequestAsync(int characterId, int guildRequestId);
        Task<RetireAllUnfinishedReplayBattleResponse> RetireAllUnfinishedReplayBattleAsync(int characterId);
        /// <summary>
        /// Unlike nearly every other call, this puts replayBattleId first and characterId third.
        /// playRecord is sent as one string.
        /// </summary>
        Task<SaveHolePlayRecordResponse> SaveHolePlayRecordAsync(int replayBattleId, int masterHoleCode, int characterId, string playRecord);
        Task<SaveTutorialProgressResponse> SaveTutorialProgressAsync(int tutorialStep);
        Task<SearchGuildResponse> SearchGuildAsync(int characterId, string keyword);
        /// <summary>
        /// Takes a list of item ids, so many items can be sold in one call; SellCharacterItem takes
        /// one id.
        /// </summary>
        Task<SellCharacterEquipmentResponse> SellCharacterEquipmentAsync(int characterId, List<int> characterItemIds);
        /// <summary>
        /// Key and value are both strings. GetUserFlags reads them back with no arguments.
        /// </summary>
        Task<SetUserFlagResponse> SetUserFlagAsync(string key, string value);
        Task<StartNightmareStageResponse> StartNightmareStageAsync(int characterId, int nightmareStageCode);
        /// <summary>
        /// Takes the same three ints as DecideReplayBattleHole.
        /// </summary>
        Task<StartReplayBattleHoleResponse> StartReplayBattleHoleAsync(int characterId, int replayBattleId, int masterHoleCode);
        Task<SwitchLockCharacterEquipmentResponse> SwitchLockCharacterEquipmentAsync(int characterId, int characterItemId);
        Task<TapGameStartResponse> TapGameStartAsync();
        Task<UnlockedHoleListResponse> UnlockedHoleListAsync(int characterId);
        Task<UseInviteCodeResponse> UseInviteCodeAsync(int characterId, string inviteCode);
        Task<UsePassCodeResponse> UsePassCodeAsync(int characterId, string passCode);
        Task<UseSerialCodeResponse> UseSerialCodeAsync(int characterId, string serialCode);
        Task<ListCharacterItemsResponse> ListCharacterItemsAsync(int characterId);
        Task<BuyShopItemResponse> BuyShopItemAsync(int characterId, int lineupCode);
        Task<SellCharacterItemResponse> SellCharacterItemAsync(int characterId, int characterItemId);
        Task<UseCharacterItemResponse> UseCharacterItemAsync(int characterId, int characterItemId);
        Task<ListBillingsResponse> ListBillingsAsync();
        /// <summary>
        /// Takes the store receipt and its signature as strings, with no characterId.
        /// </summary>
        Task<ConsumeAndroidReceiptResponse> ConsumeAndroidReceiptAsync(string receipt, string signature);
        /// <summary>
        /// ConfirmHole and StartHole take the same characterId and masterHoleCode.
        /// </summary>
        Task<ConfirmHoleResponse> ConfirmHoleAsync(int characterId, int masterHoleCode);
        Task<StartHoleResponse> StartHoleAsync(int characterId, int masterHoleCode);
        /// <summary>
        /// Main and sub item ids go in separate lists, matching the main item and sub items of each
        /// equipment slot.
        /// </summary>
        Task<ChangeCharacterEquipmentResponse> ChangeCharacterEquipmentAsync(int characterId, List<int> mainCharacterItemIds, List<int> subCharacterItemIds);
        Task<ListAvatarCustomizeByAttachPointResponse> ListAvatarCustomizeByAttachPointAsync(int characterId, int attachPoint);
        Task<ChangeAvatarCustomizeResponse> ChangeAvatarCustomizeAsync(int characterId, int attachPoint, int characterItemId);
        /// <summary>
        /// Combine takes a list of material items, while Enchant takes a single material id.
        /// </summary>
        Task<CombineEquipmentResponse> CombineEquipmentAsync(int characterId, int baseCharacterItemId, List<int> materialCharacterItemIds);
        Task<EnchantEquipmentResponse> EnchantEquipmentAsync(int characterId, int baseCharacterItemId, int materialCharacterItemId);
        Task<DecideReplayBattleHoleResponse> DecideReplayBattleHoleAsync(int characterId, int replayBattleId, int masterHoleCode);
        Task<GetGuildInfoResponse> GetGuildInfoAsync(int guildId);
        /// <summary>
        /// Confirm and start take the same four ints, with round before stageNumber.
        /// </summary>
        Task<ConfirmTrialEventStageResponse> ConfirmTrialEventStageAsync(int characterId, int trialEventCode, int round, int stageNumber);
        Task<StartTrialEventStageResponse> StartTrialEventStageAsync(int characterId, int trialEventCode, int round, int stageNumber);
        /// <summary>
        /// The sessionKey comes before nightmareStageCode and strokeCount here, unlike FinishHole,
        /// where strokeCount follows the key directly.
        /// </summary>
        Task<FinishNightmareStageResponse> FinishNightmareStageAsync(int characterId, string sessionKey, int nightmareStageCode, int strokeCount);
    }
}
