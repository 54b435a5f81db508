// Stand-in for the online SDK's other com.zenmerix.async types: serializer keys only, no members.
namespace com.zenmerix.@async
{
    public class Address { }
    public class AnswerInvitationRequest { }
    public class AskPlayerInfoRequest { }
    public class AskServerStatisticsRequest { }

    public class AsyncAuthRequest
    {
        public class UserAgent { }
    }

    public class AsyncBuddyListRequest { }

    public class AsyncBuddyManagementRequest
    {
        public enum Operation { }
    }

    public class AsyncBuddyPresencePartialUpdateRequest { }
    public class AsyncDeviceUnlinkedRequest { }
    public class AsyncDisconnectRequest { }
    public class AsyncIgnoreListRequest { }

    public class AsyncIgnoreManagementRequest
    {
        public enum Operation { }
    }

    public class AsyncUnlinkDeviceRequest { }
    public class AuthRequest { }

    public class AutomatchGameData
    {
        public class OnlineFeature { }

        public class Property { }

        public class Value { }

        public class Requirement
        {
            public enum Function { }

            public enum Type { }
        }
    }

    public class BuddyListRequest
    {
        public enum Action { }

        public enum Kind { }
    }

    public class ChangeVisibilityRequest { }
    public class ChatRequest { }
    public class ClientChatBlockedRequest { }
    public class ClockPausedRequest { }
    public class ClockResumedRequest { }
    public class ClocksStatusRequest { }
    public class CommitActionRequest { }
    public class CompressedTableList { }
    public class CompressedTableListRequest { }
    public class ContactList { }
    public class ContactLists { }
    public class Credentials { }
    public class DisconnectRequest { }
    public class DisengageGameRequest { }
    public class EmbeddedPayload { }
    public class EndMatchRequest { }
    public class EngageGameRequest { }
    public class EngageGameWithFriendsRequest { }
    public class EnterLobbyRequest { }
    public class EstimateGameEngagementDurationRequest { }
    public class ExitLobbyRequest { }
    public class FindInfoRequest { }
    public class GameAbortRequest { }
    public class GameAbortedConfirmationRequest { }
    public class GameClock { }
    public class GameDisengagedRequest { }
    public class GameEngagedRequest { }
    public class GameEngagementDurationEstimationRequest { }
    public class GameForfeitRequest { }
    public class GameForfeitedRequest { }

    public class GameNotification
    {
        public enum Event { }
    }

    public class GameObservedRequest
    {
        public enum Status { }
    }

    public class GameOutcomeConfirmationRequest { }
    public class GameOverRequest { }
    public class GameStatusReportRequest { }
    public class GetChatHistoryRequest { }
    public class GetClocksRequest { }
    public class HotswapTableRequest { }
    public class InitiateInvitationRequest { }
    public class InvitationAcceptedRequest { }
    public class InvitationAnsweredRequest { }
    public class InvitationCancelledRequest { }
    public class InvitationDeniedRequest { }
    public class InvitationRequest { }
    public class KarmaUpdate { }
    public class KickRequest { }
    public class LeaveGameRequest { }
    public class LeaveSyncGameRequest { }
    public class LobbyContentRequest { }
    public class LobbyCreateGameRequest { }
    public class LobbyExitedRequest { }
    public class LobbyGameListRequest { }
    public class LobbyJoinGameRequest { }
    public class LobbyLeaveGameRequest { }
    public class LobbyPlayerInfoRequest { }
    public class LobbyPlayerListRequest { }
    public class LurkRequest { }
    public class Message { }
    public class MulticastChatRequest { }
    public class MulticastDataRequest { }
    public class NewPlayerRequest { }
    public class NotificationData { }
    public class OKRequest { }
    public class ObservableGameListRequest { }
    public class Packet { }
    public class PartnerToken { }
    public class PauseClockRequest { }
    public class PingRequest { }
    public class PlayerInfoChangedRequest { }
    public class PlayerInfoRequest { }
    public class PlayerJoinedRequest { }
    public class PlayerPregameData { }
    public class PlayerSession { }
    public class RefreshRightsRequest { }
    public class RegisterPresenceRequest { }
    public class RematchAcceptRequest { }
    public class RematchAcceptedRequest { }

    public class RematchInvitationRequest
    {
    }

    public class ResumeClockRequest { }
    public class ResumeSyncGameRequest { }
    public class StartGameRequest { }
    public class StartObserveGameRequest { }
    public class SteamPlayer { }
    public class StopObserveGameRequest { }
    public class SubscribePresenceServiceRequest { }
    public class SubscribeToObservableGameListRequest { }
    public class SubscribedToObservableGameListRequest { }
    public class SwitchedToGameRequest { }
    public class TableListRequest { }

    public class TableRequest
    {
        public enum Type { }

        public class GameDetail { }
    }

    public class UnregisterPresenceRequest { }
    public class UnsubscribePresenceServiceRequest { }
    public class UpdateUserDataRequest { }
    public class UserAgentRequest { }
    public class UserDataUpdateRequiredRequest { }
    public class UserDataUpdatedRequest { }

    public class WaitingMessagesRequest
    {
        public class GameMessages { }
    }

    public class WhatsNewPussycatRequest { }
    public class YourTurnRequest { }
}
