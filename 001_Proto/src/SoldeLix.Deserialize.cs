/*
 * Reads protobuf data from a ProtoReader into objects of a fixed set of model types. The
 * protobuf-net runtime passes in a type key, and the Deserialize override maps that key to one
 * type and hands the caller's existing value, which may be null, and the reader to a type-specific
 * Read overload. Reference types are cast directly, so null passes through unchanged. Value types
 * go through a nullable as test, so a null value becomes the type's default instead of failing to
 * unbox. Some keys delegate to numbered helpers, and the helpers at the end apply the
 * unbox-or-default pattern to single value types.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class SoldeLix : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Overrides the TypeModel hook that reads one object of the type identified by key. Value is
    /// the existing instance supplied by the caller, or null when there is none. The result is
    /// whatever the chosen Read overload or helper returns, boxed to object when the type is a
    /// value type.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoBuf.ProtoReader source)
    {
        // Keys run without gaps from 0 to 242, one type per key, so each key reaches exactly one
        // Read overload or helper. Inserting, removing or renumbering a case shifts which type a
        // given key decodes as, and data written under the old numbering would then be read into
        // the wrong type.
        switch(key)
        {
            // For a reference type the cast passes null straight through, so Read gets null when
            // the caller supplied no instance. A non-null value whose runtime type does not
            // convert to the named type makes the cast throw InvalidCastException before any bytes
            // are read. Example: key 0 with a null value calls Read with a null DistantPlayerSeat
            // and the reader.
            case 0: return Read((RentaBex.PlayReal.Plugin.Domain.Players.DistantPlayerSeat)value, source);
            // Keys 0 to 2 are the three seat classes from the Players namespace, each with its own
            // Read overload chosen by the static type of the cast.
            case 1: return Read((RentaBex.PlayReal.Plugin.Domain.Players.LocalPlayerSeat)value, source);
            case 2: return Read((RentaBex.PlayReal.Plugin.Domain.Players.RobotPlayerSeat)value, source);
            // Key 3 is the only type taken from the HaraldDTO Message namespace. The event classes
            // that follow occupy keys 4 through 13.
            case 3: return Read((HaraldDTO.Domain.Message.BroadcastStateMessage)value, source);
            // Because the Read overload is picked at compile time from the cast's static type,
            // each event case must cast to exactly its own type, or it would bind to a different
            // overload.
            case 4: return Read((HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent)value, source);
            case 5: return Read((HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent)value, source);
            case 6: return Read((HaraldDTO.Domain.GameState.Events.PassEffectEvent)value, source);
            case 7: return Read((HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent)value, source);
            case 8: return Read((HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent)value, source);
            case 9: return Read((HaraldDTO.Domain.GameState.Events.AcivateEffectEvent)value, source);
            case 10: return Read((HaraldDTO.Domain.GameState.Events.StartTurnEvent)value, source);
            case 11: return Read((HaraldDTO.Domain.GameState.Events.EndTurnEvent)value, source);
            case 12: return Read((HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent)value, source);
            case 13: return Read((HaraldDTO.Domain.GameState.Events.InitPartyEvent)value, source);
            // Keys 14 through 36 cover the types declared directly in com.zenmerix. The global::
            // prefix makes the name lookup start at the root namespace, so a nested namespace with
            // the same name cannot capture it.
            case 14: return Read((global::com.zenmerix.Player)value, source);
            case 15: return Read((global::com.zenmerix.GameData)value, source);
            case 16: return Read((global::com.zenmerix.PlayerPreferences)value, source);
            case 17: return Read((global::com.zenmerix.Table)value, source);
            case 18: return Read((global::com.zenmerix.Client)value, source);
            case 19: return Read((global::com.zenmerix.Buddy)value, source);
            case 20: return Read((global::com.zenmerix.BuddyList)value, source);
            case 21: return Read((global::com.zenmerix.Avatar)value, source);
            case 22: return Read((global::com.zenmerix.Rank)value, source);
            case 23: return Read((global::com.zenmerix.PlayerRankingUpdate)value, source);
            case 24: return Read((global::com.zenmerix.RankingUpdate)value, source);
            case 25: return Read((global::com.zenmerix.FinalScore)value, source);
            case 26: return Read((global::com.zenmerix.GameRankingInfo)value, source);
            case 27: return Read((global::com.zenmerix.GameOutcome)value, source);
            case 28: return Read((global::com.zenmerix.PlayerAchievement)value, source);
            case 29: return Read((global::com.zenmerix.Achievement)value, source);
            case 30: return Read((global::com.zenmerix.PlayerAchievementUpdate)value, source);
            case 31: return Read((global::com.zenmerix.AchievementUpdate)value, source);
            case 32: return Read((global::com.zenmerix.AccessRights)value, source);
            case 33: return Read((global::com.zenmerix.Invitation)value, source);
            case 34: return Read((global::com.zenmerix.RematchData)value, source);
            // For IGameDetails and IPlayer the cast accepts any object whose runtime type converts
            // to the named type, not only exact instances of it.
            case 35: return Read((global::com.zenmerix.IGameDetails)value, source);
            case 36: return Read((global::com.zenmerix.IPlayer)value, source);
            // Keys 37 through 54 map the types of the com.zenmerix.game.push namespace, still as
            // plain casts passing through null.
            case 37: return Read((global::com.zenmerix.game.push.Devices)value, source);
            case 38: return Read((global::com.zenmerix.game.push.Device)value, source);
            case 39: return Read((global::com.zenmerix.game.push.DeviceType)value, source);
            case 40: return Read((global::com.zenmerix.game.push.Notification)value, source);
            case 41: return Read((global::com.zenmerix.game.push.PushToDevice)value, source);
            case 42: return Read((global::com.zenmerix.game.push.Error)value, source);
            case 43: return Read((global::com.zenmerix.game.push.RegisterPushObject)value, source);
            case 44: return Read((global::com.zenmerix.game.push.PushObjectRegistration)value, source);
            case 45: return Read((global::com.zenmerix.game.push.UnregisterPushObject)value, source);
            case 46: return Read((global::com.zenmerix.game.push.PushObjectUnregistered)value, source);
            case 47: return Read((global::com.zenmerix.game.push.EnablePushNotification)value, source);
            case 48: return Read((global::com.zenmerix.game.push.PushRegistration)value, source);
            case 49: return Read((global::com.zenmerix.game.push.PushContext)value, source);
            case 50: return Read((global::com.zenmerix.game.push.SteamPushRegistration)value, source);
            case 51: return Read((global::com.zenmerix.game.push.SteamPushContext)value, source);
            case 52: return Read((global::com.zenmerix.game.push.TokenMessage)value, source);
            case 53: return Read((global::com.zenmerix.game.push.InvalidTokenMessage)value, source);
            case 54: return Read((global::com.zenmerix.game.push.TokenChangedMessage)value, source);
            // Keys 55 through 209 belong to the com.zenmerix.async namespace, which holds most of
            // the types in this model.
            case 55: return Read((global::com.zenmerix.async.Session)value, source);
            case 56: return Read((global::com.zenmerix.async.AutomatchGameData)value, source);
            case 57: return Read((global::com.zenmerix.async.StatusReport)value, source);
            case 58: return Read((global::com.zenmerix.async.NotificationData)value, source);
            case 59: return Read((global::com.zenmerix.async.AsyncBuddy)value, source);
            case 60: return Read((global::com.zenmerix.async.AsyncBuddyList)value, source);
            case 61: return Read((global::com.zenmerix.async.AsyncIgnore)value, source);
            case 62: return Read((global::com.zenmerix.async.AsyncIgnoreList)value, source);
            case 63: return Read((global::com.zenmerix.async.KarmaUpdate)value, source);
            case 64: return Read((global::com.zenmerix.async.Packet)value, source);
            case 65: return Read((global::com.zenmerix.async.AsyncAuthRequest)value, source);
            case 66: return Read((global::com.zenmerix.async.AsyncUnlinkDeviceRequest)value, source);
            case 67: return Read((global::com.zenmerix.async.AsyncDeviceUnlinkedRequest)value, source);
            case 68: return Read((global::com.zenmerix.async.AsyncConnectedRequest)value, source);
            case 69: return Read((global::com.zenmerix.async.AsyncConnectionErrorRequest)value, source);
            case 70: return Read((global::com.zenmerix.async.AsyncDisconnectRequest)value, source);
            case 71: return Read((global::com.zenmerix.async.EngageGameRequest)value, source);
            case 72: return Read((global::com.zenmerix.async.GameEngagedRequest)value, source);
            case 73: return Read((global::com.zenmerix.async.DisengageGameRequest)value, source);
            case 74: return Read((global::com.zenmerix.async.GameDisengagedRequest)value, source);
            case 75: return Read((global::com.zenmerix.async.GameCreatedRequest)value, source);
            case 76: return Read((global::com.zenmerix.async.EngageGameWithFriendsRequest)value, source);
            case 77: return Read((global::com.zenmerix.async.PlayerJoinedRequest)value, source);
            case 78: return Read((global::com.zenmerix.async.AskServerStatisticsRequest)value, source);
            case 79: return Read((global::com.zenmerix.async.ServerStatisticsRequest)value, source);
            case 80: return Read((global::com.zenmerix.async.EstimateGameEngagementDurationRequest)value, source);
            case 81: return Read((global::com.zenmerix.async.GameEngagementDurationEstimationRequest)value, source);
            case 82: return Read((global::com.zenmerix.async.ActionRequiredRequest)value, source);
            case 83: return Read((global::com.zenmerix.async.CommitActionRequest)value, source);
            case 84: return Read((global::com.zenmerix.async.ActionCommitedRequest)value, source);
            case 85: return Read((global::com.zenmerix.async.MulticastDataRequest)value, source);
            case 86: return Read((global::com.zenmerix.async.ClientDataRequest)value, source);
            case 87: return Read((global::com.zenmerix.async.MulticastChatRequest)value, source);
            case 88: return Read((global::com.zenmerix.async.ClientChatRequest)value, source);
            case 89: return Read((global::com.zenmerix.async.ClientChatBlockedRequest)value, source);
            case 90: return Read((global::com.zenmerix.async.GetChatHistoryRequest)value, source);
            case 91: return Read((global::com.zenmerix.async.ChatHistoryEntry)value, source);
            case 92: return Read((global::com.zenmerix.async.ClientChatHistoryRequest)value, source);
            case 93: return Read((global::com.zenmerix.async.PlayerTimeoutRequest)value, source);
            case 94: return Read((global::com.zenmerix.async.ErrorRequest)value, source);
            case 95: return Read((global::com.zenmerix.async.PlayerPresenceUpdateRequest)value, source);
            case 96: return Read((global::com.zenmerix.async.GameOverRequest)value, source);
            case 97: return Read((global::com.zenmerix.async.GameOutcomeRequest)value, source);
            case 98: return Read((global::com.zenmerix.async.GameOutcomeConfirmationRequest)value, source);
            case 99: return Read((global::com.zenmerix.async.GameAbortRequest)value, source);
            case 100: return Read((global::com.zenmerix.async.GameAbortedRequest)value, source);
            case 101: return Read((global::com.zenmerix.async.GameAbortedConfirmationRequest)value, source);
            case 102: return Read((global::com.zenmerix.async.GameForfeitRequest)value, source);
            case 103: return Read((global::com.zenmerix.async.GameForfeitedRequest)value, source);
            case 104: return Read((global::com.zenmerix.async.WaitingMessagesRequest)value, source);
            case 105: return Read((global::com.zenmerix.async.WhatsNewPussycatRequest)value, source);
            case 106: return Read((global::com.zenmerix.async.GameStatusReportRequest)value, source);
            case 107: return Read((global::com.zenmerix.async.AsyncBuddyListRequest)value, source);
            case 108: return Read((global::com.zenmerix.async.AsyncBuddyListContentRequest)value, source);
            case 109: return Read((global::com.zenmerix.async.AsyncBuddyPresencePartialUpdateRequest)value, source);
            case 110: return Read((global::com.zenmerix.async.AsyncBuddyManagementRequest)value, source);
            case 111: return Read((global::com.zenmerix.async.AsyncBuddyAddedRequest)value, source);
            case 112: return Read((global::com.zenmerix.async.AsyncBuddyRemovedRequest)value, source);
            case 113: return Read((global::com.zenmerix.async.SubscribePresenceServiceRequest)value, source);
            case 114: return Read((global::com.zenmerix.async.UnsubscribePresenceServiceRequest)value, source);
            case 115: return Read((global::com.zenmerix.async.RegisterPresenceRequest)value, source);
            case 116: return Read((global::com.zenmerix.async.UnregisterPresenceRequest)value, source);
            case 117: return Read((global::com.zenmerix.async.SwitchedToGameRequest)value, source);
            case 118: return Read((global::com.zenmerix.async.EnterLobbyRequest)value, source);
            case 119: return Read((global::com.zenmerix.async.LobbyEnteredRequest)value, source);
            case 120: return Read((global::com.zenmerix.async.ExitLobbyRequest)value, source);
            case 121: return Read((global::com.zenmerix.async.LobbyExitedRequest)value, source);
            case 122: return Read((global::com.zenmerix.async.LobbyPlayerListRequest)value, source);
            case 123: return Read((global::com.zenmerix.async.AskPlayerInfoRequest)value, source);
            case 124: return Read((global::com.zenmerix.async.LobbyPlayerInfoRequest)value, source);
            case 125: return Read((global::com.zenmerix.async.LobbyCreateGameRequest)value, source);
            case 126: return Read((global::com.zenmerix.async.LobbyGameCreatedRequest)value, source);
            case 127: return Read((global::com.zenmerix.async.LobbyGameListRequest)value, source);
            // GameList sits in the middle of the lobby-related keys, so its key 128 is fixed by
            // its position in this sequence and not by its name.
            case 128: return Read((global::com.zenmerix.async.GameList)value, source);
            case 129: return Read((global::com.zenmerix.async.LobbyJoinGameRequest)value, source);
            case 130: return Read((global::com.zenmerix.async.LobbyNewPlayerRequest)value, source);
            case 131: return Read((global::com.zenmerix.async.LobbyJoinDeniedRequest)value, source);
            case 132: return Read((global::com.zenmerix.async.LobbyLeaveGameRequest)value, source);
            case 133: return Read((global::com.zenmerix.async.LobbyPlayerLeftGameRequest)value, source);
            case 134: return Read((global::com.zenmerix.async.PlayerReplacedRequest)value, source);
            case 135: return Read((global::com.zenmerix.async.LeaveSyncGameRequest)value, source);
            case 136: return Read((global::com.zenmerix.async.ResumeSyncGameRequest)value, source);
            case 137: return Read((global::com.zenmerix.async.AnswerInvitationRequest)value, source);
            case 138: return Read((global::com.zenmerix.async.InvitationAnsweredRequest)value, source);
            case 139: return Read((global::com.zenmerix.async.PauseClockRequest)value, source);
            case 140: return Read((global::com.zenmerix.async.ClockPausedRequest)value, source);
            case 141: return Read((global::com.zenmerix.async.ResumeClockRequest)value, source);
            case 142: return Read((global::com.zenmerix.async.ClockResumedRequest)value, source);
            case 143: return Read((global::com.zenmerix.async.GetClocksRequest)value, source);
            case 144: return Read((global::com.zenmerix.async.ClocksStatusRequest)value, source);
            case 145: return Read((global::com.zenmerix.async.AsyncIgnoreListRequest)value, source);
            case 146: return Read((global::com.zenmerix.async.AsyncIgnoreListContentRequest)value, source);
            case 147: return Read((global::com.zenmerix.async.AsyncIgnoreManagementRequest)value, source);
            case 148: return Read((global::com.zenmerix.async.AsyncIgnoreAddedRequest)value, source);
            case 149: return Read((global::com.zenmerix.async.AsyncIgnoreRemovedRequest)value, source);
            case 150: return Read((global::com.zenmerix.async.UserDataUpdateRequiredRequest)value, source);
            case 151: return Read((global::com.zenmerix.async.UpdateUserDataRequest)value, source);
            case 152: return Read((global::com.zenmerix.async.UserDataUpdatedRequest)value, source);
            case 153: return Read((global::com.zenmerix.async.SubscribeToObservableGameListRequest)value, source);
            case 154: return Read((global::com.zenmerix.async.SubscribedToObservableGameListRequest)value, source);
            case 155: return Read((global::com.zenmerix.async.ObservableGameListRequest)value, source);
            case 156: return Read((global::com.zenmerix.async.StartObserveGameRequest)value, source);
            case 157: return Read((global::com.zenmerix.async.StopObserveGameRequest)value, source);
            case 158: return Read((global::com.zenmerix.async.GameObservedRequest)value, source);
            case 159: return Read((global::com.zenmerix.async.GameNotification)value, source);
            case 160: return Read((global::com.zenmerix.async.SmallPlayer)value, source);
            case 161: return Read((global::com.zenmerix.async.GameDetails)value, source);
            case 162: return Read((global::com.zenmerix.async.GameConfiguration)value, source);
            case 163: return Read((global::com.zenmerix.async.GameClock)value, source);
            case 164: return Read((global::com.zenmerix.async.InvitationDetails)value, source);
            case 165: return Read((global::com.zenmerix.async.PlayerPregameData)value, source);
            case 166: return Read((global::com.zenmerix.async.Message)value, source);
            case 167: return Read((global::com.zenmerix.async.TableRequest)value, source);
            case 168: return Read((global::com.zenmerix.async.ChatRequest)value, source);
            case 169: return Read((global::com.zenmerix.async.AuthRequest)value, source);
            case 170: return Read((global::com.zenmerix.async.DisconnectRequest)value, source);
            case 171: return Read((global::com.zenmerix.async.TableListRequest)value, source);
            case 172: return Read((global::com.zenmerix.async.LurkRequest)value, source);
            case 173: return Read((global::com.zenmerix.async.PlayerInfoRequest)value, source);
            case 174: return Read((global::com.zenmerix.async.FindInfoRequest)value, source);
            case 175: return Read((global::com.zenmerix.async.StartGameRequest)value, source);
            // CompressedTableList and CompressedTableListRequest have adjacent keys 176 and 177,
            // but each still has its own Read overload.
            case 176: return Read((global::com.zenmerix.async.CompressedTableList)value, source);
            case 177: return Read((global::com.zenmerix.async.CompressedTableListRequest)value, source);
            case 178: return Read((global::com.zenmerix.async.BuddyListRequest)value, source);
            case 179: return Read((global::com.zenmerix.async.YourTurnRequest)value, source);
            case 180: return Read((global::com.zenmerix.async.OKRequest)value, source);
            case 181: return Read((global::com.zenmerix.async.EndMatchRequest)value, source);
            case 182: return Read((global::com.zenmerix.async.NewPlayerRequest)value, source);
            case 183: return Read((global::com.zenmerix.async.LeaveGameRequest)value, source);
            case 184: return Read((global::com.zenmerix.async.ChangeVisibilityRequest)value, source);
            case 185: return Read((global::com.zenmerix.async.InitiateInvitationRequest)value, source);
            case 186: return Read((global::com.zenmerix.async.InvitationRequest)value, source);
            case 187: return Read((global::com.zenmerix.async.InvitationCancelledRequest)value, source);
            case 188: return Read((global::com.zenmerix.async.InvitationDeniedRequest)value, source);
            case 189: return Read((global::com.zenmerix.async.InvitationAcceptedRequest)value, source);
            case 190: return Read((global::com.zenmerix.async.RematchAcceptRequest)value, source);
            case 191: return Read((global::com.zenmerix.async.RematchAcceptedRequest)value, source);
            case 192: return Read((global::com.zenmerix.async.RematchInvitationRequest)value, source);
            case 193: return Read((global::com.zenmerix.async.UserAgentRequest)value, source);
            case 194: return Read((global::com.zenmerix.async.LobbyContentRequest)value, source);
            case 195: return Read((global::com.zenmerix.async.HotswapTableRequest)value, source);
            case 196: return Read((global::com.zenmerix.async.KickRequest)value, source);
            case 197: return Read((global::com.zenmerix.async.RefreshRightsRequest)value, source);
            case 198: return Read((global::com.zenmerix.async.PlayerInfoChangedRequest)value, source);
            case 199: return Read((global::com.zenmerix.async.PingRequest)value, source);
            // The nullable as test never throws. For a boxed GameStatus it yields that value, and
            // for null, or for anything the as test rejects, the comparison with null is true and
            // Read receives default(GameStatus). Example: value null makes the condition true, so
            // Read starts from default(GameStatus), and the returned GameStatus is boxed back to
            // object.
            case 200: return Read((value as global::com.zenmerix.async.GameStatus? == null ? default(global::com.zenmerix.async.GameStatus) : (global::com.zenmerix.async.GameStatus)value), source);
            // Same fallback as key 200: a null ErrorCode value becomes default(ErrorCode) rather
            // than reaching an unboxing cast that would throw NullReferenceException.
            case 201: return Read((value as global::com.zenmerix.async.ErrorCode? == null ? default(global::com.zenmerix.async.ErrorCode) : (global::com.zenmerix.async.ErrorCode)value), source);
            case 202: return Read((global::com.zenmerix.async.PlayerSession)value, source);
            case 203: return Read((global::com.zenmerix.async.PartnerToken)value, source);
            case 204: return Read((global::com.zenmerix.async.Credentials)value, source);
            case 205: return Read((global::com.zenmerix.async.Address)value, source);
            case 206: return Read((global::com.zenmerix.async.EmbeddedPayload)value, source);
            case 207: return Read((global::com.zenmerix.async.ContactList)value, source);
            case 208: return Read((global::com.zenmerix.async.ContactLists)value, source);
            case 209: return Read((global::com.zenmerix.async.SteamPlayer)value, source);
            // Keys 210 through 213 cast to the broader seat, message, game-state and event types
            // named here. Any value whose type converts to them is accepted, and null still passes
            // through.
            case 210: return Read((RentaBex.PlayReal.Plugin.Domain.Players.IPlayerSeat)value, source);
            case 211: return Read((RentaBex.PlayReal.Plugin.Domain.Message.IMessage)value, source);
            case 212: return Read((RentaBex.PlayReal.Plugin.Domain.GameState.GameStateBase)value, source);
            case 213: return Read((RentaBex.PlayReal.Plugin.Domain.GameState.IEvent)value, source);
            // Keys from 214 on address types nested inside the classes above. Those read as value
            // types use the same nullable fallback as keys 200 and 201.
            case 214: return Read((value as global::com.zenmerix.GameRankingInfo.RankingUpdateCondition? == null ? default(global::com.zenmerix.GameRankingInfo.RankingUpdateCondition) : (global::com.zenmerix.GameRankingInfo.RankingUpdateCondition)value), source);
            case 215: return Read((value as global::com.zenmerix.Achievement.Type? == null ? default(global::com.zenmerix.Achievement.Type) : (global::com.zenmerix.Achievement.Type)value), source);
            case 216: return Read((value as global::com.zenmerix.Achievement.Unicity? == null ? default(global::com.zenmerix.Achievement.Unicity) : (global::com.zenmerix.Achievement.Unicity)value), source);
            case 217: return Read((value as global::com.zenmerix.Achievement.Status? == null ? default(global::com.zenmerix.Achievement.Status) : (global::com.zenmerix.Achievement.Status)value), source);
            // AccessRights.Right uses a plain cast like the reference-type cases, not the nullable
            // fallback used for keys 214 to 217 and 219.
            case 218: return Read((global::com.zenmerix.AccessRights.Right)value, source);
            case 219: return Read((value as global::com.zenmerix.game.push.Devices.Type? == null ? default(global::com.zenmerix.game.push.Devices.Type) : (global::com.zenmerix.game.push.Devices.Type)value), source);
            case 220: return Read((global::com.zenmerix.async.AutomatchGameData.OnlineFeature)value, source);
            case 221: return Read((global::com.zenmerix.async.AutomatchGameData.Requirement)value, source);
            case 222: return Read((global::com.zenmerix.async.AutomatchGameData.Property)value, source);
            case 223: return Read((global::com.zenmerix.async.StatusReport.PlayerClock)value, source);
            case 224: return Read((global::com.zenmerix.async.AsyncAuthRequest.UserAgent)value, source);
            // ConnectionError nested in AsyncConnectionErrorRequest uses the nullable fallback, so
            // a null value is read into default(ConnectionError).
            case 225: return Read((value as global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError? == null ? default(global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError) : (global::com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError)value), source);
            // PlayerStatus nested in PlayerTimeoutRequest likewise falls back to its default when
            // value is null.
            case 226: return Read((value as global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus? == null ? default(global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus) : (global::com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus)value), source);
            case 227: return Read((global::com.zenmerix.async.WaitingMessagesRequest.GameMessages)value, source);
            // Keys 228 to 234, 236, 238, 239, 241 and 242 delegate to numbered helpers that take
            // the untyped value and the reader. For these keys any conversion of value happens
            // inside the helper and not in this switch.
            case 228: return _228(value, source);
            case 229: return _229(value, source);
            case 230: return _230(value, source);
            case 231: return _231(value, source);
            case 232: return _232(value, source);
            case 233: return _233(value, source);
            case 234: return _234(value, source);
            // Keys 235 and 237 sit between delegated keys but still call Read directly with a
            // plain cast on their nested type.
            case 235: return Read((global::com.zenmerix.async.InvitationDetails.Confirmation)value, source);
            case 236: return _236(value, source);
            case 237: return Read((global::com.zenmerix.async.TableRequest.GameDetail)value, source);
            case 238: return _238(value, source);
            case 239: return _239(value, source);
            // AutomatchGameData.Value is cast directly, like the other AutomatchGameData nested
            // types at keys 220 to 222.
            case 240: return Read((global::com.zenmerix.async.AutomatchGameData.Value)value, source);
            case 241: return _241(value, source);
            case 242: return _242(value, source);
        }
        // Reached only for a key outside 0 to 242, such as a negative key or 243. In that case the
        // override returns null instead of throwing.
        return null;
    }

    /// <summary>
    /// Reads a GameStatus from an untyped value: a non-null value is unboxed to GameStatus, and
    /// null is replaced by default(GameStatus), so the unboxing cast never sees null. Unlike the as
    /// test in the switch, a non-null value of another type makes the unbox throw
    /// InvalidCastException.
    /// </summary>
    internal static object _200(object value, ProtoBuf.ProtoReader source)
    {
        // The null check has to come first, because unboxing null to a value type throws
        // NullReferenceException.
        if (value != null)
        {
            // The GameStatus that Read returns is boxed to object on return.
            return Read((global::com.zenmerix.async.GameStatus)value, source);
        }
        // With no existing value, the read starts from default(GameStatus), the all-zero value of
        // the type.
        return Read(default(global::com.zenmerix.async.GameStatus), source);
    }

    /// <summary>
    /// Same unbox-or-default pattern as _200, applied to ErrorCode: a present value is unboxed, and
    /// null becomes default(ErrorCode).
    /// </summary>
    internal static object _201(object value, ProtoBuf.ProtoReader source)
    {
        // Checking for null first keeps the unboxing cast on the next branch from throwing
        // NullReferenceException.
        if (value != null)
        {
            return Read((global::com.zenmerix.async.ErrorCode)value, source);
        }
        return Read(default(global::com.zenmerix.async.ErrorCode), source);
    }

    /// <summary>
    /// Handles GameRankingInfo.RankingUpdateCondition: a non-null value is unboxed to the nested
    /// type, and a null value is read starting from its default.
    /// </summary>
    internal static object _214(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((global::com.zenmerix.GameRankingInfo.RankingUpdateCondition)value, source);
        }
        // Example: a null value skips the cast entirely and calls Read with
        // default(RankingUpdateCondition).
        return Read(default(global::com.zenmerix.GameRankingInfo.RankingUpdateCondition), source);
    }

    /// <summary>
    /// Handles Achievement.Type with the same pattern: unbox when present, otherwise start from the
    /// default.
    /// </summary>
    internal static object _215(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((global::com.zenmerix.Achievement.Type)value, source);
        }
        // Only this branch runs for null, so the cast on the earlier branch always sees a non-null
        // object.
        return Read(default(global::com.zenmerix.Achievement.Type), source);
    }

    /// <summary>
    /// Handles Achievement.Unicity: unboxes a present value and uses default(Unicity) when value is
    /// null.
    /// </summary>
    internal static object _216(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((global::com.zenmerix.Achievement.Unicity)value, source);
        }
        return Read(default(global::com.zenmerix.Achievement.Unicity), source);
    }

    /// <summary>
    /// Handles Achievement.Status: a present value must be a boxed Status or the unbox throws, and
    /// null falls back to default(Status).
    /// </summary>
    internal static object _217(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((global::com.zenmerix.Achievement.Status)value, source);
        }
        return Read(default(global::com.zenmerix.Achievement.Status), source);
    }

    /// <summary>
    /// Handles Devices.Type from the push namespace with the same unbox-or-default steps as the
    /// helpers above.
    /// </summary>
    internal static object _219(object value, ProtoBuf.ProtoReader source)
    {
        if (value != null)
        {
            return Read((global::com.zenmerix.game.push.Devices.Type)value, source);
        }
        // Example: a null value calls Read with default(Devices.Type), and the result is returned
        // boxed to object.
        return Read(default(global::com.zenmerix.game.push.Devices.Type), source);
    }
}
