/*
 * Turns each game endpoint into a task. Args packs the arguments into a JSON object, and Call
 * wraps a Post coroutine that sends them to BaseUrl plus the path. Post hands the reply text and
 * the endpoint's parser lambda to ParseResponse, or sends a transport failure to ErrorHandler. An
 * endpoint method only builds the task; the post happens when that task runs. The instance fields
 * (BaseUrl, SessionToken, ErrorHandler and the common parameters) apply to every call made through
 * it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using LitJson;
using Solleren.IteratorTasks;
using UnityEngine;

namespace Solleren.Eagle.Network {
    /// <summary>
    /// On a failed request, Post calls the handler with RESTART, -1, the error message and a null
    /// target scene.
    /// </summary>
    public delegate void RpcErrorHandler(string errorType, int code, string message, string targetScene);

    /// <summary>
    /// The API's settings and hooks, and one cold task per endpoint that the game calls.
    /// </summary>
    public partial class API {
        /// <summary>The error type of a failure that sends the player back to the title.</summary>
        public const string RESTART = "RESTART";

        /// <summary>
        /// Joined to each path by plain concatenation. Every path here starts with "/", so a base
        /// URL ending in "/" gives a doubled slash.
        /// </summary>
        public string BaseUrl { get; set; }
        public string SessionToken { get; set; }
        /// <summary>
        /// The text of every transport-failure error. In debug builds the URL, the request JSON and
        /// the raw error are added after it.
        /// </summary>
        public string DefaultErrorMessage = "通信エラーが発生しました。";

        /// <summary>Used when a call passes no error callback; throws RpcException, so a task faults.</summary>
        public RpcErrorHandler ErrorHandler = (errorType, code, message, targetScene) => {
            throw new RpcException(errorType, code, message, targetScene);
        };

        /// <summary>Merged into the arguments of every request.</summary>
        public Dictionary<string, string> commonParameterList = new Dictionary<string, string>();

        public event Action<Dictionary<string, string>> OnResponseHeadersReceived;

        /// <summary>Raised with each successful reply, after the caller's callback.</summary>
        public event Action<JsonData> Responded;

        public API(string baseUrl) {
            BaseUrl = baseUrl;
        }

        void Log(string message) {
            Debug.Log("[API] " + message);
        }

        /// <summary>
        /// Turns a null or empty reply into a JsonException; any other text is returned unchanged.
        /// </summary>
        string Validate(string jsonText) {
            if (string.IsNullOrEmpty(jsonText)) {
                throw new JsonException("Empty response");
            }
            return jsonText;
        }

        /// <summary>
        /// Raises the event only when something has subscribed to it.
        /// </summary>
        void RaiseResponded(JsonData jsonData) {
            if (Responded != null) {
                Responded(jsonData);
            }
        }

        /// <summary>
        /// An empty query gives "?", and "?a=1" gives "?a=1&amp;", so the next parameter can be
        /// appended directly.
        /// </summary>
        static string AddQueryDelimiter(string query) {
            return string.IsNullOrEmpty(query) ? "?" : query + "&";
        }

        /// <summary>A JSON object from key/value pairs; lists of ints become arrays.</summary>
        static JsonData Args(params object[] pairs) {
            // The type is set explicitly, so even a call with no pairs sends a JSON object.
            var args = new JsonData();
            args.SetJsonType(JsonType.Object);
            // Reads the array as key, value, key, value. An odd count makes pairs[i + 1] run past
            // the end, and a repeated key overwrites the earlier value.
            for (int i = 0; i < pairs.Length; i += 2) {
                object value = pairs[i + 1];
                // Floats are widened to double because LitJson's JsonData wraps double, not float.
                // The widened value keeps float precision, so 0.1f is sent as about
                // 0.100000001490116.
                args[(string)pairs[i]] = value == null ? null
                    : value is List<int> ? ToJson((List<int>)value)
                    : value is float ? new JsonData((double)(float)value)
                    : new JsonData(value);
            }
            return args;
        }

        static List<int> Ints(JsonData jsonData) {
            if (jsonData == null) return null;
            var list = new List<int>();
            // Every element must convert to int. An empty array gives an empty list, while a
            // missing field returns null before this loop.
            for (int i = 0; i < jsonData.Count; i++) list.Add((int)jsonData[i]);
            return list;
        }

        static int? NullableInt(JsonData jsonData) {
            // A null field gives null, and a field holding 7 gives 7.
            return jsonData == null ? (int?)null : (int)jsonData;
        }

        static string NullableString(JsonData jsonData) {
            return jsonData == null ? null : (string)jsonData;
        }

        /// <summary>A cold task that posts the arguments to the path and parses the reply; a failure throws RpcException.</summary>
        Task<T> Call<T>(string path, JsonData args, Func<JsonData, T> parser, bool requiredToken = true, [CallerMemberName] string method = "") {
            // CallerMemberName supplies the endpoint's own name, such as "BuyShopItemAsync". The
            // last five characters are cut to give "BuyShopItem" for ParseResponse, so every
            // caller's name has to end in Async.
            return new Task<T>(success => Post(method.Substring(0, method.Length - "Async".Length), path, requiredToken, args, parser, success));
        }

        IEnumerator Post<T>(string methodName, string path, bool requiredToken, JsonData args, Func<JsonData, T> parser, Action<T> success) {
            string text = null;
            string errorText = null;
            // Each step of the request is passed through unchanged so the task waits on it. The
            // two callbacks leave the reply in text or the failure in errorText.
            foreach (object step in PostTextFromWww(BaseUrl + path, requiredToken, args, null, null,
                x => { text = x; },
                x => { errorText = x; }
            )) {
                yield return step;
            }
            // A transport failure always becomes RESTART with code -1. With the default handler
            // this throws RpcException, and success is never called on this branch.
            if (errorText != null) {
                // Debug builds add the URL, the JSON arguments and the error text, each on a new
                // line.
                ErrorHandler(RESTART, -1, DefaultErrorMessage + (Debug.isDebugBuild ? "\n" + BaseUrl + path + " " + args.ToJson() + "\n" + errorText : string.Empty), null);
            }
            else {
                // Only here does the endpoint's parser see the reply, together with the success
                // callback and the current ErrorHandler.
                ParseResponse(methodName, text, parser, success, ErrorHandler);
            }
        }

        /// <summary>
        /// Success is the server's own flag, so a request that reaches the server but is refused
        /// still completes the task, with false. Callers have to check it.
        /// </summary>
        public Task<ApproveGuildRequestResponse> ApproveGuildRequestAsync(int characterId, int guildRequestId) {
            return Call("/guilds/requests/approve", Args("characterId", characterId, "guildRequestId", guildRequestId),
                j => new ApproveGuildRequestResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// Reset is the server's answer, and false completes the task instead of faulting it.
        /// </summary>
        public Task<BoxGachaResetResponse> BoxGachaResetAsync(int characterId, int gachaCode) {
            return Call("/gachas/box/reset", Args("characterId", characterId, "gachaCode", gachaCode),
                j => new BoxGachaResetResponse { Reset = (bool)j.GetValueOrDefault("reset") });
        }

        /// <summary>
        /// Each list is null when its field is missing or null, and otherwise holds one int per
        /// array element in reply order. The two lists are parsed separately and not compared here.
        /// </summary>
        public Task<BoxGachaStatusResponse> BoxGachaStatusAsync(int characterId, int gachaCode) {
            return Call("/gachas/box/status", Args("characterId", characterId, "gachaCode", gachaCode),
                j => new BoxGachaStatusResponse {
                    BoxTotal = Ints(j.GetValueOrDefault("boxTotal")),
                    BoxContents = Ints(j.GetValueOrDefault("boxContents"))
                });
        }

        /// <summary>
        /// CharacterItems is parsed with CharacterItemInfo.Create, where BuyShopItemAsync uses
        /// CreateList for the same key.
        /// </summary>
        public Task<BuyTradeShopResponse> BuyTradeShopAsync(int characterId, int lineupCode) {
            return Call("/trade_shop/buy", Args("characterId", characterId, "lineupCode", lineupCode),
                j => new BuyTradeShopResponse {
                    CharacterItems = CharacterItemInfo.Create(j.GetValueOrDefault("characterItems")),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo"))
                });
        }

        /// <summary>
        /// A refused cancel completes with Success false, the same as an approval.
        /// </summary>
        public Task<CancelGuildRequestResponse> CancelGuildRequestAsync(int characterId, int guildRequestId) {
            return Call("/guilds/requests/cancel", Args("characterId", characterId, "guildRequestId", guildRequestId),
                j => new CancelGuildRequestResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// Sends both the acting and the target character ids, with the membership type as a plain
        /// int.
        /// </summary>
        public Task<ChangeMembershipTypeResponse> ChangeMembershipTypeAsync(int guildId, int characterId, int targetCharacterId, int membershipType) {
            return Call("/guilds/members/change_type", Args("guildId", guildId, "characterId", characterId, "targetCharacterId", targetCharacterId, "membershipType", membershipType),
                j => new ChangeMembershipTypeResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// One of the two calls here that pass false for requiredToken. It returns the API and
        /// asset base URLs as strings.
        /// </summary>
        public Task<CheckVersionResponse> CheckVersionAsync(int platform, int clientVersion) {
            return Call("/version/check", Args("platform", platform, "clientVersion", clientVersion),
                j => new CheckVersionResponse {
                    ApiUrl = (string)j.GetValueOrDefault("apiUrl"),
                    AssetUrl = (string)j.GetValueOrDefault("assetUrl")
                }, false);
        }

        /// <summary>
        /// Unlike most calls, it sends no character id; the new id comes back as CharacterId, read
        /// with a plain cast.
        /// </summary>
        public Task<CreateCharacterResponse> CreateCharacterAsync(string name, int gender) {
            return Call("/characters/create", Args("name", name, "gender", gender),
                j => new CreateCharacterResponse { CharacterId = (int)j.GetValueOrDefault("characterId") });
        }

        /// <summary>
        /// The two bools go into the request as JSON booleans through JsonData's object
        /// constructor.
        /// </summary>
        public Task<CreateGuildResponse> CreateGuildAsync(int characterId, string name, string comment, bool recommended, bool autoApprove) {
            return Call("/guilds/create", Args("characterId", characterId, "name", name, "comment", comment, "recommended", recommended, "autoApprove", autoApprove),
                j => new CreateGuildResponse { GuildInfo = GuildInfo.Create(j.GetValueOrDefault("guildInfo")) });
        }

        /// <summary>
        /// The created message comes back already parsed by GuildMessageInfo.Create.
        /// </summary>
        public Task<CreateGuildMessageResponse> CreateGuildMessageAsync(int guildId, int characterId, string message) {
            return Call("/guilds/messages/create", Args("guildId", guildId, "characterId", characterId, "message", message),
                j => new CreateGuildMessageResponse { GuildMessageInfo = GuildMessageInfo.Create(j.GetValueOrDefault("guildMessageInfo")) });
        }

        /// <summary>
        /// The guild id comes before the character id here, the reverse of JoinGuildAsync. Key
        /// names, not argument order, identify each value in the JSON object.
        /// </summary>
        public Task<CreateGuildRequestApplyResponse> CreateGuildRequestApplyAsync(int guildId, int characterId) {
            return Call("/guilds/requests/apply", Args("guildId", guildId, "characterId", characterId),
                j => new CreateGuildRequestApplyResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// ParentBattleId is read with NullableInt, so a missing or null field gives null instead
        /// of a number.
        /// </summary>
        public Task<CreateReplayBattleResponse> CreateReplayBattleAsync(int characterId, int holeSetCode) {
            return Call("/replay_battles/create", Args("characterId", characterId, "holeSetCode", holeSetCode),
                j => new CreateReplayBattleResponse {
                    ReplayBattleId = (int)j.GetValueOrDefault("replayBattleId"),
                    ParentBattleId = NullableInt(j.GetValueOrDefault("parentBattleId"))
                });
        }

        /// <summary>
        /// Sends all seven values in one object; a null name or comment becomes a null entry
        /// through Args' null branch.
        /// </summary>
        public Task<EditGuildResponse> EditGuildAsync(int guildId, int characterId, string name, string comment, bool autoApprove, bool specialInvitation, bool recommended) {
            return Call("/guilds/edit", Args("guildId", guildId, "characterId", characterId, "name", name, "comment", comment, "autoApprove", autoApprove, "specialInvitation", specialInvitation, "recommended", recommended),
                j => new EditGuildResponse { GuildInfo = GuildInfo.Create(j.GetValueOrDefault("guildInfo")) });
        }

        /// <summary>
        /// clientTime goes through Args' float branch, so 12.5f is sent as the double 12.5. The
        /// reply's contents are ignored and an empty response is returned.
        /// </summary>
        public Task<ErrorReportResponse> ErrorReportAsync(string text, string clientVersion, int characterId, float clientTime, string logType) {
            return Call("/errors/report", Args("text", text, "clientVersion", clientVersion, "characterId", characterId, "clientTime", clientTime, "logType", logType),
                j => new ErrorReportResponse());
        }

        /// <summary>
        /// Only the three team-event fields use NullableInt; every other number and flag is read
        /// with a plain cast. RewardItem is parsed as one item, while MedalBonuses is a list.
        /// </summary>
        public Task<FinishHoleResponse> FinishHoleAsync(int characterId, string sessionKey, int strokeCount, int playPoints) {
            return Call("/holes/finish", Args("characterId", characterId, "sessionKey", sessionKey, "strokeCount", strokeCount, "playPoints", playPoints),
                j => new FinishHoleResponse {
                    UnlockedHoleIds = Ints(j.GetValueOrDefault("unlockedHoleIds")),
                    NextCharacterHoleInfo = CharacterHoleInfo.Create(j.GetValueOrDefault("nextCharacterHoleInfo")),
                    RewardGold = (int)j.GetValueOrDefault("rewardGold"),
                    RewardExperience = (int)j.GetValueOrDefault("rewardExperience"),
                    RewardGachaPoints = (int)j.GetValueOrDefault("rewardGachaPoints"),
                    RewardItem = CharacterItemInfo.Create(j.GetValueOrDefault("rewardItem")),
                    RewardItemIsPresent = (bool)j.GetValueOrDefault("rewardItemIsPresent"),
                    MedalBonuses = MedalBonus.CreateList(j.GetValueOrDefault("medalBonuses")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")),
                    TeamEventPp = NullableInt(j.GetValueOrDefault("teamEventPp")),
                    TeamEventTep = NullableInt(j.GetValueOrDefault("teamEventTep")),
                    TeamEventPpCoefficient = NullableInt(j.GetValueOrDefault("teamEventPpCoefficient"))
                });
        }

        /// <summary>
        /// Sends the same finish data as FinishTrialStageAsync plus the event code, and its reply
        /// includes the user info but no unlocked holes.
        /// </summary>
        public Task<FinishTrialEventStageResponse> FinishTrialEventStageAsync(int characterId, int trialEventCode, string sessionKey, bool isStageClear, int achievedTrophyCount, int playPoints, float clearTime) {
            return Call("/trial_events/stages/finish", Args("characterId", characterId, "trialEventCode", trialEventCode, "sessionKey", sessionKey, "isStageClear", isStageClear, "achievedTrophyCount", achievedTrophyCount, "playPoints", playPoints, "clearTime", clearTime),
                j => new FinishTrialEventStageResponse {
                    RewardGold = (int)j.GetValueOrDefault("rewardGold"),
                    RewardExperience = (int)j.GetValueOrDefault("rewardExperience"),
                    RewardGachaPoints = (int)j.GetValueOrDefault("rewardGachaPoints"),
                    RewardItems = CharacterItemInfo.CreateList(j.GetValueOrDefault("rewardItems")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo"))
                });
        }

        /// <summary>
        /// clearTime is widened from float to double by Args, and UnlockedHoleIds is null when the
        /// reply leaves it out.
        /// </summary>
        public Task<FinishTrialStageResponse> FinishTrialStageAsync(int characterId, string sessionKey, bool isStageClear, int achievedTrophyCount, int playPoints, float clearTime) {
            return Call("/trials/stages/finish", Args("characterId", characterId, "sessionKey", sessionKey, "isStageClear", isStageClear, "achievedTrophyCount", achievedTrophyCount, "playPoints", playPoints, "clearTime", clearTime),
                j => new FinishTrialStageResponse {
                    UnlockedHoleIds = Ints(j.GetValueOrDefault("unlockedHoleIds")),
                    RewardGold = (int)j.GetValueOrDefault("rewardGold"),
                    RewardExperience = (int)j.GetValueOrDefault("rewardExperience"),
                    RewardGachaPoints = (int)j.GetValueOrDefault("rewardGachaPoints"),
                    RewardItems = CharacterItemInfo.CreateList(j.GetValueOrDefault("rewardItems")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo"))
                });
        }

        /// <summary>
        /// ItemList holds every item in the reply's itemList array, in reply order.
        /// </summary>
        public Task<GachaExecuteResponse> GachaExecuteAsync(int characterId, int gachaCode, int drawTypeCode) {
            return Call("/gachas/execute", Args("characterId", characterId, "gachaCode", gachaCode, "drawTypeCode", drawTypeCode),
                j => new GachaExecuteResponse { ItemList = CharacterItemInfo.CreateList(j.GetValueOrDefault("itemList")) });
        }

        /// <summary>
        /// Keyed by guild, not by character, it returns the members and their stage logs as two
        /// separate lists.
        /// </summary>
        public Task<GetMembersTrialEventProgressResponse> GetMembersTrialEventProgressAsync(int guildId, int trialEventCode) {
            return Call("/trial_events/members_progress", Args("guildId", guildId, "trialEventCode", trialEventCode),
                j => new GetMembersTrialEventProgressResponse {
                    Members = CharacterInfo.CreateList(j.GetValueOrDefault("members")),
                    Stages = CharacterTrialStageLogInfo.CreateList(j.GetValueOrDefault("stages"))
                });
        }

        /// <summary>
        /// The character's score, the team's score and the team's rank are parsed as three separate
        /// objects.
        /// </summary>
        public Task<GetTeamEventInfoResponse> GetTeamEventInfoAsync(int characterId, int teamEventCode) {
            return Call("/team_events/info", Args("characterId", characterId, "teamEventCode", teamEventCode),
                j => new GetTeamEventInfoResponse {
                    IndividualScore = TeamEventIndividualScoreInfo.Create(j.GetValueOrDefault("individualScore")),
                    TeamScore = TeamEventTeamScoreInfo.Create(j.GetValueOrDefault("teamScore")),
                    TeamRank = RankingEntityInfo.Create(j.GetValueOrDefault("teamRank"))
                });
        }

        /// <summary>
        /// The single-character form of GetMembersTrialEventProgressAsync, returning only the stage
        /// logs.
        /// </summary>
        public Task<GetTrialEventProgressResponse> GetTrialEventProgressAsync(int characterId, int trialEventCode) {
            return Call("/trial_events/progress", Args("characterId", characterId, "trialEventCode", trialEventCode),
                j => new GetTrialEventProgressResponse { Stages = CharacterTrialStageLogInfo.CreateList(j.GetValueOrDefault("stages")) });
        }

        /// <summary>
        /// Args() with no pairs still sends an empty JSON object, and the call keeps the default
        /// requiredToken of true.
        /// </summary>
        public Task<GetUserFlagsResponse> GetUserFlagsAsync() {
            return Call("/users/flags", Args(),
                j => new GetUserFlagsResponse { UserFlags = UserFlagInfo.CreateList(j.GetValueOrDefault("userFlags")) });
        }

        /// <summary>
        /// Like GetUserFlagsAsync, it sends an empty object and needs the token.
        /// </summary>
        public Task<GetUserInfoResponse> GetUserInfoAsync() {
            return Call("/users/info", Args(),
                j => new GetUserInfoResponse { UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo")) });
        }

        /// <summary>
        /// Ends the nightmare session named by sessionKey and returns the refreshed user info.
        /// </summary>
        public Task<GiveupNightmareStageResponse> GiveupNightmareStageAsync(int characterId, string sessionKey) {
            return Call("/nightmare/giveup", Args("characterId", characterId, "sessionKey", sessionKey),
                j => new GiveupNightmareStageResponse { UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo")) });
        }

        /// <summary>
        /// Reads the key "isSuccess", not the "success" key that the other guild calls read.
        /// </summary>
        public Task<JoinGuildResponse> JoinGuildAsync(int characterId, int guildId) {
            return Call("/guilds/join", Args("characterId", characterId, "guildId", guildId),
                j => new JoinGuildResponse { IsSuccess = (bool)j.GetValueOrDefault("isSuccess") });
        }

        /// <summary>
        /// Sends both the acting and the target character ids, as ChangeMembershipTypeAsync does.
        /// </summary>
        public Task<KickMemberResponse> KickMemberAsync(int guildId, int characterId, int targetCharacterId) {
            return Call("/guilds/members/kick", Args("guildId", guildId, "characterId", characterId, "targetCharacterId", targetCharacterId),
                j => new KickMemberResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// All three fields can be absent: GuildId and LastMessageTime map null to null, and
        /// LastMessage is whatever GuildMessageInfo.Create makes of a missing field.
        /// </summary>
        public Task<LastOwnGuildMessageResponse> LastOwnGuildMessageAsync(int characterId) {
            return Call("/guilds/messages/last", Args("characterId", characterId),
                j => new LastOwnGuildMessageResponse {
                    GuildId = NullableInt(j.GetValueOrDefault("guildId")),
                    LastMessageTime = NullableString(j.GetValueOrDefault("lastMessageTime")),
                    LastMessage = GuildMessageInfo.Create(j.GetValueOrDefault("lastMessage"))
                });
        }

        /// <summary>
        /// Returns one equipment object for the character, not a list of items.
        /// </summary>
        public Task<ListCharacterEquipmentResponse> ListCharacterEquipmentAsync(int characterId) {
            return Call("/characters/equipment", Args("characterId", characterId),
                j => new ListCharacterEquipmentResponse { CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo")) });
        }

        /// <summary>
        /// Sends no arguments and lists the enabled features as parsed by
        /// FeatureFlagInfo.CreateList.
        /// </summary>
        public Task<ListEnabledFeaturesResponse> ListEnabledFeaturesAsync() {
            return Call("/features/list", Args(),
                j => new ListEnabledFeaturesResponse { Features = FeatureFlagInfo.CreateList(j.GetValueOrDefault("features")) });
        }

        /// <summary>
        /// page picks one page of the log, and Pages is read with a plain cast.
        /// </summary>
        public Task<ListGachaLogResponse> ListGachaLogAsync(int characterId, int page) {
            return Call("/gachas/log", Args("characterId", characterId, "page", page),
                j => new ListGachaLogResponse {
                    GachaLog = GachaLogInfo.CreateList(j.GetValueOrDefault("gachaLog")),
                    Pages = (int)j.GetValueOrDefault("pages")
                });
        }

        /// <summary>
        /// SpecialInvitationsCount comes back beside the members and is read with a plain cast.
        /// </summary>
        public Task<ListGuildMembersResponse> ListGuildMembersAsync(int guildId) {
            return Call("/guilds/members", Args("guildId", guildId),
                j => new ListGuildMembersResponse {
                    GuildMembers = CharacterInfo.CreateList(j.GetValueOrDefault("guildMembers")),
                    SpecialInvitationsCount = (int)j.GetValueOrDefault("specialInvitationsCount")
                });
        }

        /// <summary>
        /// Splits the guild's requests into invitations and applications, read from two reply keys.
        /// </summary>
        public Task<ListGuildRequestsResponse> ListGuildRequestsAsync(int guildId, int characterId) {
            return Call("/guilds/requests", Args("guildId", guildId, "characterId", characterId),
                j => new ListGuildRequestsResponse {
                    InviteList = GuildRequestInfo.CreateList(j.GetValueOrDefault("inviteList")),
                    ApplyList = GuildRequestInfo.CreateList(j.GetValueOrDefault("applyList"))
                });
        }

        /// <summary>
        /// Paged like ListGachaLogAsync, but GuildId is read with NullableInt.
        /// </summary>
        public Task<ListOwnGuildMessagesResponse> ListOwnGuildMessagesAsync(int characterId, int page) {
            return Call("/guilds/messages", Args("characterId", characterId, "page", page),
                j => new ListOwnGuildMessagesResponse {
                    GuildId = NullableInt(j.GetValueOrDefault("guildId")),
                    GuildMessages = GuildMessageInfo.CreateList(j.GetValueOrDefault("guildMessages")),
                    Pages = (int)j.GetValueOrDefault("pages")
                });
        }

        /// <summary>
        /// Returns one page of items along with AllPresentCount and Pages.
        /// </summary>
        public Task<ListPresentItemsResponse> ListPresentItemsAsync(int characterId, int page) {
            return Call("/presents/list", Args("characterId", characterId, "page", page),
                j => new ListPresentItemsResponse {
                    Items = PresentItemInfo.CreateList(j.GetValueOrDefault("items")),
                    AllPresentCount = (int)j.GetValueOrDefault("allPresentCount"),
                    Pages = (int)j.GetValueOrDefault("pages")
                });
        }

        /// <summary>
        /// MyRank is parsed on its own, apart from the page of Rankings, and MaxRank is read with a
        /// plain cast.
        /// </summary>
        public Task<ListRankingResponse> ListRankingAsync(int characterId, int rankingType, int term, int page) {
            return Call("/rankings/list", Args("characterId", characterId, "rankingType", rankingType, "term", term, "page", page),
                j => new ListRankingResponse {
                    MyRank = RankingEntityInfo.Create(j.GetValueOrDefault("myRank")),
                    Rankings = RankingEntityInfo.CreateList(j.GetValueOrDefault("rankings")),
                    MaxRank = (int)j.GetValueOrDefault("maxRank")
                });
        }

        /// <summary>
        /// The reply repeats pointType next to the points, the character's own records and the
        /// rankings.
        /// </summary>
        public Task<ListTournamentRankingsResponse> ListTournamentRankingsAsync(int characterId, int eventCode, int pointType) {
            return Call("/rankings/tournament", Args("characterId", characterId, "eventCode", eventCode, "pointType", pointType),
                j => new ListTournamentRankingsResponse {
                    PointType = (int)j.GetValueOrDefault("pointType"),
                    Points = (int)j.GetValueOrDefault("points"),
                    MyRecords = EventScoreInfo.CreateList(j.GetValueOrDefault("myRecords")),
                    Rankings = EventScoreInfo.CreateList(j.GetValueOrDefault("rankings"))
                });
        }

        /// <summary>
        /// TransactionLogs goes through Ints, so it is null when the field is absent.
        /// </summary>
        public Task<ListTradeShopLogResponse> ListTradeShopLogAsync(int characterId) {
            return Call("/trade_shop/log", Args("characterId", characterId),
                j => new ListTradeShopLogResponse { TransactionLogs = Ints(j.GetValueOrDefault("transactionLogs")) });
        }

        /// <summary>
        /// The reward is parsed with ItemInfo.Create, not as a character item, and TotalLoginDays
        /// is read with a plain cast.
        /// </summary>
        public Task<LoginBonusResponse> LoginBonusAsync(int characterId) {
            return Call("/login/bonus", Args("characterId", characterId),
                j => new LoginBonusResponse {
                    ItemInfo = ItemInfo.Create(j.GetValueOrDefault("itemInfo")),
                    TotalLoginDays = (int)j.GetValueOrDefault("totalLoginDays")
                });
        }

        /// <summary>
        /// Also passes false for requiredToken. Its reply carries Token together with the user,
        /// character and equipment info, plus two counts read with plain casts.
        /// </summary>
        public Task<LoginLoginResponse> LoginLoginAsync(string loginId, string clientVersion, string deviceId, string deviceInfo) {
            return Call("/login/login", Args("loginId", loginId, "clientVersion", clientVersion, "deviceId", deviceId, "deviceInfo", deviceInfo),
                j => new LoginLoginResponse {
                    Token = (string)j.GetValueOrDefault("token"),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")),
                    CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo")),
                    ReplayBattleDataCount = (int)j.GetValueOrDefault("replayBattleDataCount"),
                    LastEnabledCourse = (int)j.GetValueOrDefault("lastEnabledCourse")
                }, false);
        }

        /// <summary>
        /// SendingRequestId uses NullableInt, so the id of a pending request can come back null.
        /// </summary>
        public Task<RecommendedGuildsResponse> RecommendedGuildsAsync(int characterId) {
            return Call("/guilds/recommended", Args("characterId", characterId),
                j => new RecommendedGuildsResponse {
                    SendingRequestGuild = GuildInfo.Create(j.GetValueOrDefault("sendingRequestGuild")),
                    SendingRequestId = NullableInt(j.GetValueOrDefault("sendingRequestId")),
                    Guilds = GuildInfo.CreateList(j.GetValueOrDefault("guilds"))
                });
        }

        /// <summary>
        /// A refused rejection completes with false, the same as an approval.
        /// </summary>
        public Task<RejectGuildRequestResponse> RejectGuildRequestAsync(int characterId, int guildRequestId) {
            return Call("/guilds/requests/reject", Args("characterId", characterId, "guildRequestId", guildRequestId),
                j => new RejectGuildRequestResponse { Success = (bool)j.GetValueOrDefault("success") });
        }

        /// <summary>
        /// Returns the updated CharacterInfo after every unfinished replay battle is retired.
        /// </summary>
        public Task<RetireAllUnfinishedReplayBattleResponse> RetireAllUnfinishedReplayBattleAsync(int characterId) {
            return Call("/replay_battles/retire_all", Args("characterId", characterId),
                j => new RetireAllUnfinishedReplayBattleResponse { CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")) });
        }

        /// <summary>
        /// playRecord is sent as a single string, and IsSuccess, RewardInfo and CharacterInfo come
        /// back together.
        /// </summary>
        public Task<SaveHolePlayRecordResponse> SaveHolePlayRecordAsync(int replayBattleId, int masterHoleCode, int characterId, string playRecord) {
            return Call("/replay_battles/save_record", Args("replayBattleId", replayBattleId, "masterHoleCode", masterHoleCode, "characterId", characterId, "playRecord", playRecord),
                j => new SaveHolePlayRecordResponse {
                    IsSuccess = (bool)j.GetValueOrDefault("isSuccess"),
                    RewardInfo = ReplayBattleRewardInfo.Create(j.GetValueOrDefault("rewardInfo")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo"))
                });
        }

        /// <summary>
        /// Sends no character id; the reply's tutorialStep is read with a plain cast.
        /// </summary>
        public Task<SaveTutorialProgressResponse> SaveTutorialProgressAsync(int tutorialStep) {
            return Call("/users/tutorial", Args("tutorialStep", tutorialStep),
                j => new SaveTutorialProgressResponse { TutorialStep = (int)j.GetValueOrDefault("tutorialStep") });
        }

        /// <summary>
        /// keyword is sent as given, and a null keyword becomes a null entry.
        /// </summary>
        public Task<SearchGuildResponse> SearchGuildAsync(int characterId, string keyword) {
            return Call("/guilds/search", Args("characterId", characterId, "keyword", keyword),
                j => new SearchGuildResponse { Guilds = GuildInfo.CreateList(j.GetValueOrDefault("guilds")) });
        }

        /// <summary>
        /// Args turns the id list into a JSON array, so ids 5 and 9 become [5,9]. The reply gives
        /// Price and the updated equipment.
        /// </summary>
        public Task<SellCharacterEquipmentResponse> SellCharacterEquipmentAsync(int characterId, List<int> characterItemIds) {
            return Call("/items/sell", Args("characterId", characterId, "characterItemIds", characterItemIds),
                j => new SellCharacterEquipmentResponse {
                    Price = (int)j.GetValueOrDefault("price"),
                    CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo"))
                });
        }

        /// <summary>
        /// Returns the whole flag list after the change, not just the flag that was set.
        /// </summary>
        public Task<SetUserFlagResponse> SetUserFlagAsync(string key, string value) {
            return Call("/users/flags/set", Args("key", key, "value", value),
                j => new SetUserFlagResponse { UserFlags = UserFlagInfo.CreateList(j.GetValueOrDefault("userFlags")) });
        }

        /// <summary>
        /// A refused start still completes the task with Allowed false, and SessionKey is read with
        /// a plain string cast.
        /// </summary>
        public Task<StartNightmareStageResponse> StartNightmareStageAsync(int characterId, int nightmareStageCode) {
            return Call("/nightmare/start", Args("characterId", characterId, "nightmareStageCode", nightmareStageCode),
                j => new StartNightmareStageResponse {
                    Allowed = (bool)j.GetValueOrDefault("allowed"),
                    SessionKey = (string)j.GetValueOrDefault("sessionKey")
                });
        }

        /// <summary>
        /// Returns the hole's play record for the battle, parsed by HolePlayRecordInfo.Create.
        /// </summary>
        public Task<StartReplayBattleHoleResponse> StartReplayBattleHoleAsync(int characterId, int replayBattleId, int masterHoleCode) {
            return Call("/replay_battles/start_hole", Args("characterId", characterId, "replayBattleId", replayBattleId, "masterHoleCode", masterHoleCode),
                j => new StartReplayBattleHoleResponse { HolePlayRecordInfo = HolePlayRecordInfo.Create(j.GetValueOrDefault("holePlayRecordInfo")) });
        }

        /// <summary>
        /// No lock state is sent, only the item id; the item as it stands after the switch comes
        /// back.
        /// </summary>
        public Task<SwitchLockCharacterEquipmentResponse> SwitchLockCharacterEquipmentAsync(int characterId, int characterItemId) {
            return Call("/items/lock", Args("characterId", characterId, "characterItemId", characterItemId),
                j => new SwitchLockCharacterEquipmentResponse { CharacterItemInfo = CharacterItemInfo.Create(j.GetValueOrDefault("characterItemInfo")) });
        }

        /// <summary>
        /// Sends no arguments and reads no fields from the reply.
        /// </summary>
        public Task<TapGameStartResponse> TapGameStartAsync() {
            return Call("/game/start", Args(), j => new TapGameStartResponse());
        }

        /// <summary>
        /// Returns the character's unlocked holes as a list of CharacterHoleInfo.
        /// </summary>
        public Task<UnlockedHoleListResponse> UnlockedHoleListAsync(int characterId) {
            return Call("/holes/unlocked", Args("characterId", characterId),
                j => new UnlockedHoleListResponse { UnlockedHoles = CharacterHoleInfo.CreateList(j.GetValueOrDefault("unlockedHoles")) });
        }

        /// <summary>
        /// Builds the task directly on UseInviteCode instead of Call, passing null for its last
        /// three arguments, so the path, parsing and error handling are that method's.
        /// </summary>
        public Task<UseInviteCodeResponse> UseInviteCodeAsync(int characterId, string inviteCode) {
            return new Task<UseInviteCodeResponse>(success => UseInviteCode(characterId, inviteCode, success, null, null, null));
        }

        /// <summary>
        /// Built directly on UsePassCode in the same way, without Call.
        /// </summary>
        public Task<UsePassCodeResponse> UsePassCodeAsync(int characterId, string passCode) {
            return new Task<UsePassCodeResponse>(success => UsePassCode(characterId, passCode, success));
        }

        /// <summary>
        /// Built directly on UseSerialCode in the same way, without Call.
        /// </summary>
        public Task<UseSerialCodeResponse> UseSerialCodeAsync(int characterId, string serialCode) {
            return new Task<UseSerialCodeResponse>(success => UseSerialCode(characterId, serialCode, success));
        }

        /// <summary>
        /// Returns every item the character holds; ShopHUD's item list is loaded through
        /// CharacterItemInfo.LoadItems.
        /// </summary>
        public Task<ListCharacterItemsResponse> ListCharacterItemsAsync(int characterId) {
            return Call("/items/list", Args("characterId", characterId),
                j => new ListCharacterItemsResponse { Items = CharacterItemInfo.CreateList(j.GetValueOrDefault("items")) });
        }

        /// <summary>
        /// ShopHUD uses CharacterItems to replace cached items by Id, and stores UserInfo and
        /// CharacterInfo whole.
        /// </summary>
        public Task<BuyShopItemResponse> BuyShopItemAsync(int characterId, int lineupCode) {
            return Call("/shop/buy", Args("characterId", characterId, "lineupCode", lineupCode),
                j => new BuyShopItemResponse {
                    CharacterItems = CharacterItemInfo.CreateList(j.GetValueOrDefault("characterItems")),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo")),
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo"))
                });
        }

        /// <summary>
        /// Returns only Price, which ShopHUD adds to the cached gold.
        /// </summary>
        public Task<SellCharacterItemResponse> SellCharacterItemAsync(int characterId, int characterItemId) {
            return Call("/items/consumables/sell", Args("characterId", characterId, "characterItemId", characterItemId),
                j => new SellCharacterItemResponse { Price = (int)j.GetValueOrDefault("price") });
        }

        /// <summary>
        /// Returns the updated CharacterInfo, which ShopHUD stores.
        /// </summary>
        public Task<UseCharacterItemResponse> UseCharacterItemAsync(int characterId, int characterItemId) {
            return Call("/items/consumables/use", Args("characterId", characterId, "characterItemId", characterItemId),
                j => new UseCharacterItemResponse { CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")) });
        }

        /// <summary>
        /// Sends no arguments; each billing in the reply becomes a MasterBillingInfo.
        /// </summary>
        public Task<ListBillingsResponse> ListBillingsAsync() {
            return Call("/billings/list", Args(),
                j => new ListBillingsResponse { Billings = MasterBillingInfo.CreateList(j.GetValueOrDefault("billings")) });
        }

        /// <summary>
        /// Sends the receipt and signature strings unchanged, and reads Status as a plain int.
        /// </summary>
        public Task<ConsumeAndroidReceiptResponse> ConsumeAndroidReceiptAsync(string receipt, string signature) {
            return Call("/billings/android/consume", Args("receipt", receipt, "signature", signature),
                j => new ConsumeAndroidReceiptResponse {
                    Status = (int)j.GetValueOrDefault("status"),
                    ProductId = (string)j.GetValueOrDefault("productId"),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo"))
                });
        }

        /// <summary>
        /// Returns the character's record for the hole, parsed by CharacterHoleInfo.Create.
        /// </summary>
        public Task<ConfirmHoleResponse> ConfirmHoleAsync(int characterId, int masterHoleCode) {
            return Call("/holes/confirm", Args("characterId", characterId, "masterHoleCode", masterHoleCode),
                j => new ConfirmHoleResponse { CharacterHoleInfo = CharacterHoleInfo.Create(j.GetValueOrDefault("characterHoleInfo")) });
        }

        /// <summary>
        /// Started comes back with a SessionKey, as the nightmare and trial-event starts do.
        /// </summary>
        public Task<StartHoleResponse> StartHoleAsync(int characterId, int masterHoleCode) {
            return Call("/holes/start", Args("characterId", characterId, "masterHoleCode", masterHoleCode),
                j => new StartHoleResponse {
                    Started = (bool)j.GetValueOrDefault("started"),
                    SessionKey = (string)j.GetValueOrDefault("sessionKey"),
                    CharacterHoleInfo = CharacterHoleInfo.Create(j.GetValueOrDefault("characterHoleInfo"))
                });
        }

        /// <summary>
        /// Either list may be null, and Args then stores a null entry instead of an array.
        /// </summary>
        public Task<ChangeCharacterEquipmentResponse> ChangeCharacterEquipmentAsync(int characterId, List<int> mainCharacterItemIds, List<int> subCharacterItemIds) {
            return Call("/characters/equipment/change", Args("characterId", characterId, "mainCharacterItemIds", mainCharacterItemIds, "subCharacterItemIds", subCharacterItemIds),
                j => new ChangeCharacterEquipmentResponse { CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo")) });
        }

        /// <summary>
        /// attachPoint chooses the slot whose items are listed.
        /// </summary>
        public Task<ListAvatarCustomizeByAttachPointResponse> ListAvatarCustomizeByAttachPointAsync(int characterId, int attachPoint) {
            return Call("/avatar_customize/list", Args("characterId", characterId, "attachPoint", attachPoint),
                j => new ListAvatarCustomizeByAttachPointResponse { CharacterItems = CharacterItemInfo.CreateList(j.GetValueOrDefault("characterItems")) });
        }

        /// <summary>
        /// Sends one item id for the given slot and returns the updated equipment.
        /// </summary>
        public Task<ChangeAvatarCustomizeResponse> ChangeAvatarCustomizeAsync(int characterId, int attachPoint, int characterItemId) {
            return Call("/avatar_customize/change", Args("characterId", characterId, "attachPoint", attachPoint, "characterItemId", characterItemId),
                j => new ChangeAvatarCustomizeResponse { CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo")) });
        }

        /// <summary>
        /// Several materials go as one array, where EnchantEquipmentAsync takes a single material
        /// id.
        /// </summary>
        public Task<CombineEquipmentResponse> CombineEquipmentAsync(int characterId, int baseCharacterItemId, List<int> materialCharacterItemIds) {
            return Call("/items/combine", Args("characterId", characterId, "baseCharacterItemId", baseCharacterItemId, "materialCharacterItemIds", materialCharacterItemIds),
                j => new CombineEquipmentResponse {
                    CharacterItemInfo = CharacterItemInfo.Create(j.GetValueOrDefault("characterItemInfo")),
                    CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo"))
                });
        }

        /// <summary>
        /// Returns both the changed item and the updated equipment.
        /// </summary>
        public Task<EnchantEquipmentResponse> EnchantEquipmentAsync(int characterId, int baseCharacterItemId, int materialCharacterItemId) {
            return Call("/items/enchant", Args("characterId", characterId, "baseCharacterItemId", baseCharacterItemId, "materialCharacterItemId", materialCharacterItemId),
                j => new EnchantEquipmentResponse {
                    CharacterItemInfo = CharacterItemInfo.Create(j.GetValueOrDefault("characterItemInfo")),
                    CharacterEquipmentInfo = CharacterEquipmentInfo.Create(j.GetValueOrDefault("characterEquipmentInfo"))
                });
        }

        /// <summary>
        /// The reply's contents are ignored, and an empty response is returned.
        /// </summary>
        public Task<DecideReplayBattleHoleResponse> DecideReplayBattleHoleAsync(int characterId, int replayBattleId, int masterHoleCode) {
            return Call("/replay_battles/decide_hole", Args("characterId", characterId, "replayBattleId", replayBattleId, "masterHoleCode", masterHoleCode),
                j => new DecideReplayBattleHoleResponse());
        }

        /// <summary>
        /// Needs only the guild id, with no character id.
        /// </summary>
        public Task<GetGuildInfoResponse> GetGuildInfoAsync(int guildId) {
            return Call("/guilds/info", Args("guildId", guildId),
                j => new GetGuildInfoResponse { GuildInfo = GuildInfo.Create(j.GetValueOrDefault("guildInfo")) });
        }

        /// <summary>
        /// Reports only Allowed; StartTrialEventStageAsync, with the same four arguments, also
        /// returns a SessionKey.
        /// </summary>
        public Task<ConfirmTrialEventStageResponse> ConfirmTrialEventStageAsync(int characterId, int trialEventCode, int round, int stageNumber) {
            return Call("/trial_events/stages/confirm", Args("characterId", characterId, "trialEventCode", trialEventCode, "round", round, "stageNumber", stageNumber),
                j => new ConfirmTrialEventStageResponse { Allowed = (bool)j.GetValueOrDefault("allowed") });
        }

        /// <summary>
        /// round and stageNumber go as plain ints next to the event code.
        /// </summary>
        public Task<StartTrialEventStageResponse> StartTrialEventStageAsync(int characterId, int trialEventCode, int round, int stageNumber) {
            return Call("/trial_events/stages/start", Args("characterId", characterId, "trialEventCode", trialEventCode, "round", round, "stageNumber", stageNumber),
                j => new StartTrialEventStageResponse {
                    Allowed = (bool)j.GetValueOrDefault("allowed"),
                    SessionKey = (string)j.GetValueOrDefault("sessionKey")
                });
        }

        /// <summary>
        /// InitialReward goes through a bool? cast, while BestStrokeCount goes through NullableInt,
        /// which maps a null field to null.
        /// </summary>
        public Task<FinishNightmareStageResponse> FinishNightmareStageAsync(int characterId, string sessionKey, int nightmareStageCode, int strokeCount) {
            return Call("/nightmare/finish", Args("characterId", characterId, "sessionKey", sessionKey, "nightmareStageCode", nightmareStageCode, "strokeCount", strokeCount),
                j => new FinishNightmareStageResponse {
                    CharacterInfo = CharacterInfo.Create(j.GetValueOrDefault("characterInfo")),
                    UserInfo = UserInfo.Create(j.GetValueOrDefault("userInfo")),
                    InitialReward = (bool?)j.GetValueOrDefault("initialReward"),
                    BestStrokeCount = NullableInt(j.GetValueOrDefault("bestStrokeCount"))
                });
        }
    }
}
