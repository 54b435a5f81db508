/*
 * Writes and reads the online service's data types that have members, using the shared helpers
 * from the key table. Every writer first checks the exact runtime type with Exact, then emits
 * single members through Field and lists through Items, each under a fixed number. Every reader
 * creates and notes a new object when none is passed in, then loops over field headers until 0,
 * assigning single values through Get and appending list items through Add, and skips any number
 * it does not know. A writer and its reader must keep identical numbers for each member, because
 * nothing on the wire names a member.
 */
using ProtoBuf;
using Zx = com.zenmerix;
using ZxAsync = com.zenmerix.async;

/// <summary>
/// Readers and writers of the online service's data types that have members. Fields are numbered
/// from 1 in the order the members are declared; defaults are left out, as in the event writers.
/// </summary>
public sealed partial class SoldeLix
{
    private static void Write(Zx.Player obj, ProtoWriter writer)
    {
        // Exact runs before the first field, so a subclass instance throws before any part of the
        // message is written. A false is_bot or is_active is not sent, and neither are karma or
        // nb_games when they hold their type's default.
        Exact(obj);
        Field(1, obj.id, writer);
        Field(2, obj.w_w_w_id, writer);
        Field(3, obj.name, writer);
        Field(4, obj.is_bot, writer);
        Field(5, obj.is_active, writer);
        Field(6, obj.karma, writer);
        Field(7, obj.nb_games, writer);
        Field(8, obj.avatar, writer);
    }

    private static Zx.Player Read(Zx.Player obj, ProtoReader reader)
    {
        // A null obj means a fresh read: the new Player is created and noted with the reader
        // before its first field is read. A non-null obj is filled in place and keeps every member
        // that the stream does not carry.
        if (obj == null) ProtoReader.NoteObject(obj = new Zx.Player(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.id = Get(obj.id, reader); break;
                case 2: obj.w_w_w_id = Get(obj.w_w_w_id, reader); break;
                case 3: obj.name = Get(obj.name, reader); break;
                case 4: obj.is_bot = Get(obj.is_bot, reader); break;
                case 5: obj.is_active = Get(obj.is_active, reader); break;
                case 6: obj.karma = Get(obj.karma, reader); break;
                case 7: obj.nb_games = Get(obj.nb_games, reader); break;
                // Passing the current avatar lets Get merge a nested message into the existing
                // instance instead of building another one. For a type that is not a nested
                // message, the current value is simply overwritten.
                case 8: obj.avatar = Get(obj.avatar, reader); break;
                // Unknown field numbers, such as a 9, are skipped instead of stopping the read.
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// If image is a byte array, an empty array is still written, because Field compares it only
    /// against null, not by length.
    /// </summary>
    private static void Write(Zx.Avatar obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.id, writer);
        Field(2, obj.image, writer);
    }

    private static Zx.Avatar Read(Zx.Avatar obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new Zx.Avatar(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.id = Get(obj.id, reader); break;
                // If image is a byte array, a second field 2 replaces the first, because Get reads
                // bytes into a new array each time.
                case 2: obj.image = Get(obj.image, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// id and player_id are sent only when they differ from their type's default, so a session with
    /// both at default produces an empty sub-message.
    /// </summary>
    private static void Write(ZxAsync.Session obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.id, writer);
        Field(2, obj.player_id, writer);
    }

    private static ZxAsync.Session Read(ZxAsync.Session obj, ProtoReader reader)
    {
        // Every reader in this class opens the same way, so an object passed in by a merge is
        // never replaced, only updated.
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.Session(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.id = Get(obj.id, reader); break;
                case 2: obj.player_id = Get(obj.player_id, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// configuration and invitation go through Field and are written whole or not at all, while
    /// players goes through Items as one entry per non-null element. The reader mirrors this with
    /// Get and Add on the same numbers.
    /// </summary>
    private static void Write(ZxAsync.StatusReport obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.configuration, writer);
        Items(3, obj.players, writer);
        Field(4, obj.status, writer);
        Field(5, obj.data, writer);
        Field(6, obj.summary_data, writer);
        Field(7, obj.invitation, writer);
    }

    private static ZxAsync.StatusReport Read(ZxAsync.StatusReport obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.StatusReport(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.configuration = Get(obj.configuration, reader); break;
                // Players are appended to any list already present, so merging a second report
                // into the same object extends the list instead of replacing it.
                case 3: obj.players = Add(obj.players, reader); break;
                // If status is an enum, Get turns the integer read back into it through
                // Enum.ToObject. Its zero member is never sent and reads back as the new object's
                // value.
                case 4: obj.status = Get(obj.status, reader); break;
                case 5: obj.data = Get(obj.data, reader); break;
                case 6: obj.summary_data = Get(obj.summary_data, reader); break;
                case 7: obj.invitation = Get(obj.invitation, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// AsyncBuddy and AsyncIgnore share this two-field layout, and the message carries no type tag.
    /// The key or field it is read under decides which of the two it becomes.
    /// </summary>
    private static void Write(ZxAsync.AsyncBuddy obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.w_w_w_id, writer);
        Field(2, obj.name, writer);
    }

    private static ZxAsync.AsyncBuddy Read(ZxAsync.AsyncBuddy obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncBuddy(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.w_w_w_id = Get(obj.w_w_w_id, reader); break;
                case 2: obj.name = Get(obj.name, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// A null or empty player list writes nothing at all, so the list message goes out empty.
    /// </summary>
    private static void Write(ZxAsync.AsyncBuddyList obj, ProtoWriter writer)
    {
        Exact(obj);
        Items(1, obj.player, writer);
    }

    private static ZxAsync.AsyncBuddyList Read(ZxAsync.AsyncBuddyList obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncBuddyList(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // With no field 1 in the stream, player keeps whatever the constructor gave it,
                // null included, because Add runs only when an item arrives.
                case 1: obj.player = Add(obj.player, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    private static void Write(ZxAsync.AsyncIgnore obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.w_w_w_id, writer);
        Field(2, obj.name, writer);
    }

    private static ZxAsync.AsyncIgnore Read(ZxAsync.AsyncIgnore obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncIgnore(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.w_w_w_id = Get(obj.w_w_w_id, reader); break;
                case 2: obj.name = Get(obj.name, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// This layout has the same shape as AsyncBuddyList but its own key, so changing one layout
    /// leaves the other untouched.
    /// </summary>
    private static void Write(ZxAsync.AsyncIgnoreList obj, ProtoWriter writer)
    {
        Exact(obj);
        Items(1, obj.player, writer);
    }

    private static ZxAsync.AsyncIgnoreList Read(ZxAsync.AsyncIgnoreList obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncIgnoreList(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.player = Add(obj.player, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// player and session are each written as a single field. A null one is omitted, and the reader
    /// then leaves that member as constructed.
    /// </summary>
    private static void Write(ZxAsync.AsyncConnectedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.player, writer);
        Field(2, obj.session, writer);
    }

    private static ZxAsync.AsyncConnectedRequest Read(ZxAsync.AsyncConnectedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncConnectedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.player = Get(obj.player, reader); break;
                case 2: obj.session = Get(obj.session, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// If error is an enum, its zero member is omitted and the message goes out empty; the reader
    /// then keeps the constructor's value.
    /// </summary>
    private static void Write(ZxAsync.AsyncConnectionErrorRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.error, writer);
    }

    private static ZxAsync.AsyncConnectionErrorRequest Read(ZxAsync.AsyncConnectionErrorRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncConnectionErrorRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.error = Get(obj.error, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// details is written through Put under its declared type. If that type is an interface listed
    /// in Types, the value gains the extra wrapper layer that WriteAs adds.
    /// </summary>
    private static void Write(ZxAsync.GameCreatedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.details, writer);
        Field(3, obj.invited_by, writer);
        Field(4, obj.local_player_id, writer);
    }

    private static ZxAsync.GameCreatedRequest Read(ZxAsync.GameCreatedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameCreatedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                // Get keys the nested read by the declared type of details, so a wrapped interface
                // value comes back as the concrete type named by its wrapper field.
                case 2: obj.details = Get(obj.details, reader); break;
                case 3: obj.invited_by = Get(obj.invited_by, reader); break;
                case 4: obj.local_player_id = Get(obj.local_player_id, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// All three counters use Field, so a counter at its default is not sent. If they are integers,
    /// statistics of 12, 0 and 3 produce fields 1 and 3 only.
    /// </summary>
    private static void Write(ZxAsync.ServerStatisticsRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.connected_players, writer);
        Field(2, obj.players, writer);
        Field(3, obj.hosted_games, writer);
    }

    private static ZxAsync.ServerStatisticsRequest Read(ZxAsync.ServerStatisticsRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ServerStatisticsRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // A counter that the writer left out keeps the value of the new object instead of
                // being set explicitly.
                case 1: obj.connected_players = Get(obj.connected_players, reader); break;
                case 2: obj.players = Get(obj.players, reader); break;
                case 3: obj.hosted_games = Get(obj.hosted_games, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// players and next_player_ids are both repeated. An id equal to its type's default is still
    /// sent, because Items checks only for null.
    /// </summary>
    private static void Write(ZxAsync.ActionRequiredRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Items(2, obj.players, writer);
        Items(3, obj.next_player_ids, writer);
        Field(4, obj.state, writer);
        Field(5, obj.player_clock, writer);
    }

    private static ZxAsync.ActionRequiredRequest Read(ZxAsync.ActionRequiredRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ActionRequiredRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                // The items of each list arrive under their own number and are appended in arrival
                // order, so each list comes back in the order the writer held it.
                case 2: obj.players = Add(obj.players, reader); break;
                case 3: obj.next_player_ids = Add(obj.next_player_ids, reader); break;
                case 4: obj.state = Get(obj.state, reader); break;
                case 5: obj.player_clock = Get(obj.player_clock, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// A turn_index equal to its default is not sent, and the reader then keeps the constructor's
    /// value for it.
    /// </summary>
    private static void Write(ZxAsync.ActionCommitedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.turn_index, writer);
    }

    private static ZxAsync.ActionCommitedRequest Read(ZxAsync.ActionCommitedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ActionCommitedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.turn_index = Get(obj.turn_index, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// data is written once through Field. If it is a byte array, it is sent length-delimited even
    /// when empty; a null one is left out.
    /// </summary>
    private static void Write(ZxAsync.ClientDataRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.sender, writer);
        Field(3, obj.data, writer);
    }

    private static ZxAsync.ClientDataRequest Read(ZxAsync.ClientDataRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ClientDataRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.sender = Get(obj.sender, reader); break;
                // If data is a byte array, each arrival replaces the previous one rather than
                // being concatenated with it.
                case 3: obj.data = Get(obj.data, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// ClientChatRequest and ChatHistoryEntry below use the same two field numbers, and each is
    /// told apart only by the key it is read under.
    /// </summary>
    private static void Write(ZxAsync.ClientChatRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.sender, writer);
        Field(2, obj.text, writer);
    }

    private static ZxAsync.ClientChatRequest Read(ZxAsync.ClientChatRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ClientChatRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.sender = Get(obj.sender, reader); break;
                case 2: obj.text = Get(obj.text, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    private static void Write(ZxAsync.ChatHistoryEntry obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.from, writer);
        Field(2, obj.text, writer);
    }

    private static ZxAsync.ChatHistoryEntry Read(ZxAsync.ChatHistoryEntry obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ChatHistoryEntry(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.from = Get(obj.from, reader); break;
                case 2: obj.text = Get(obj.text, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Each non-null element of entry goes out under field 1 in list order. A null element is
    /// dropped, so the reader sees a shorter list.
    /// </summary>
    private static void Write(ZxAsync.ClientChatHistoryRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Items(1, obj.entry, writer);
    }

    private static ZxAsync.ClientChatHistoryRequest Read(ZxAsync.ClientChatHistoryRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ClientChatHistoryRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // Entries are appended, so reading a history into an object that already holds
                // entries keeps the old ones ahead of the new.
                case 1: obj.entry = Add(obj.entry, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Fields 1, 3 and 4 line up with ActionRequiredRequest, but field 2 here is offender_id, so
    /// the two messages are not interchangeable on the wire.
    /// </summary>
    private static void Write(ZxAsync.PlayerTimeoutRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.offender_id, writer);
        Items(3, obj.next_player_ids, writer);
        Field(4, obj.state, writer);
    }

    private static ZxAsync.PlayerTimeoutRequest Read(ZxAsync.PlayerTimeoutRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.PlayerTimeoutRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.offender_id = Get(obj.offender_id, reader); break;
                // next_player_ids is built up one item per field 3, keeping the writer's order.
                case 3: obj.next_player_ids = Add(obj.next_player_ids, reader); break;
                case 4: obj.state = Get(obj.state, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Only code is carried. If code is an enum, its zero member leaves the message empty, and the
    /// reader keeps the constructor's code.
    /// </summary>
    private static void Write(ZxAsync.ErrorRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.code, writer);
    }

    private static ZxAsync.ErrorRequest Read(ZxAsync.ErrorRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.ErrorRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.code = Get(obj.code, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// present, in_game and absent are three separate repeated fields. The writer sends all of
    /// present first, then in_game, then absent.
    /// </summary>
    private static void Write(ZxAsync.PlayerPresenceUpdateRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Items(2, obj.present, writer);
        Items(3, obj.in_game, writer);
        Items(4, obj.absent, writer);
    }

    private static ZxAsync.PlayerPresenceUpdateRequest Read(ZxAsync.PlayerPresenceUpdateRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.PlayerPresenceUpdateRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                // The reader accepts the three lists interleaved in any order, because each number
                // appends only to its own list.
                case 2: obj.present = Add(obj.present, reader); break;
                case 3: obj.in_game = Add(obj.in_game, reader); break;
                case 4: obj.absent = Add(obj.absent, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// game_id is the only member carried, so a default game_id leaves nothing in the message.
    /// </summary>
    private static void Write(ZxAsync.GameOutcomeRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
    }

    private static ZxAsync.GameOutcomeRequest Read(ZxAsync.GameOutcomeRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameOutcomeRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// This uses the same single-field layout as GameOutcomeRequest under a different key.
    /// </summary>
    private static void Write(ZxAsync.GameAbortedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
    }

    private static ZxAsync.GameAbortedRequest Read(ZxAsync.GameAbortedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameAbortedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// buddies goes through Field rather than Items, so the whole value is one nested field 1 and
    /// not a run of repeated entries.
    /// </summary>
    private static void Write(ZxAsync.AsyncBuddyListContentRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.buddies, writer);
    }

    private static ZxAsync.AsyncBuddyListContentRequest Read(ZxAsync.AsyncBuddyListContentRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncBuddyListContentRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // Passing the current buddies lets a nested message merge into an existing
                // instance when the same object is read into more than once.
                case 1: obj.buddies = Get(obj.buddies, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// added_buddy here and removed_buddy in the next writer both sit at field 1, so the message
    /// type alone tells them apart.
    /// </summary>
    private static void Write(ZxAsync.AsyncBuddyAddedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.added_buddy, writer);
    }

    private static ZxAsync.AsyncBuddyAddedRequest Read(ZxAsync.AsyncBuddyAddedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncBuddyAddedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.added_buddy = Get(obj.added_buddy, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// A null removed_buddy leaves the message empty, and the reader then keeps the constructor's
    /// value.
    /// </summary>
    private static void Write(ZxAsync.AsyncBuddyRemovedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.removed_buddy, writer);
    }

    private static ZxAsync.AsyncBuddyRemovedRequest Read(ZxAsync.AsyncBuddyRemovedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncBuddyRemovedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.removed_buddy = Get(obj.removed_buddy, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// LobbyGameCreatedRequest and LobbyNewPlayerRequest share this one-field layout, each under
    /// its own key.
    /// </summary>
    private static void Write(ZxAsync.LobbyGameCreatedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game, writer);
    }

    private static ZxAsync.LobbyGameCreatedRequest Read(ZxAsync.LobbyGameCreatedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.LobbyGameCreatedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game = Get(obj.game, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// games is repeated, and a null entry is dropped on write, so the receiver may see fewer games
    /// than the sender held.
    /// </summary>
    private static void Write(ZxAsync.GameList obj, ProtoWriter writer)
    {
        Exact(obj);
        Items(1, obj.games, writer);
    }

    private static ZxAsync.GameList Read(ZxAsync.GameList obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameList(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // Each game is read into a new object through Add, never merged with an earlier
                // entry.
                case 1: obj.games = Add(obj.games, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// game is written whole as field 1 when it is not null.
    /// </summary>
    private static void Write(ZxAsync.LobbyNewPlayerRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game, writer);
    }

    private static ZxAsync.LobbyNewPlayerRequest Read(ZxAsync.LobbyNewPlayerRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.LobbyNewPlayerRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game = Get(obj.game, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// If cause is an enum, its zero member is not written, and the reader keeps the value of the
    /// new object.
    /// </summary>
    private static void Write(ZxAsync.LobbyJoinDeniedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.cause, writer);
    }

    private static ZxAsync.LobbyJoinDeniedRequest Read(ZxAsync.LobbyJoinDeniedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.LobbyJoinDeniedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                // An enum cause arrives as its integer value and is turned back into the enum by
                // Get.
                case 2: obj.cause = Get(obj.cause, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// game and reason are written as separate fields. Either may be absent, and the reader leaves
    /// an absent one as it was constructed.
    /// </summary>
    private static void Write(ZxAsync.LobbyPlayerLeftGameRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game, writer);
        Field(2, obj.reason, writer);
    }

    private static ZxAsync.LobbyPlayerLeftGameRequest Read(ZxAsync.LobbyPlayerLeftGameRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.LobbyPlayerLeftGameRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game = Get(obj.game, reader); break;
                case 2: obj.reason = Get(obj.reason, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// If become_robot is a bool, it is left out when false, so only a true value ever appears as
    /// field 3.
    /// </summary>
    private static void Write(ZxAsync.PlayerReplacedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.player_id, writer);
        Field(3, obj.become_robot, writer);
    }

    private static ZxAsync.PlayerReplacedRequest Read(ZxAsync.PlayerReplacedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.PlayerReplacedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.player_id = Get(obj.player_id, reader); break;
                case 3: obj.become_robot = Get(obj.become_robot, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// This mirrors AsyncBuddyListContentRequest: ignores is one nested field, not a repeated one.
    /// </summary>
    private static void Write(ZxAsync.AsyncIgnoreListContentRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.ignores, writer);
    }

    private static ZxAsync.AsyncIgnoreListContentRequest Read(ZxAsync.AsyncIgnoreListContentRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncIgnoreListContentRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // A repeated field 1 merges into the ignores value already read instead of
                // replacing it.
                case 1: obj.ignores = Get(obj.ignores, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// added_ignore and removed_ignore in the next writer both use field 1, separated only by their
    /// message keys.
    /// </summary>
    private static void Write(ZxAsync.AsyncIgnoreAddedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.added_ignore, writer);
    }

    private static ZxAsync.AsyncIgnoreAddedRequest Read(ZxAsync.AsyncIgnoreAddedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncIgnoreAddedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.added_ignore = Get(obj.added_ignore, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// A null removed_ignore writes nothing, and the reader then keeps the constructor's value.
    /// </summary>
    private static void Write(ZxAsync.AsyncIgnoreRemovedRequest obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.removed_ignore, writer);
    }

    private static ZxAsync.AsyncIgnoreRemovedRequest Read(ZxAsync.AsyncIgnoreRemovedRequest obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.AsyncIgnoreRemovedRequest(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.removed_ignore = Get(obj.removed_ignore, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Fields 1 and 2 have the same numbers as in AsyncBuddy, with karma and nb_games added as 3
    /// and 4; either of these is not sent when it equals its default.
    /// </summary>
    private static void Write(ZxAsync.SmallPlayer obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.w_w_w_id, writer);
        Field(2, obj.name, writer);
        Field(3, obj.karma, writer);
        Field(4, obj.nb_games, writer);
    }

    private static ZxAsync.SmallPlayer Read(ZxAsync.SmallPlayer obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.SmallPlayer(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.w_w_w_id = Get(obj.w_w_w_id, reader); break;
                case 2: obj.name = Get(obj.name, reader); break;
                case 3: obj.karma = Get(obj.karma, reader); break;
                case 4: obj.nb_games = Get(obj.nb_games, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// The first three fields match StatusReport, but field 4 here is data where StatusReport puts
    /// status, so the two layouts must not be mixed.
    /// </summary>
    private static void Write(ZxAsync.GameDetails obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.game_id, writer);
        Field(2, obj.configuration, writer);
        Items(3, obj.players, writer);
        Field(4, obj.data, writer);
    }

    private static ZxAsync.GameDetails Read(ZxAsync.GameDetails obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameDetails(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.game_id = Get(obj.game_id, reader); break;
                case 2: obj.configuration = Get(obj.configuration, reader); break;
                // players is appended one entry per field 3, in arrival order.
                case 3: obj.players = Add(obj.players, reader); break;
                case 4: obj.data = Get(obj.data, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    private static void Write(ZxAsync.GameConfiguration obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.name, writer);
        Field(2, obj.rated, writer);
        Field(3, obj.min_players, writer);
        Field(4, obj.max_players, writer);
        Field(5, obj.first_player, writer);
        Field(6, obj.game_mode, writer);
        Field(7, obj.timeout, writer);
        Field(8, obj.min_karma, writer);
        Field(9, obj.@private, writer);
    }

    private static ZxAsync.GameConfiguration Read(ZxAsync.GameConfiguration obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.GameConfiguration(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.name = Get(obj.name, reader); break;
                case 2: obj.rated = Get(obj.rated, reader); break;
                case 3: obj.min_players = Get(obj.min_players, reader); break;
                case 4: obj.max_players = Get(obj.max_players, reader); break;
                case 5: obj.first_player = Get(obj.first_player, reader); break;
                // If game_mode is an enum, the integer read is turned back into it through
                // Enum.ToObject.
                case 6: obj.game_mode = Get(obj.game_mode, reader); break;
                case 7: obj.timeout = Get(obj.timeout, reader); break;
                case 8: obj.min_karma = Get(obj.min_karma, reader); break;
                case 9: obj.@private = Get(obj.@private, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// invited_by is a single field, while confirmation is repeated, with one entry per non-null
    /// element in list order.
    /// </summary>
    private static void Write(ZxAsync.InvitationDetails obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.invited_by, writer);
        Items(2, obj.confirmation, writer);
    }

    private static ZxAsync.InvitationDetails Read(ZxAsync.InvitationDetails obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.InvitationDetails(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.invited_by = Get(obj.invited_by, reader); break;
                // Confirmations are appended, so merging into an existing object keeps the ones it
                // already held.
                case 2: obj.confirmation = Add(obj.confirmation, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// duration and remaining at their defaults are not sent, so a clock with both at default is an
    /// empty message.
    /// </summary>
    private static void Write(ZxAsync.StatusReport.PlayerClock obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.duration, writer);
        Field(2, obj.remaining, writer);
    }

    private static ZxAsync.StatusReport.PlayerClock Read(ZxAsync.StatusReport.PlayerClock obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.StatusReport.PlayerClock(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                case 1: obj.duration = Get(obj.duration, reader); break;
                case 2: obj.remaining = Get(obj.remaining, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }

    /// <summary>
    /// Only player_id is carried, and a default player_id leaves the message empty.
    /// </summary>
    private static void Write(ZxAsync.InvitationDetails.Confirmation obj, ProtoWriter writer)
    {
        Exact(obj);
        Field(1, obj.player_id, writer);
    }

    private static ZxAsync.InvitationDetails.Confirmation Read(ZxAsync.InvitationDetails.Confirmation obj, ProtoReader reader)
    {
        if (obj == null) ProtoReader.NoteObject(obj = new ZxAsync.InvitationDetails.Confirmation(), reader);
        int fieldNumber;
        while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
            {
                // A player_id arriving twice keeps the last value read.
                case 1: obj.player_id = Get(obj.player_id, reader); break;
                default: reader.SkipField(); break;
            }
        return obj;
    }
}
