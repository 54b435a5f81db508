/*
 * Gives every type the model handles a fixed integer key, and writes and reads the protobuf wire
 * format of the game's seats, state and events by hand, through helpers that the service-data
 * methods reuse. GetKeyImpl and Key resolve a type to its position in Types through the Keys
 * dictionary, climbing base classes when the exact type is not listed. Writers emit members
 * through Field, Items and Put, which pick the wire type from the member's declared type and nest
 * model types with WriteObject; readers loop over field headers and use Get and Add, which mirror
 * Put. Interface-typed values get an extra wrapper layer, built by WriteAs and unwrapped by
 * ReadAs, whose field number comes from the order of Types, so inserting or reordering entries
 * there changes the bytes on the wire.
 */
using System;
using System.Collections.Generic;
using HaraldDTO.Domain.GameState.Events;
using HaraldDTO.Domain.Message;
using ProtoBuf;
using ProtoBuf.Meta;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using RentaBex.PlayReal.Plugin.Domain.Message;
using RentaBex.PlayReal.Plugin.Domain.Players;
using Zx = com.zenmerix;
using ZxAsync = com.zenmerix.async;
using ZxPush = com.zenmerix.game.push;

public sealed partial class SoldeLix : TypeModel
{
    /// <summary>
    /// The type behind each key, in the order the Serialize and Deserialize switches number them.
    /// </summary>
    private static readonly Type[] Types =
    {
        /*   0 */ typeof(DistantPlayerSeat), typeof(LocalPlayerSeat), typeof(RobotPlayerSeat),
        /*   3 */ typeof(BroadcastStateMessage), typeof(TranformBlaireauEvent),
        /*   5 */ typeof(DrawRandomCardFromDeckEvent), typeof(PassEffectEvent),
        /*   7 */ typeof(DrawCardFromReserveEvent), typeof(PlayCardToCouncilEvent),
        /*   9 */ typeof(AcivateEffectEvent), typeof(StartTurnEvent), typeof(EndTurnEvent),
        /*  12 */ typeof(PlayCardToVillageEvent), typeof(InitPartyEvent), typeof(Zx.Player),
        /*  15 */ typeof(Zx.GameData), typeof(Zx.PlayerPreferences), typeof(Zx.Table),
        /*  18 */ typeof(Zx.Client), typeof(Zx.Buddy), typeof(Zx.BuddyList), typeof(Zx.Avatar),
        /*  22 */ typeof(Zx.Rank), typeof(Zx.PlayerRankingUpdate), typeof(Zx.RankingUpdate),
        /*  25 */ typeof(Zx.FinalScore), typeof(Zx.GameRankingInfo), typeof(Zx.GameOutcome),
        /*  28 */ typeof(Zx.PlayerAchievement), typeof(Zx.Achievement),
        /*  30 */ typeof(Zx.PlayerAchievementUpdate), typeof(Zx.AchievementUpdate),
        /*  32 */ typeof(Zx.AccessRights), typeof(Zx.Invitation), typeof(Zx.RematchData),
        /*  35 */ typeof(Zx.IGameDetails), typeof(Zx.IPlayer), typeof(ZxPush.Devices),
        /*  38 */ typeof(ZxPush.Device), typeof(ZxPush.DeviceType), typeof(ZxPush.Notification),
        /*  41 */ typeof(ZxPush.PushToDevice), typeof(ZxPush.Error),
        /*  43 */ typeof(ZxPush.RegisterPushObject), typeof(ZxPush.PushObjectRegistration),
        /*  45 */ typeof(ZxPush.UnregisterPushObject), typeof(ZxPush.PushObjectUnregistered),
        /*  47 */ typeof(ZxPush.EnablePushNotification), typeof(ZxPush.PushRegistration),
        /*  49 */ typeof(ZxPush.PushContext), typeof(ZxPush.SteamPushRegistration),
        /*  51 */ typeof(ZxPush.SteamPushContext), typeof(ZxPush.TokenMessage),
        /*  53 */ typeof(ZxPush.InvalidTokenMessage), typeof(ZxPush.TokenChangedMessage),
        /*  55 */ typeof(ZxAsync.Session), typeof(ZxAsync.AutomatchGameData),
        /*  57 */ typeof(ZxAsync.StatusReport), typeof(ZxAsync.NotificationData),
        /*  59 */ typeof(ZxAsync.AsyncBuddy), typeof(ZxAsync.AsyncBuddyList),
        /*  61 */ typeof(ZxAsync.AsyncIgnore), typeof(ZxAsync.AsyncIgnoreList),
        /*  63 */ typeof(ZxAsync.KarmaUpdate), typeof(ZxAsync.Packet),
        /*  65 */ typeof(ZxAsync.AsyncAuthRequest), typeof(ZxAsync.AsyncUnlinkDeviceRequest),
        /*  67 */ typeof(ZxAsync.AsyncDeviceUnlinkedRequest), typeof(ZxAsync.AsyncConnectedRequest),
        /*  69 */ typeof(ZxAsync.AsyncConnectionErrorRequest),
        /*  70 */ typeof(ZxAsync.AsyncDisconnectRequest), typeof(ZxAsync.EngageGameRequest),
        /*  72 */ typeof(ZxAsync.GameEngagedRequest), typeof(ZxAsync.DisengageGameRequest),
        /*  74 */ typeof(ZxAsync.GameDisengagedRequest), typeof(ZxAsync.GameCreatedRequest),
        /*  76 */ typeof(ZxAsync.EngageGameWithFriendsRequest), typeof(ZxAsync.PlayerJoinedRequest),
        /*  78 */ typeof(ZxAsync.AskServerStatisticsRequest),
        /*  79 */ typeof(ZxAsync.ServerStatisticsRequest),
        /*  80 */ typeof(ZxAsync.EstimateGameEngagementDurationRequest),
        /*  81 */ typeof(ZxAsync.GameEngagementDurationEstimationRequest),
        /*  82 */ typeof(ZxAsync.ActionRequiredRequest), typeof(ZxAsync.CommitActionRequest),
        /*  84 */ typeof(ZxAsync.ActionCommitedRequest), typeof(ZxAsync.MulticastDataRequest),
        /*  86 */ typeof(ZxAsync.ClientDataRequest), typeof(ZxAsync.MulticastChatRequest),
        /*  88 */ typeof(ZxAsync.ClientChatRequest), typeof(ZxAsync.ClientChatBlockedRequest),
        /*  90 */ typeof(ZxAsync.GetChatHistoryRequest), typeof(ZxAsync.ChatHistoryEntry),
        /*  92 */ typeof(ZxAsync.ClientChatHistoryRequest), typeof(ZxAsync.PlayerTimeoutRequest),
        /*  94 */ typeof(ZxAsync.ErrorRequest), typeof(ZxAsync.PlayerPresenceUpdateRequest),
        /*  96 */ typeof(ZxAsync.GameOverRequest), typeof(ZxAsync.GameOutcomeRequest),
        /*  98 */ typeof(ZxAsync.GameOutcomeConfirmationRequest), typeof(ZxAsync.GameAbortRequest),
        /* 100 */ typeof(ZxAsync.GameAbortedRequest),
        /* 101 */ typeof(ZxAsync.GameAbortedConfirmationRequest),
        /* 102 */ typeof(ZxAsync.GameForfeitRequest), typeof(ZxAsync.GameForfeitedRequest),
        /* 104 */ typeof(ZxAsync.WaitingMessagesRequest), typeof(ZxAsync.WhatsNewPussycatRequest),
        /* 106 */ typeof(ZxAsync.GameStatusReportRequest), typeof(ZxAsync.AsyncBuddyListRequest),
        /* 108 */ typeof(ZxAsync.AsyncBuddyListContentRequest),
        /* 109 */ typeof(ZxAsync.AsyncBuddyPresencePartialUpdateRequest),
        /* 110 */ typeof(ZxAsync.AsyncBuddyManagementRequest),
        /* 111 */ typeof(ZxAsync.AsyncBuddyAddedRequest), typeof(ZxAsync.AsyncBuddyRemovedRequest),
        /* 113 */ typeof(ZxAsync.SubscribePresenceServiceRequest),
        /* 114 */ typeof(ZxAsync.UnsubscribePresenceServiceRequest),
        /* 115 */ typeof(ZxAsync.RegisterPresenceRequest),
        /* 116 */ typeof(ZxAsync.UnregisterPresenceRequest), typeof(ZxAsync.SwitchedToGameRequest),
        /* 118 */ typeof(ZxAsync.EnterLobbyRequest), typeof(ZxAsync.LobbyEnteredRequest),
        /* 120 */ typeof(ZxAsync.ExitLobbyRequest), typeof(ZxAsync.LobbyExitedRequest),
        /* 122 */ typeof(ZxAsync.LobbyPlayerListRequest), typeof(ZxAsync.AskPlayerInfoRequest),
        /* 124 */ typeof(ZxAsync.LobbyPlayerInfoRequest), typeof(ZxAsync.LobbyCreateGameRequest),
        /* 126 */ typeof(ZxAsync.LobbyGameCreatedRequest), typeof(ZxAsync.LobbyGameListRequest),
        /* 128 */ typeof(ZxAsync.GameList), typeof(ZxAsync.LobbyJoinGameRequest),
        /* 130 */ typeof(ZxAsync.LobbyNewPlayerRequest), typeof(ZxAsync.LobbyJoinDeniedRequest),
        /* 132 */ typeof(ZxAsync.LobbyLeaveGameRequest), typeof(ZxAsync.LobbyPlayerLeftGameRequest),
        /* 134 */ typeof(ZxAsync.PlayerReplacedRequest), typeof(ZxAsync.LeaveSyncGameRequest),
        /* 136 */ typeof(ZxAsync.ResumeSyncGameRequest), typeof(ZxAsync.AnswerInvitationRequest),
        /* 138 */ typeof(ZxAsync.InvitationAnsweredRequest), typeof(ZxAsync.PauseClockRequest),
        /* 140 */ typeof(ZxAsync.ClockPausedRequest), typeof(ZxAsync.ResumeClockRequest),
        /* 142 */ typeof(ZxAsync.ClockResumedRequest), typeof(ZxAsync.GetClocksRequest),
        /* 144 */ typeof(ZxAsync.ClocksStatusRequest), typeof(ZxAsync.AsyncIgnoreListRequest),
        /* 146 */ typeof(ZxAsync.AsyncIgnoreListContentRequest),
        /* 147 */ typeof(ZxAsync.AsyncIgnoreManagementRequest),
        /* 148 */ typeof(ZxAsync.AsyncIgnoreAddedRequest),
        /* 149 */ typeof(ZxAsync.AsyncIgnoreRemovedRequest),
        /* 150 */ typeof(ZxAsync.UserDataUpdateRequiredRequest),
        /* 151 */ typeof(ZxAsync.UpdateUserDataRequest), typeof(ZxAsync.UserDataUpdatedRequest),
        /* 153 */ typeof(ZxAsync.SubscribeToObservableGameListRequest),
        /* 154 */ typeof(ZxAsync.SubscribedToObservableGameListRequest),
        /* 155 */ typeof(ZxAsync.ObservableGameListRequest),
        /* 156 */ typeof(ZxAsync.StartObserveGameRequest), typeof(ZxAsync.StopObserveGameRequest),
        /* 158 */ typeof(ZxAsync.GameObservedRequest), typeof(ZxAsync.GameNotification),
        /* 160 */ typeof(ZxAsync.SmallPlayer), typeof(ZxAsync.GameDetails),
        /* 162 */ typeof(ZxAsync.GameConfiguration), typeof(ZxAsync.GameClock),
        /* 164 */ typeof(ZxAsync.InvitationDetails), typeof(ZxAsync.PlayerPregameData),
        /* 166 */ typeof(ZxAsync.Message), typeof(ZxAsync.TableRequest),
        /* 168 */ typeof(ZxAsync.ChatRequest), typeof(ZxAsync.AuthRequest),
        /* 170 */ typeof(ZxAsync.DisconnectRequest), typeof(ZxAsync.TableListRequest),
        /* 172 */ typeof(ZxAsync.LurkRequest), typeof(ZxAsync.PlayerInfoRequest),
        /* 174 */ typeof(ZxAsync.FindInfoRequest), typeof(ZxAsync.StartGameRequest),
        /* 176 */ typeof(ZxAsync.CompressedTableList), typeof(ZxAsync.CompressedTableListRequest),
        /* 178 */ typeof(ZxAsync.BuddyListRequest), typeof(ZxAsync.YourTurnRequest),
        /* 180 */ typeof(ZxAsync.OKRequest), typeof(ZxAsync.EndMatchRequest),
        /* 182 */ typeof(ZxAsync.NewPlayerRequest), typeof(ZxAsync.LeaveGameRequest),
        /* 184 */ typeof(ZxAsync.ChangeVisibilityRequest),
        /* 185 */ typeof(ZxAsync.InitiateInvitationRequest), typeof(ZxAsync.InvitationRequest),
        /* 187 */ typeof(ZxAsync.InvitationCancelledRequest),
        /* 188 */ typeof(ZxAsync.InvitationDeniedRequest),
        /* 189 */ typeof(ZxAsync.InvitationAcceptedRequest), typeof(ZxAsync.RematchAcceptRequest),
        /* 191 */ typeof(ZxAsync.RematchAcceptedRequest), typeof(ZxAsync.RematchInvitationRequest),
        /* 193 */ typeof(ZxAsync.UserAgentRequest), typeof(ZxAsync.LobbyContentRequest),
        /* 195 */ typeof(ZxAsync.HotswapTableRequest), typeof(ZxAsync.KickRequest),
        /* 197 */ typeof(ZxAsync.RefreshRightsRequest), typeof(ZxAsync.PlayerInfoChangedRequest),
        /* 199 */ typeof(ZxAsync.PingRequest), typeof(ZxAsync.GameStatus),
        /* 201 */ typeof(ZxAsync.ErrorCode), typeof(ZxAsync.PlayerSession),
        /* 203 */ typeof(ZxAsync.PartnerToken), typeof(ZxAsync.Credentials),
        /* 205 */ typeof(ZxAsync.Address), typeof(ZxAsync.EmbeddedPayload),
        /* 207 */ typeof(ZxAsync.ContactList), typeof(ZxAsync.ContactLists),
        /* 209 */ typeof(ZxAsync.SteamPlayer), typeof(IPlayerSeat), typeof(IMessage),
        /* 212 */ typeof(GameStateBase), typeof(IEvent),
        /* 214 */ typeof(Zx.GameRankingInfo.RankingUpdateCondition), typeof(Zx.Achievement.Type),
        /* 216 */ typeof(Zx.Achievement.Unicity), typeof(Zx.Achievement.Status),
        /* 218 */ typeof(Zx.AccessRights.Right), typeof(ZxPush.Devices.Type),
        /* 220 */ typeof(ZxAsync.AutomatchGameData.OnlineFeature),
        /* 221 */ typeof(ZxAsync.AutomatchGameData.Requirement),
        /* 222 */ typeof(ZxAsync.AutomatchGameData.Property),
        /* 223 */ typeof(ZxAsync.StatusReport.PlayerClock),
        /* 224 */ typeof(ZxAsync.AsyncAuthRequest.UserAgent),
        /* 225 */ typeof(ZxAsync.AsyncConnectionErrorRequest.ConnectionError),
        /* 226 */ typeof(ZxAsync.PlayerTimeoutRequest.PlayerStatus),
        /* 227 */ typeof(ZxAsync.WaitingMessagesRequest.GameMessages),
        /* 228 */ typeof(ZxAsync.AsyncBuddyManagementRequest.Operation),
        /* 229 */ typeof(ZxAsync.LobbyJoinDeniedRequest.JoinError),
        /* 230 */ typeof(ZxAsync.AsyncIgnoreManagementRequest.Operation),
        /* 231 */ typeof(ZxAsync.GameObservedRequest.Status),
        /* 232 */ typeof(ZxAsync.GameNotification.Event),
        /* 233 */ typeof(ZxAsync.GameConfiguration.GameMode),
        /* 234 */ typeof(ZxAsync.GameConfiguration.Observers),
        /* 235 */ typeof(ZxAsync.InvitationDetails.Confirmation), typeof(ZxAsync.TableRequest.Type),
        /* 237 */ typeof(ZxAsync.TableRequest.GameDetail), typeof(ZxAsync.BuddyListRequest.Action),
        /* 239 */ typeof(ZxAsync.BuddyListRequest.Kind), typeof(ZxAsync.AutomatchGameData.Value),
        /* 241 */ typeof(ZxAsync.AutomatchGameData.Requirement.Function),
        /* 242 */ typeof(ZxAsync.AutomatchGameData.Requirement.Type),
    };

    /// <summary>
    /// Keys is built once, when the class is first used. Types is declared above this field, so its
    /// array initializer has already run when Index reads it, because static field initializers in
    /// one file run in textual order. Each position in Types gets exactly one entry.
    /// </summary>
    private static readonly Dictionary<Type, int> Keys = Index();

    private static Dictionary<Type, int> Index()
    {
        var keys = new Dictionary<Type, int>();
        // Dictionary.Add throws on a repeated key. A type listed twice in Types therefore makes
        // the static initialization fail, and every later use of the class fails with it, rather
        // than one of the two keys being kept.
        for (int i = 0; i < Types.Length; i++) keys.Add(Types[i], i);
        return keys;
    }

    /// <summary>
    /// protobuf-net asks for the key of the runtime type in Serialize(stream, obj) and of the
    /// requested type in Deserialize(stream, value, type). A type the model does not list takes
    /// the key of its nearest listed base class, so a PlayRealGameState is written and read as the
    /// GameStateBase it derives from; any other type gets -1.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        // The result is an index into Types, or -1 when neither the type nor any of its base
        // classes is listed.
        return Key(type);
    }

    /// <summary>
    /// Put and Get call this with a member's declared type, and WriteAs calls it with a value's
    /// runtime type, so the same base-class fallback applies on every path.
    /// </summary>
    private static int Key(Type type)
    {
        int key;
        // Only the class chain is searched, never the interfaces a class implements. An unlisted
        // class that only implements IEvent climbs to object and ends with -1. An interface passed
        // in directly has a null BaseType, so it matches only its own entry; typeof(IEvent), for
        // example, stops at 213.
        for (; type != null; type = type.BaseType)
        {
            if (Keys.TryGetValue(type, out key)) return key;
        }
        // Enums that are not in Types also end here, because their chain is System.Enum, ValueType
        // and object, and none of those is listed.
        return -1;
    }

    /// <summary>
    /// Keys of the listed concrete types that implement an interface, in key order. Field n of an
    /// interface-typed value holds the n-th of them.
    /// </summary>
    private static List<int> Implementations(Type type)
    {
        var keys = new List<int>();
        // The result is recomputed by reflection over all of Types on every call and follows array
        // order. A new implementing type inserted before an existing one shifts that type's
        // wrapper field by one, while appending at the end keeps the earlier numbers.
        for (int i = 0; i < Types.Length; i++)
        {
            // Interfaces are excluded, so an interface that extends another interface never takes
            // a wrapper field of its own.
            if (!Types[i].IsInterface && type.IsAssignableFrom(Types[i])) keys.Add(i);
        }
        return keys;
    }

    /// <summary>
    /// An interface-typed value (IPlayerSeat, IMessage, IEvent, IGameDetails, IPlayer) is written
    /// as a sub-message under the field of its concrete type, so that it reads back as that type.
    /// </summary>
    private static void WriteAs<T>(T obj, ProtoWriter writer) where T : class
    {
        // The key comes from the runtime type, so an unlisted subclass borrows its listed base
        // class's key and field. For example, if Implementations(typeof(T)) returns [0, 1, 2] and
        // the key is 1, IndexOf gives 1 and the field is 2. A key that is not in that list gives
        // IndexOf -1, and so field 0. obj must not be null, because GetType is called on it.
        int key = Key(obj.GetType()), field = Implementations(typeof(T)).IndexOf(key) + 1;
        // Field 0 is not a valid protobuf field number, so an unlisted implementer throws here
        // before any byte has been written.
        if (field == 0) TypeModel.ThrowUnexpectedSubtype(typeof(T), obj.GetType());
        // The wrapper field is length-delimited, and WriteObject fills it with the concrete type's
        // members through the serializer for that key. The concrete message therefore sits one
        // level inside the interface's message.
        ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
        ProtoWriter.WriteObject(obj, key, writer);
    }

    private static T ReadAs<T>(T obj, ProtoReader reader) where T : class
    {
        // Field n decodes with the same type that WriteAs mapped to n only while both sides build
        // this list from the same Types array in the same order.
        List<int> keys = Implementations(typeof(T));
        int fieldNumber;
        // A header of 0 marks the end of the sub-message and ends the loop.
        while ((fieldNumber = reader.ReadFieldHeader()) > 0)
        {
            // Field n is read through the serializer of keys[n - 1]. If several fields arrive, the
            // result of the last one is returned. A field number above the count, such as 5 when
            // three types implement T, is skipped. With no matching field, obj comes back as it
            // was passed in, null included.
            if (fieldNumber <= keys.Count) obj = (T)ProtoReader.ReadObject(obj, keys[fieldNumber - 1], reader);
            else reader.SkipField();
        }
        return obj;
    }

    /// <summary>
    /// Writers refuse subtypes, whose extra members they would drop.
    /// </summary>
    private static void Exact<T>(T obj)
    {
        // T is fixed by the static type at the call site. Each concrete class writer here, except
        // the GameStateBase one, calls this first, so a subclass that borrowed its base's key
        // through Key still throws once it reaches that base's writer, before any field is
        // written.
        if (obj.GetType() != typeof(T)) TypeModel.ThrowUnexpectedSubtype(typeof(T), obj.GetType());
    }

    /// <summary>
    /// Writes a member unless it is null or its type's default, as the event writers do; a
    /// nullable member that has a value is written even when that value is 0.
    /// </summary>
    private static void Field<T>(int field, T val, ProtoWriter writer)
    {
        // EqualityComparer<T>.Default compares against the declared type's default. An int of 0, a
        // false bool or an enum's zero member is dropped; a reference type is dropped only when
        // null, so an empty string or an empty array is still written. A member left out reads
        // back as whatever the reader's freshly built object holds.
        if (val != null && !EqualityComparer<T>.Default.Equals(val, default(T))) Put(field, val, writer);
    }

    /// <summary>
    /// Writes each item of a list under the same field, without packing; null items are left out.
    /// </summary>
    private static void Items<T>(int field, IEnumerable<T> list, ProtoWriter writer)
    {
        // Null and empty lists write nothing. On read, both leave the member as the reader found
        // it, because Add runs only when an item arrives.
        if (list == null) return;
        foreach (T item in list)
        {
            // Unlike Field, an item equal to its type's default is still written. A list of ints
            // [0, 5] sends two entries and reads back with both.
            if (item != null) Put(field, item, writer);
        }
    }

    /// <summary>
    /// Writes one value after its field header: integers, bools and enums as varints, float and
    /// double fixed-size, strings and byte arrays length-delimited, and a type of the model as a
    /// sub-message under the key of the declared type (an interface key for an interface).
    /// </summary>
    private static void Put<T>(int field, T val, ProtoWriter writer)
    {
        // Boxing a nullable that has a value yields the boxed underlying value, so the casts below
        // work for int? as well as for int. Field and Items never pass null here.
        object v = val;
        // An enum reports the type code of its underlying integer type. An int-based enum
        // therefore takes the Int32 case and a byte-based one the Byte case, and Convert turns the
        // boxed enum into that number.
        Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean:
                ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                ProtoWriter.WriteBoolean((bool)v, writer);
                break;
            case TypeCode.Byte:
                ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                ProtoWriter.WriteByte(Convert.ToByte(v), writer);
                break;
            case TypeCode.Int16:
                ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                ProtoWriter.WriteInt16(Convert.ToInt16(v), writer);
                break;
            case TypeCode.Int32:
                ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                // WriteInt32 writes a negative int as a ten-byte sign-extended varint, as
                // protobuf's int32 encoding does.
                ProtoWriter.WriteInt32(Convert.ToInt32(v), writer);
                break;
            case TypeCode.Int64:
                ProtoWriter.WriteFieldHeader(field, WireType.Variant, writer);
                ProtoWriter.WriteInt64(Convert.ToInt64(v), writer);
                break;
            case TypeCode.Single:
                // Fixed32 and Fixed64 match the sizes of float and double, and Get reads them back
                // with ReadSingle and ReadDouble.
                ProtoWriter.WriteFieldHeader(field, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle((float)v, writer);
                break;
            case TypeCode.Double:
                ProtoWriter.WriteFieldHeader(field, WireType.Fixed64, writer);
                ProtoWriter.WriteDouble((double)v, writer);
                break;
            case TypeCode.String:
                ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
                ProtoWriter.WriteString((string)v, writer);
                break;
            default:
                // Byte arrays and model types share length-delimited framing. Every type code not
                // matched above also reaches this branch.
                ProtoWriter.WriteFieldHeader(field, WireType.String, writer);
                if (v is byte[]) ProtoWriter.WriteBytes((byte[])v, writer);
                else ProtoWriter.WriteObject(v, Key(type), writer);
                break;
        }
    }

    /// <summary>
    /// Reads the value whose field header has just been read, in the form Put writes it. A
    /// sub-message merges into the current value when there is one.
    /// </summary>
    private static T Get<T>(T current, ProtoReader reader)
    {
        object v;
        // The reader dispatches on the declared type exactly as Put does, so both ends must have
        // the same declared type for each field number, or the bytes are read in the wrong form.
        Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        switch (Type.GetTypeCode(type))
        {
            case TypeCode.Boolean: v = reader.ReadBoolean(); break;
            case TypeCode.Byte: v = reader.ReadByte(); break;
            case TypeCode.Int16: v = reader.ReadInt16(); break;
            case TypeCode.Int32: v = reader.ReadInt32(); break;
            case TypeCode.Int64: v = reader.ReadInt64(); break;
            case TypeCode.Single: v = reader.ReadSingle(); break;
            case TypeCode.Double: v = reader.ReadDouble(); break;
            case TypeCode.String: v = reader.ReadString(); break;
            default:
                // The current array is never extended: null is passed as the buffer to append to,
                // so a repeated bytes field replaces the earlier value.
                if (type == typeof(byte[])) v = ProtoReader.AppendBytes(null, reader);
                else v = ProtoReader.ReadObject(current, Key(type), reader);
                break;
        }
        // An enum is read as its underlying number, for example 2 from ReadInt32, and
        // Enum.ToObject turns that number into the enum value. The cast to T then also covers a
        // nullable of that enum.
        return (T)(type.IsEnum ? Enum.ToObject(type, v) : v);
    }

    /// <summary>
    /// Appends the item that has just arrived to a list, creating the list if there is none yet.
    /// </summary>
    private static List<T> Add<T>(List<T> list, ProtoReader reader)
    {
        // Every call site must assign the result back, because a new list is created here when the
        // member is null.
        if (list == null) list = new List<T>();
        // Passing default(T) makes each item a new object, never merged into an earlier one. Items
        // accumulate across repeated fields and across merges into an existing object.
        list.Add(Get(default(T), reader));
        return list;
    }

    /// <summary>
    /// Enums travel as their int value. The online service's types that have no member write
    /// nothing and skip whatever fields arrive.
    /// </summary>
    private static void Write<T>(T obj, ProtoWriter writer) where T : new()
    {
        // Only the enum branch writes anything, and the int goes out without a field header of its
        // own. Every other T writes nothing.
        if (typeof(T).IsEnum) ProtoWriter.WriteInt32(Convert.ToInt32(obj), writer);
    }

    private static T Read<T>(T obj, ProtoReader reader) where T : new()
    {
        // An enum read returns at once and never reaches the skipping loop or NoteObject.
        if (typeof(T).IsEnum) return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
        while (reader.ReadFieldHeader() > 0) reader.SkipField();
        // Unlike the readers that have members, this one creates and notes the object after the
        // loop, not before it.
        if (obj == null) ProtoReader.NoteObject(obj = new T(), reader);
        return obj;
    }

    /// <summary>
    /// Each of these five pairs only fixes T for WriteAs and ReadAs, and with it the list of
    /// implementers that shares the wrapper's field numbers.
    /// </summary>
    private static void Write(IPlayerSeat obj, ProtoWriter writer)
    {
        WriteAs(obj, writer);
    }

    private static IPlayerSeat Read(IPlayerSeat obj, ProtoReader reader)
    {
        return ReadAs(obj, reader);
    }

    private static void Write(IMessage obj, ProtoWriter writer)
    {
        WriteAs(obj, writer);
    }

    private static IMessage Read(IMessage obj, ProtoReader reader)
    {
        return ReadAs(obj, reader);
    }

    private static void Write(IEvent obj, ProtoWriter writer)
    {
        WriteAs(obj, writer);
    }

    private static IEvent Read(IEvent obj, ProtoReader reader)
    {
        return ReadAs(obj, reader);
    }

    private static void Write(Zx.IGameDetails obj, ProtoWriter writer)
    {
        WriteAs(obj, writer);
    }

    private static Zx.IGameDetails Read(Zx.IGameDetails obj, ProtoReader reader)
    {
        return ReadAs(obj, reader);
    }

    private static void Write(Zx.IPlayer obj, ProtoWriter writer)
    {
        WriteAs(obj, writer);
    }

    private static Zx.IPlayer Read(Zx.IPlayer obj, ProtoReader reader)
    {
        return ReadAs(obj, reader);
    }

    /// <summary>
    /// Subtypes such as PlayRealGameState are written through their GameStateBase members.
    /// </summary>
    private static void Write(GameStateBase obj, ProtoWriter writer)
    {
        // Every list goes through Items, so null entries are dropped and no field is written for
        // an empty list. Exact is not called here, and members that a subclass adds are not
        // written.
        Items(1, obj.Events, writer);
        Items(2, obj.PlayerSeats, writer);
        Items(3, obj.NextPlayers, writer);
    }

    /// <summary>
    /// The constructor's empty lists are kept, so a list that was empty or left out reads back
    /// empty.
    /// </summary>
    private static GameStateBase Read(GameStateBase obj, ProtoReader reader)
    {
        // When the read merges into an existing state, items are appended to the lists already
        // there, so reading the same bytes twice into one object doubles every list.
        if (obj == null) ProtoReader.NoteObject(obj = new GameStateBase(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.Events = Add(obj.Events, reader); break;
                case 2: obj.PlayerSeats = Add(obj.PlayerSeats, reader); break;
                case 3: obj.NextPlayers = Add(obj.NextPlayers, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// DistantPlayerSeat and LocalPlayerSeat use the same three field numbers, so their bytes alone
    /// do not tell them apart. Only the wrapper field that WriteAs picks from the runtime type
    /// does.
    /// </summary>
    private static void Write(DistantPlayerSeat obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalID, writer);
        Field(2, obj.PlayerId, writer);
        Field(3, obj.Name, writer);
    }

    private static DistantPlayerSeat Read(DistantPlayerSeat obj, ProtoReader reader)
    {
        // Fields that Field left out keep the values of the new object. A number this writer never
        // uses, such as 4, falls to SkipField.
        if (obj == null) ProtoReader.NoteObject(obj = new DistantPlayerSeat(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.PlayerLocalID = Get(obj.PlayerLocalID, reader); break;
                case 2: obj.PlayerId = Get(obj.PlayerId, reader); break;
                case 3: obj.Name = Get(obj.Name, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    private static void Write(LocalPlayerSeat obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalID, writer);
        Field(2, obj.PlayerId, writer);
        Field(3, obj.Name, writer);
    }

    private static LocalPlayerSeat Read(LocalPlayerSeat obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new LocalPlayerSeat(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.PlayerLocalID = Get(obj.PlayerLocalID, reader); break;
                case 2: obj.PlayerId = Get(obj.PlayerId, reader); break;
                case 3: obj.Name = Get(obj.Name, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Robot seats carry field 1 only, so a field 2 or 3 arriving for one is skipped by the reader
    /// below.
    /// </summary>
    private static void Write(RobotPlayerSeat obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalID, writer);
    }

    private static RobotPlayerSeat Read(RobotPlayerSeat obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new RobotPlayerSeat(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.PlayerLocalID = Get(obj.PlayerLocalID, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Fields 1 to 5 follow the ProtoMember numbers; each event of Events is written through
    /// IEvent, so it reads back as its own type.
    /// </summary>
    private static void Write(BroadcastStateMessage obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalId, writer);
        // Events go out as one field-2 entry per non-null item, in list order, and Add on the read
        // side appends them in that arrival order.
        Items(2, obj.Events, writer);
        Field(3, obj.Emote, writer);
        // PtrX and PtrY are left out when they equal their type's default, so a pointer at 0 reads
        // back with the value of the freshly built object.
        Field(4, obj.PtrX, writer);
        Field(5, obj.PtrY, writer);
    }

    private static BroadcastStateMessage Read(BroadcastStateMessage obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new BroadcastStateMessage(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.PlayerLocalId = Get(obj.PlayerLocalId, reader); break;
                case 2: obj.Events = Add(obj.Events, reader); break;
                case 3: obj.Emote = Get(obj.Emote, reader); break;
                case 4: obj.PtrX = Get(obj.PtrX, reader); break;
                case 5: obj.PtrY = Get(obj.PtrY, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Counterpart of the TranformBlaireauEvent reader: fields 1 and 2 as in the other events,
    /// then CardIDs and TargetTypes one item per field 3 and 4.
    /// </summary>
    private static void Write(TranformBlaireauEvent obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalID, writer);
        Field(2, obj.Time, writer);
        // Each card id and target type is written even when it equals its default, so both lists
        // keep their full length and positions, apart from null items.
        Items(3, obj.CardIDs, writer);
        Items(4, obj.TargetTypes, writer);
    }

    private static void Write(InitPartyEvent obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.PlayerLocalID, writer);
        Field(2, obj.Time, writer);
        // A default NbPlayers, a false IsExtensionEnable or a default Seed is not sent, so the
        // reader sees the new InitPartyEvent's own values for those members.
        Field(3, obj.NbPlayers, writer);
        Field(4, obj.IsExtensionEnable, writer);
        Field(5, obj.Seed, writer);
        Field(6, obj.Variante, writer);
        Field(7, obj.FirstPlayer, writer);
        Field(8, obj.DTOVer, writer);
    }

    /// <summary>
    /// The fields are read in whatever order they arrive; a field that appears twice keeps its last
    /// value, except for nested messages, which Get merges.
    /// </summary>
    private static InitPartyEvent Read(InitPartyEvent obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new InitPartyEvent(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.PlayerLocalID = Get(obj.PlayerLocalID, reader); break;
                case 2: obj.Time = Get(obj.Time, reader); break;
                case 3: obj.NbPlayers = Get(obj.NbPlayers, reader); break;
                case 4: obj.IsExtensionEnable = Get(obj.IsExtensionEnable, reader); break;
                case 5: obj.Seed = Get(obj.Seed, reader); break;
                case 6: obj.Variante = Get(obj.Variante, reader); break;
                case 7: obj.FirstPlayer = Get(obj.FirstPlayer, reader); break;
                case 8: obj.DTOVer = Get(obj.DTOVer, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }
}
