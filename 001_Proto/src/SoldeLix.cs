/*
 * Writes one object to a protobuf-net ProtoWriter by turning an integer type key into a call to
 * the typed Write overload for that type. SoldeLix derives from protobuf-net's TypeModel and
 * overrides its Serialize(int, object, ProtoWriter) hook, which protobuf-net calls with the key of
 * the type being written. Keys run without gaps from 0 to 242: seats, a message and events first,
 * then com.zenmerix root, push and async types, then four shared types, and finally types named
 * under other types. The method holds no state; its only effect is what the chosen Write puts into
 * dest.
 */
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.Players;
using HaraldDTO.Domain.GameState.Events;
using HaraldDTO.Domain.Message;
using ProtoBuf;
using ProtoBuf.Meta;
// ReSharper disable CheckNamespace

public sealed partial class SoldeLix : TypeModel
{
    /// <summary>
    /// Each call writes at most one value. The key selects one case, the boxed value is cast to
    /// that case's type, and the result is handed with dest to the matching Write overload. C#
    /// picks an overload from the static type the cast produces, so the key alone decides which
    /// Write runs, not the runtime type of value. The method returns nothing and touches dest only
    /// through the chosen Write. Any step the writer needs before or after the object is left to
    /// whoever called it.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // There is no default branch. A key below 0 or above 242 matches no case, so nothing is
        // written, no exception is raised and the caller gets no sign that the value was skipped.
        // Each of the 243 keys from 0 to 242 has exactly one case. Each case ends in break because
        // C# allows no fall-through from one non-empty case to the next.
        switch (key)
        {
            // Worked case: with key 0 the value is cast to DistantPlayerSeat. A DistantPlayerSeat
            // instance passes the cast and Write(DistantPlayerSeat, dest) runs. A value of an
            // unrelated class makes the cast throw InvalidCastException before anything reaches
            // dest. A null reference passes a cast to a class unchanged and reaches Write as null,
            // so that overload's own handling decides what happens.
            case 0:
                Write((DistantPlayerSeat)value, dest);
                break;
            // Keys 0, 1 and 2 give each seat class its own entry, apart from key 210 for
            // IPlayerSeat. A LocalPlayerSeat that converts to IPlayerSeat goes through
            // Write(LocalPlayerSeat) under key 1 but through Write(IPlayerSeat) under key 210. The
            // key the caller supplies therefore fixes which of the two overloads produces the
            // bytes.
            case 1:
                Write((LocalPlayerSeat)value, dest);
                break;
            case 2:
                Write((RobotPlayerSeat)value, dest);
                break;
            // BroadcastStateMessage has its own key 3, while IMessage has key 211. As with the
            // seats, the same object can reach two different overloads depending on which of these
            // keys accompanies it.
            case 3:
                Write((BroadcastStateMessage)value, dest);
                break;
            // Keys 4 to 13 are event classes. Their unqualified names, like those of keys 0 to 3,
            // resolve through the using directives at the top. Removing or changing an import
            // changes what these casts bind to. If two imported namespaces expose the same name,
            // the case stops compiling as ambiguous.
            case 4:
                Write((TranformBlaireauEvent)value, dest);
                break;
            case 5:
                Write((DrawRandomCardFromDeckEvent)value, dest);
                break;
            case 6:
                Write((PassEffectEvent)value, dest);
                break;
            case 7:
                Write((DrawCardFromReserveEvent)value, dest);
                break;
            case 8:
                Write((PlayCardToCouncilEvent)value, dest);
                break;
            case 9:
                Write((AcivateEffectEvent)value, dest);
                break;
            case 10:
                Write((StartTurnEvent)value, dest);
                break;
            case 11:
                Write((EndTurnEvent)value, dest);
                break;
            case 12:
                Write((PlayCardToVillageEvent)value, dest);
                break;
            case 13:
                Write((InitPartyEvent)value, dest);
                break;
            // From key 14 on, every type is written with its full com.zenmerix name, so these
            // cases do not depend on the using directives. Keys 14 to 36 are the types placed
            // directly in com.zenmerix.
            case 14:
                Write((com.zenmerix.Player)value, dest);
                break;
            case 15:
                Write((com.zenmerix.GameData)value, dest);
                break;
            case 16:
                Write((com.zenmerix.PlayerPreferences)value, dest);
                break;
            case 17:
                Write((com.zenmerix.Table)value, dest);
                break;
            case 18:
                Write((com.zenmerix.Client)value, dest);
                break;
            case 19:
                Write((com.zenmerix.Buddy)value, dest);
                break;
            case 20:
                Write((com.zenmerix.BuddyList)value, dest);
                break;
            case 21:
                Write((com.zenmerix.Avatar)value, dest);
                break;
            case 22:
                Write((com.zenmerix.Rank)value, dest);
                break;
            case 23:
                Write((com.zenmerix.PlayerRankingUpdate)value, dest);
                break;
            case 24:
                Write((com.zenmerix.RankingUpdate)value, dest);
                break;
            case 25:
                Write((com.zenmerix.FinalScore)value, dest);
                break;
            case 26:
                Write((com.zenmerix.GameRankingInfo)value, dest);
                break;
            case 27:
                Write((com.zenmerix.GameOutcome)value, dest);
                break;
            case 28:
                Write((com.zenmerix.PlayerAchievement)value, dest);
                break;
            case 29:
                Write((com.zenmerix.Achievement)value, dest);
                break;
            case 30:
                Write((com.zenmerix.PlayerAchievementUpdate)value, dest);
                break;
            case 31:
                Write((com.zenmerix.AchievementUpdate)value, dest);
                break;
            case 32:
                Write((com.zenmerix.AccessRights)value, dest);
                break;
            case 33:
                Write((com.zenmerix.Invitation)value, dest);
                break;
            case 34:
                Write((com.zenmerix.RematchData)value, dest);
                break;
            // Keys 35 and 36 are the I-prefixed names IGameDetails and IPlayer. Any value whose
            // type converts to them passes the cast, and the overload chosen by the key, not the
            // value's own class, does the writing.
            case 35:
                Write((com.zenmerix.IGameDetails)value, dest);
                break;
            case 36:
                Write((com.zenmerix.IPlayer)value, dest);
                break;
            case 37:
                Write((com.zenmerix.game.push.Devices)value, dest);
                break;
            // Keys 37 to 54 are the com.zenmerix.game.push types. DeviceType at key 39 and
            // Devices.Type at key 219 are different types even though both names end in Type. Each
            // has its own key and its own overload, so one cannot stand in for the other.
            case 38:
                Write((com.zenmerix.game.push.Device)value, dest);
                break;
            case 39:
                Write((com.zenmerix.game.push.DeviceType)value, dest);
                break;
            case 40:
                Write((com.zenmerix.game.push.Notification)value, dest);
                break;
            case 41:
                Write((com.zenmerix.game.push.PushToDevice)value, dest);
                break;
            case 42:
                Write((com.zenmerix.game.push.Error)value, dest);
                break;
            case 43:
                Write((com.zenmerix.game.push.RegisterPushObject)value, dest);
                break;
            case 44:
                Write((com.zenmerix.game.push.PushObjectRegistration)value, dest);
                break;
            case 45:
                Write((com.zenmerix.game.push.UnregisterPushObject)value, dest);
                break;
            case 46:
                Write((com.zenmerix.game.push.PushObjectUnregistered)value, dest);
                break;
            case 47:
                Write((com.zenmerix.game.push.EnablePushNotification)value, dest);
                break;
            case 48:
                Write((com.zenmerix.game.push.PushRegistration)value, dest);
                break;
            case 49:
                Write((com.zenmerix.game.push.PushContext)value, dest);
                break;
            case 50:
                Write((com.zenmerix.game.push.SteamPushRegistration)value, dest);
                break;
            case 51:
                Write((com.zenmerix.game.push.SteamPushContext)value, dest);
                break;
            case 52:
                Write((com.zenmerix.game.push.TokenMessage)value, dest);
                break;
            case 53:
                Write((com.zenmerix.game.push.InvalidTokenMessage)value, dest);
                break;
            case 54:
                Write((com.zenmerix.game.push.TokenChangedMessage)value, dest);
                break;
            // Keys 55 to 209 are the com.zenmerix.async types, the largest block at 155 keys.
            case 55:
                Write((com.zenmerix.async.Session)value, dest);
                break;
            case 56:
                Write((com.zenmerix.async.AutomatchGameData)value, dest);
                break;
            case 57:
                Write((com.zenmerix.async.StatusReport)value, dest);
                break;
            case 58:
                Write((com.zenmerix.async.NotificationData)value, dest);
                break;
            case 59:
                Write((com.zenmerix.async.AsyncBuddy)value, dest);
                break;
            case 60:
                Write((com.zenmerix.async.AsyncBuddyList)value, dest);
                break;
            case 61:
                Write((com.zenmerix.async.AsyncIgnore)value, dest);
                break;
            case 62:
                Write((com.zenmerix.async.AsyncIgnoreList)value, dest);
                break;
            case 63:
                Write((com.zenmerix.async.KarmaUpdate)value, dest);
                break;
            case 64:
                Write((com.zenmerix.async.Packet)value, dest);
                break;
            case 65:
                Write((com.zenmerix.async.AsyncAuthRequest)value, dest);
                break;
            case 66:
                Write((com.zenmerix.async.AsyncUnlinkDeviceRequest)value, dest);
                break;
            case 67:
                Write((com.zenmerix.async.AsyncDeviceUnlinkedRequest)value, dest);
                break;
            case 68:
                Write((com.zenmerix.async.AsyncConnectedRequest)value, dest);
                break;
            case 69:
                Write((com.zenmerix.async.AsyncConnectionErrorRequest)value, dest);
                break;
            case 70:
                Write((com.zenmerix.async.AsyncDisconnectRequest)value, dest);
                break;
            case 71:
                Write((com.zenmerix.async.EngageGameRequest)value, dest);
                break;
            case 72:
                Write((com.zenmerix.async.GameEngagedRequest)value, dest);
                break;
            case 73:
                Write((com.zenmerix.async.DisengageGameRequest)value, dest);
                break;
            case 74:
                Write((com.zenmerix.async.GameDisengagedRequest)value, dest);
                break;
            case 75:
                Write((com.zenmerix.async.GameCreatedRequest)value, dest);
                break;
            case 76:
                Write((com.zenmerix.async.EngageGameWithFriendsRequest)value, dest);
                break;
            case 77:
                Write((com.zenmerix.async.PlayerJoinedRequest)value, dest);
                break;
            case 78:
                Write((com.zenmerix.async.AskServerStatisticsRequest)value, dest);
                break;
            case 79:
                Write((com.zenmerix.async.ServerStatisticsRequest)value, dest);
                break;
            case 80:
                Write((com.zenmerix.async.EstimateGameEngagementDurationRequest)value, dest);
                break;
            case 81:
                Write((com.zenmerix.async.GameEngagementDurationEstimationRequest)value, dest);
                break;
            case 82:
                Write((com.zenmerix.async.ActionRequiredRequest)value, dest);
                break;
            case 83:
                Write((com.zenmerix.async.CommitActionRequest)value, dest);
                break;
            case 84:
                Write((com.zenmerix.async.ActionCommitedRequest)value, dest);
                break;
            case 85:
                Write((com.zenmerix.async.MulticastDataRequest)value, dest);
                break;
            case 86:
                Write((com.zenmerix.async.ClientDataRequest)value, dest);
                break;
            case 87:
                Write((com.zenmerix.async.MulticastChatRequest)value, dest);
                break;
            case 88:
                Write((com.zenmerix.async.ClientChatRequest)value, dest);
                break;
            case 89:
                Write((com.zenmerix.async.ClientChatBlockedRequest)value, dest);
                break;
            case 90:
                Write((com.zenmerix.async.GetChatHistoryRequest)value, dest);
                break;
            case 91:
                Write((com.zenmerix.async.ChatHistoryEntry)value, dest);
                break;
            case 92:
                Write((com.zenmerix.async.ClientChatHistoryRequest)value, dest);
                break;
            case 93:
                Write((com.zenmerix.async.PlayerTimeoutRequest)value, dest);
                break;
            case 94:
                Write((com.zenmerix.async.ErrorRequest)value, dest);
                break;
            case 95:
                Write((com.zenmerix.async.PlayerPresenceUpdateRequest)value, dest);
                break;
            case 96:
                Write((com.zenmerix.async.GameOverRequest)value, dest);
                break;
            case 97:
                Write((com.zenmerix.async.GameOutcomeRequest)value, dest);
                break;
            case 98:
                Write((com.zenmerix.async.GameOutcomeConfirmationRequest)value, dest);
                break;
            case 99:
                Write((com.zenmerix.async.GameAbortRequest)value, dest);
                break;
            case 100:
                Write((com.zenmerix.async.GameAbortedRequest)value, dest);
                break;
            case 101:
                Write((com.zenmerix.async.GameAbortedConfirmationRequest)value, dest);
                break;
            case 102:
                Write((com.zenmerix.async.GameForfeitRequest)value, dest);
                break;
            case 103:
                Write((com.zenmerix.async.GameForfeitedRequest)value, dest);
                break;
            case 104:
                Write((com.zenmerix.async.WaitingMessagesRequest)value, dest);
                break;
            case 105:
                Write((com.zenmerix.async.WhatsNewPussycatRequest)value, dest);
                break;
            case 106:
                Write((com.zenmerix.async.GameStatusReportRequest)value, dest);
                break;
            case 107:
                Write((com.zenmerix.async.AsyncBuddyListRequest)value, dest);
                break;
            case 108:
                Write((com.zenmerix.async.AsyncBuddyListContentRequest)value, dest);
                break;
            case 109:
                Write((com.zenmerix.async.AsyncBuddyPresencePartialUpdateRequest)value, dest);
                break;
            case 110:
                Write((com.zenmerix.async.AsyncBuddyManagementRequest)value, dest);
                break;
            case 111:
                Write((com.zenmerix.async.AsyncBuddyAddedRequest)value, dest);
                break;
            case 112:
                Write((com.zenmerix.async.AsyncBuddyRemovedRequest)value, dest);
                break;
            case 113:
                Write((com.zenmerix.async.SubscribePresenceServiceRequest)value, dest);
                break;
            case 114:
                Write((com.zenmerix.async.UnsubscribePresenceServiceRequest)value, dest);
                break;
            case 115:
                Write((com.zenmerix.async.RegisterPresenceRequest)value, dest);
                break;
            case 116:
                Write((com.zenmerix.async.UnregisterPresenceRequest)value, dest);
                break;
            case 117:
                Write((com.zenmerix.async.SwitchedToGameRequest)value, dest);
                break;
            case 118:
                Write((com.zenmerix.async.EnterLobbyRequest)value, dest);
                break;
            case 119:
                Write((com.zenmerix.async.LobbyEnteredRequest)value, dest);
                break;
            case 120:
                Write((com.zenmerix.async.ExitLobbyRequest)value, dest);
                break;
            case 121:
                Write((com.zenmerix.async.LobbyExitedRequest)value, dest);
                break;
            case 122:
                Write((com.zenmerix.async.LobbyPlayerListRequest)value, dest);
                break;
            case 123:
                Write((com.zenmerix.async.AskPlayerInfoRequest)value, dest);
                break;
            case 124:
                Write((com.zenmerix.async.LobbyPlayerInfoRequest)value, dest);
                break;
            case 125:
                Write((com.zenmerix.async.LobbyCreateGameRequest)value, dest);
                break;
            case 126:
                Write((com.zenmerix.async.LobbyGameCreatedRequest)value, dest);
                break;
            case 127:
                Write((com.zenmerix.async.LobbyGameListRequest)value, dest);
                break;
            // Key order in the async block does not follow a naming pattern. GameList sits at 128
            // between two lobby requests, just as ChatHistoryEntry sits at 91 between chat
            // requests. Changing a case's number without the same change in how the model assigns
            // keys to types would send values to the wrong overload, usually failing at the cast.
            case 128:
                Write((com.zenmerix.async.GameList)value, dest);
                break;
            case 129:
                Write((com.zenmerix.async.LobbyJoinGameRequest)value, dest);
                break;
            case 130:
                Write((com.zenmerix.async.LobbyNewPlayerRequest)value, dest);
                break;
            case 131:
                Write((com.zenmerix.async.LobbyJoinDeniedRequest)value, dest);
                break;
            case 132:
                Write((com.zenmerix.async.LobbyLeaveGameRequest)value, dest);
                break;
            case 133:
                Write((com.zenmerix.async.LobbyPlayerLeftGameRequest)value, dest);
                break;
            case 134:
                Write((com.zenmerix.async.PlayerReplacedRequest)value, dest);
                break;
            case 135:
                Write((com.zenmerix.async.LeaveSyncGameRequest)value, dest);
                break;
            case 136:
                Write((com.zenmerix.async.ResumeSyncGameRequest)value, dest);
                break;
            case 137:
                Write((com.zenmerix.async.AnswerInvitationRequest)value, dest);
                break;
            case 138:
                Write((com.zenmerix.async.InvitationAnsweredRequest)value, dest);
                break;
            case 139:
                Write((com.zenmerix.async.PauseClockRequest)value, dest);
                break;
            case 140:
                Write((com.zenmerix.async.ClockPausedRequest)value, dest);
                break;
            case 141:
                Write((com.zenmerix.async.ResumeClockRequest)value, dest);
                break;
            case 142:
                Write((com.zenmerix.async.ClockResumedRequest)value, dest);
                break;
            case 143:
                Write((com.zenmerix.async.GetClocksRequest)value, dest);
                break;
            case 144:
                Write((com.zenmerix.async.ClocksStatusRequest)value, dest);
                break;
            case 145:
                Write((com.zenmerix.async.AsyncIgnoreListRequest)value, dest);
                break;
            case 146:
                Write((com.zenmerix.async.AsyncIgnoreListContentRequest)value, dest);
                break;
            case 147:
                Write((com.zenmerix.async.AsyncIgnoreManagementRequest)value, dest);
                break;
            case 148:
                Write((com.zenmerix.async.AsyncIgnoreAddedRequest)value, dest);
                break;
            case 149:
                Write((com.zenmerix.async.AsyncIgnoreRemovedRequest)value, dest);
                break;
            case 150:
                Write((com.zenmerix.async.UserDataUpdateRequiredRequest)value, dest);
                break;
            case 151:
                Write((com.zenmerix.async.UpdateUserDataRequest)value, dest);
                break;
            case 152:
                Write((com.zenmerix.async.UserDataUpdatedRequest)value, dest);
                break;
            case 153:
                Write((com.zenmerix.async.SubscribeToObservableGameListRequest)value, dest);
                break;
            case 154:
                Write((com.zenmerix.async.SubscribedToObservableGameListRequest)value, dest);
                break;
            case 155:
                Write((com.zenmerix.async.ObservableGameListRequest)value, dest);
                break;
            case 156:
                Write((com.zenmerix.async.StartObserveGameRequest)value, dest);
                break;
            case 157:
                Write((com.zenmerix.async.StopObserveGameRequest)value, dest);
                break;
            case 158:
                Write((com.zenmerix.async.GameObservedRequest)value, dest);
                break;
            case 159:
                Write((com.zenmerix.async.GameNotification)value, dest);
                break;
            case 160:
                Write((com.zenmerix.async.SmallPlayer)value, dest);
                break;
            case 161:
                Write((com.zenmerix.async.GameDetails)value, dest);
                break;
            case 162:
                Write((com.zenmerix.async.GameConfiguration)value, dest);
                break;
            case 163:
                Write((com.zenmerix.async.GameClock)value, dest);
                break;
            case 164:
                Write((com.zenmerix.async.InvitationDetails)value, dest);
                break;
            case 165:
                Write((com.zenmerix.async.PlayerPregameData)value, dest);
                break;
            // The full qualification keeps this cast bound to com.zenmerix.async.Message at key
            // 166. It stays distinct from IMessage at key 211 and from the Message namespaces
            // imported at the top, whose names could otherwise collide with a bare Message.
            case 166:
                Write((com.zenmerix.async.Message)value, dest);
                break;
            case 167:
                Write((com.zenmerix.async.TableRequest)value, dest);
                break;
            case 168:
                Write((com.zenmerix.async.ChatRequest)value, dest);
                break;
            case 169:
                Write((com.zenmerix.async.AuthRequest)value, dest);
                break;
            case 170:
                Write((com.zenmerix.async.DisconnectRequest)value, dest);
                break;
            case 171:
                Write((com.zenmerix.async.TableListRequest)value, dest);
                break;
            case 172:
                Write((com.zenmerix.async.LurkRequest)value, dest);
                break;
            case 173:
                Write((com.zenmerix.async.PlayerInfoRequest)value, dest);
                break;
            case 174:
                Write((com.zenmerix.async.FindInfoRequest)value, dest);
                break;
            case 175:
                Write((com.zenmerix.async.StartGameRequest)value, dest);
                break;
            case 176:
                Write((com.zenmerix.async.CompressedTableList)value, dest);
                break;
            case 177:
                Write((com.zenmerix.async.CompressedTableListRequest)value, dest);
                break;
            case 178:
                Write((com.zenmerix.async.BuddyListRequest)value, dest);
                break;
            case 179:
                Write((com.zenmerix.async.YourTurnRequest)value, dest);
                break;
            case 180:
                Write((com.zenmerix.async.OKRequest)value, dest);
                break;
            case 181:
                Write((com.zenmerix.async.EndMatchRequest)value, dest);
                break;
            case 182:
                Write((com.zenmerix.async.NewPlayerRequest)value, dest);
                break;
            case 183:
                Write((com.zenmerix.async.LeaveGameRequest)value, dest);
                break;
            case 184:
                Write((com.zenmerix.async.ChangeVisibilityRequest)value, dest);
                break;
            case 185:
                Write((com.zenmerix.async.InitiateInvitationRequest)value, dest);
                break;
            case 186:
                Write((com.zenmerix.async.InvitationRequest)value, dest);
                break;
            case 187:
                Write((com.zenmerix.async.InvitationCancelledRequest)value, dest);
                break;
            case 188:
                Write((com.zenmerix.async.InvitationDeniedRequest)value, dest);
                break;
            case 189:
                Write((com.zenmerix.async.InvitationAcceptedRequest)value, dest);
                break;
            case 190:
                Write((com.zenmerix.async.RematchAcceptRequest)value, dest);
                break;
            case 191:
                Write((com.zenmerix.async.RematchAcceptedRequest)value, dest);
                break;
            case 192:
                Write((com.zenmerix.async.RematchInvitationRequest)value, dest);
                break;
            case 193:
                Write((com.zenmerix.async.UserAgentRequest)value, dest);
                break;
            case 194:
                Write((com.zenmerix.async.LobbyContentRequest)value, dest);
                break;
            case 195:
                Write((com.zenmerix.async.HotswapTableRequest)value, dest);
                break;
            case 196:
                Write((com.zenmerix.async.KickRequest)value, dest);
                break;
            case 197:
                Write((com.zenmerix.async.RefreshRightsRequest)value, dest);
                break;
            case 198:
                Write((com.zenmerix.async.PlayerInfoChangedRequest)value, dest);
                break;
            case 199:
                Write((com.zenmerix.async.PingRequest)value, dest);
                break;
            // Keys 200 to 209 close the async block with types that carry no Request suffix, such
            // as GameStatus, ErrorCode and SteamPlayer. Each is cast and written exactly like the
            // request types before it.
            case 200:
                Write((com.zenmerix.async.GameStatus)value, dest);
                break;
            case 201:
                Write((com.zenmerix.async.ErrorCode)value, dest);
                break;
            case 202:
                Write((com.zenmerix.async.PlayerSession)value, dest);
                break;
            case 203:
                Write((com.zenmerix.async.PartnerToken)value, dest);
                break;
            case 204:
                Write((com.zenmerix.async.Credentials)value, dest);
                break;
            case 205:
                Write((com.zenmerix.async.Address)value, dest);
                break;
            case 206:
                Write((com.zenmerix.async.EmbeddedPayload)value, dest);
                break;
            case 207:
                Write((com.zenmerix.async.ContactList)value, dest);
                break;
            case 208:
                Write((com.zenmerix.async.ContactLists)value, dest);
                break;
            case 209:
                Write((com.zenmerix.async.SteamPlayer)value, dest);
                break;
            // Keys 210 to 213 are the shared types IPlayerSeat, IMessage, GameStateBase and
            // IEvent, listed after all the other unnested types. A value sent with one of these
            // keys is written by the shared-type overload even when its class has an earlier key
            // of its own. For example, an event class from keys 4 to 13 sent under key 213 goes
            // through Write(IEvent), provided it converts to IEvent.
            case 210:
                Write((IPlayerSeat)value, dest);
                break;
            case 211:
                Write((IMessage)value, dest);
                break;
            case 212:
                Write((GameStateBase)value, dest);
                break;
            case 213:
                Write((IEvent)value, dest);
                break;
            // Keys 214 to 242 are types named under other types that already have keys, such as
            // GameRankingInfo.RankingUpdateCondition under GameRankingInfo at key 26. Outer and
            // inner keys are separate. An inner value must be passed with its inner key, because
            // the outer key would cast it to the outer type.
            case 214:
                Write((com.zenmerix.GameRankingInfo.RankingUpdateCondition)value, dest);
                break;
            // Keys 215, 216 and 217 are three types under Achievement, which has key 29. Simple
            // names such as Type recur under other outer types, for instance Devices.Type at 219
            // and TableRequest.Type at 236. Only the full qualification tells these cases apart.
            case 215:
                Write((com.zenmerix.Achievement.Type)value, dest);
                break;
            case 216:
                Write((com.zenmerix.Achievement.Unicity)value, dest);
                break;
            case 217:
                Write((com.zenmerix.Achievement.Status)value, dest);
                break;
            case 218:
                Write((com.zenmerix.AccessRights.Right)value, dest);
                break;
            case 219:
                Write((com.zenmerix.game.push.Devices.Type)value, dest);
                break;
            case 220:
                Write((com.zenmerix.async.AutomatchGameData.OnlineFeature)value, dest);
                break;
            case 221:
                Write((com.zenmerix.async.AutomatchGameData.Requirement)value, dest);
                break;
            case 222:
                Write((com.zenmerix.async.AutomatchGameData.Property)value, dest);
                break;
            // StatusReport.PlayerClock at key 223 is separate from GameClock at key 163 in the
            // async block. Each keeps its own overload even where the two might carry similar
            // data.
            case 223:
                Write((com.zenmerix.async.StatusReport.PlayerClock)value, dest);
                break;
            case 224:
                Write((com.zenmerix.async.AsyncAuthRequest.UserAgent)value, dest);
                break;
            case 225:
                Write((com.zenmerix.async.AsyncConnectionErrorRequest.ConnectionError)value, dest);
                break;
            case 226:
                Write((com.zenmerix.async.PlayerTimeoutRequest.PlayerStatus)value, dest);
                break;
            case 227:
                Write((com.zenmerix.async.WaitingMessagesRequest.GameMessages)value, dest);
                break;
            case 228:
                Write((com.zenmerix.async.AsyncBuddyManagementRequest.Operation)value, dest);
                break;
            case 229:
                Write((com.zenmerix.async.LobbyJoinDeniedRequest.JoinError)value, dest);
                break;
            // AsyncBuddyManagementRequest.Operation at key 228 and
            // AsyncIgnoreManagementRequest.Operation at key 230 share a simple name but are
            // separate types with separate keys and separate overloads. The key passed in decides
            // which of the two writes the value.
            case 230:
                Write((com.zenmerix.async.AsyncIgnoreManagementRequest.Operation)value, dest);
                break;
            case 231:
                Write((com.zenmerix.async.GameObservedRequest.Status)value, dest);
                break;
            case 232:
                Write((com.zenmerix.async.GameNotification.Event)value, dest);
                break;
            case 233:
                Write((com.zenmerix.async.GameConfiguration.GameMode)value, dest);
                break;
            case 234:
                Write((com.zenmerix.async.GameConfiguration.Observers)value, dest);
                break;
            case 235:
                Write((com.zenmerix.async.InvitationDetails.Confirmation)value, dest);
                break;
            case 236:
                Write((com.zenmerix.async.TableRequest.Type)value, dest);
                break;
            case 237:
                Write((com.zenmerix.async.TableRequest.GameDetail)value, dest);
                break;
            case 238:
                Write((com.zenmerix.async.BuddyListRequest.Action)value, dest);
                break;
            case 239:
                Write((com.zenmerix.async.BuddyListRequest.Kind)value, dest);
                break;
            // Keys 240 to 242 come after the other nested types and go one level deeper in two
            // cases. Requirement.Function and Requirement.Type sit under
            // AutomatchGameData.Requirement, key 221, which sits under AutomatchGameData, key 56.
            // AutomatchGameData.Value at 240 is also placed here rather than beside keys 220 to
            // 222.
            case 240:
                Write((com.zenmerix.async.AutomatchGameData.Value)value, dest);
                break;
            case 241:
                Write((com.zenmerix.async.AutomatchGameData.Requirement.Function)value, dest);
                break;
            // Key 242 is the last case. A type given key 243 or higher needs its own case here;
            // without one, its values fall through the switch and are silently not written.
            case 242:
                Write((com.zenmerix.async.AutomatchGameData.Requirement.Type)value, dest);
                break;
        }
    }
}
