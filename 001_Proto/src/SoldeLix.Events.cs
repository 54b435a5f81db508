/*
 * Converts game-state event objects to and from the protocol buffer wire format through
 * protobuf-net's ProtoReader and ProtoWriter, as one part of the SoldeLix type model. Each event
 * type has a Read that pulls field headers until the reader returns 0 and dispatches on the field
 * number, and every type except TranformBlaireauEvent also has a Write. All of them share field 1
 * for the PlayerLocalID int and field 2 for the Time long, and some add fields 3 and 4. Write
 * leaves out any field equal to its default, and Read sets only the fields it finds in the stream,
 * so a left-out field comes back as whatever the target already holds.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006

    public sealed partial class SoldeLix : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills obj from the reader, or builds a new instance if obj is null, and never returns
        /// null. Fields 3 and 4 are byte lists read the same way, and a list that already exists on
        /// obj is appended to rather than replaced.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent Read(global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            // ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the
            // loop. The same field number may appear more than once, and for the scalar fields the
            // last value read wins.
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        // Each case creates the instance only when obj is still null, so a
                        // caller-supplied object is updated in place. NoteObject registers the new
                        // instance with the reader right after construction, before any field is
                        // read into it.
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
                        // If CardIDs already holds a list, decoded bytes are added after its
                        // existing items. For example, an obj holding [1] that reads field 3 with
                        // [5, 7] ends up with [1, 5, 7].
                        var __key_CardIDs = obj.CardIDs;
                        var __val = __key_CardIDs ?? new global::System.Collections.Generic.List<byte>();
                        // A repeated field can arrive in two forms. In the unpacked form each
                        // element has its own varint header. In the packed form a single
                        // length-delimited (String wire type) block holds all the elements. Both
                        // forms are accepted here whichever one the writer used.
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            int __fieldNumber = reader.FieldNumber;
                            // In unpacked mode the first element's header has already been read by
                            // the outer loop. TryReadFieldHeader consumes the next header only if
                            // it has the same field number, so headers 0x18 0x05 0x18 0x07 give
                            // [5, 7] in one pass. Any other header is left for the outer loop.
                            do { __val.Add(reader.ReadByte()); } while (reader.TryReadFieldHeader(__fieldNumber));
                        }
                        else
                        {
                            // In packed mode, for example bytes 0x1A 0x02 0x05 0x07, StartSubItem
                            // limits reading to the 2-byte block. HasSubValue stays true while
                            // bytes remain and each byte is decoded as a varint. EndSubItem must
                            // get the same token so the reader returns to the outer message.
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                                __val.Add(reader.ReadByte());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // The list is assigned only when a new one was created because CardIDs was
                        // null. A list that was reused has already been changed in place, so its
                        // setter is not called again.
                        if ((object)__key_CardIDs != (object)__val) obj.CardIDs = __val;
                        break;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
                        // Same pattern as CardIDs, but for field 4. Its unpacked header byte is
                        // 0x20 and its packed header byte is 0x22.
                        var __key_TargetTypes = obj.TargetTypes;
                        var __val_2 = __key_TargetTypes ?? new global::System.Collections.Generic.List<byte>();
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            int __fieldNumber = reader.FieldNumber;
                            do { __val_2.Add(reader.ReadByte()); } while (reader.TryReadFieldHeader(__fieldNumber));
                        }
                        else
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                                __val_2.Add(reader.ReadByte());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // Assigned only if TargetTypes was null on entry.
                        if ((object)__key_TargetTypes != (object)__val_2) obj.TargetTypes = __val_2;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
                        // An unknown field number is still consumed by SkipField according to its
                        // wire type, so fields added by a newer writer do not stop decoding. The
                        // instance is still created, so such a message never yields null.
                        reader.SkipField();
                        break;
                }
            // Covers a message with no fields at all, such as an empty sub-item. The result is a
            // default-constructed instance.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.TranformBlaireauEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Writes at most two fields, and writes them in ascending field-number order. An event
        /// whose PlayerLocalID and Time are both 0 produces zero bytes.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            // Only the exact declared type is accepted. A subclass instance goes to
            // ThrowUnexpectedSubtype instead of being written as its base type and losing its
            // extra data. obj must not be null, because GetType on null throws
            // NullReferenceException.
            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                // Zero is not written, and the reader's default produces it again. A negative
                // PlayerLocalID is still written, and under the standard int32 varint encoding it
                // takes ten bytes.
                if (val != default(int))
                {
                    // The header is (field << 3) | wire type. Field 1 with Variant is 0x08, so
                    // PlayerLocalID 3 is written as 0x08 0x03.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    // Time is written as an int64 varint under header 0x10. Reading it back only
                    // works with ReadInt64 in the matching Read.
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
        }

        /// <summary>
        /// Mirrors the Write above. Fields 1 and 2 are read, and anything else is skipped.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent Read(global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent(), reader);
                        // Unknown fields are skipped here too, so a DrawRandomCardFromDeckEvent
                        // can decode a message that carries extra fields.
                        reader.SkipField();
                        break;
                }
            // An empty input still returns a new instance, with PlayerLocalID 0 and Time 0.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawRandomCardFromDeckEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Same layout as DrawRandomCardFromDeckEvent: field 1 for PlayerLocalID and field 2 for
        /// Time.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.PassEffectEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            // Accepts only PassEffectEvent itself, never a subclass.
            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.PassEffectEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.PassEffectEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
        }

        /// <summary>
        /// Reads fields 1 and 2. Values missing from the stream keep what obj already had, or the
        /// defaults when a fresh instance is created.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.PassEffectEvent Read(global::HaraldDTO.Domain.GameState.Events.PassEffectEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PassEffectEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PassEffectEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PassEffectEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PassEffectEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Adds field 3, CardID, to the shared two-field layout. CardID 0 cannot be told apart from
        /// an absent CardID.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
            {
                var val = obj.CardID;
                // A CardID of 0 is skipped, so the reader sees no field 3. For a fresh instance it
                // still gets 0 because that is the default. For CardID 12 the bytes are 0x18 0x0C.
                if (val != default(byte))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    // A byte always fits in a single varint byte here, since values up to 127 need
                    // one byte and 128 to 255 need two.
                    global::ProtoBuf.ProtoWriter.WriteByte(val, writer);
                }
            }
        }

        private static global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent Read(global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent(), reader);
                        // Assigns field 3 with ReadByte, which matches the writer's WriteByte.
                        obj.CardID = reader.ReadByte();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.DrawCardFromReserveEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Same three-field layout as DrawCardFromReserveEvent, so the two events produce identical
        /// bytes for equal values. Only the type chosen by the caller separates them.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
            {
                var val = obj.CardID;
                if (val != default(byte))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteByte(val, writer);
                }
            }
        }

        /// <summary>
        /// Reads PlayerLocalID, Time and CardID by field number. The field order in the stream does
        /// not matter.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent Read(global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent(), reader);
                        obj.CardID = reader.ReadByte();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToCouncilEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Writes up to four fields. Field 4 is a byte list whose elements are written one by one
        /// rather than as a packed block.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
            {
                // EffectType 0 is left out, like the other defaults.
                var val = obj.EffectType;
                if (val != default(byte))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteByte(val, writer);
                }
            }
            {
                // A null CardIDs list and an empty one both write nothing. After a round trip
                // through Read into a fresh instance, CardIDs stays null in both cases because no
                // field 4 is seen.
                var val = obj.CardIDs;
                if (val != null)
                {
                    foreach (byte item in val)
                    {
                        // Each element gets its own 0x20 header, so [5, 7] is written as 0x20 0x05
                        // 0x20 0x07. Elements equal to 0 are still written, because the default
                        // check applies only to scalar fields.
                        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                        global::ProtoBuf.ProtoWriter.WriteByte(item, writer);
                    }
                }
            }
        }

        /// <summary>
        /// Reads scalar fields 1 to 3 and the repeated field 4. A list already on obj is extended
        /// in place.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent Read(global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
                        obj.EffectType = reader.ReadByte();
                        break;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
                        // Accepts both the unpacked form that the Write above produces and a
                        // packed block. Either encoding of [5, 7] yields the same two elements.
                        var __key_CardIDs = obj.CardIDs;
                        var __val = __key_CardIDs ?? new global::System.Collections.Generic.List<byte>();
                        if (reader.WireType != global::ProtoBuf.WireType.String)
                        {
                            int __fieldNumber = reader.FieldNumber;
                            do { __val.Add(reader.ReadByte()); } while (reader.TryReadFieldHeader(__fieldNumber));
                        }
                        else
                        {
                            var token = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                            while (global::ProtoBuf.ProtoReader.HasSubValue(global::ProtoBuf.WireType.Variant, reader))
                                __val.Add(reader.ReadByte());
                            global::ProtoBuf.ProtoReader.EndSubItem(token, reader);
                        }
                        // Only a newly created list is assigned back to obj. An existing list
                        // already holds the new elements.
                        if ((object)__key_CardIDs != (object)__val) obj.CardIDs = __val;
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.AcivateEffectEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Writes only PlayerLocalID and Time, so only those two values can differ between
        /// StartTurnEvent messages.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.StartTurnEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.StartTurnEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.StartTurnEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
        }

        /// <summary>
        /// Mirrors the StartTurnEvent Write. Unknown fields are skipped.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.StartTurnEvent Read(global::HaraldDTO.Domain.GameState.Events.StartTurnEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.StartTurnEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.StartTurnEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.StartTurnEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.StartTurnEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Same two-field layout as StartTurnEvent.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.EndTurnEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.EndTurnEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.EndTurnEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
        }

        /// <summary>
        /// Reads fields 1 and 2. Because the layouts match, the bytes of a StartTurnEvent would
        /// decode here as an EndTurnEvent with the same values.
        /// </summary>
        private static global::HaraldDTO.Domain.GameState.Events.EndTurnEvent Read(global::HaraldDTO.Domain.GameState.Events.EndTurnEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.EndTurnEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.EndTurnEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.EndTurnEvent(), reader);
                        reader.SkipField();
                        break;
                }
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.EndTurnEvent(), reader);
            return obj;
        }

        /// <summary>
        /// Adds CardID as field 3 and Visible as field 4 to the shared layout.
        /// </summary>
        private static void Write(global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent obj, global::ProtoBuf.ProtoWriter writer)
        {

            if (obj.GetType() != typeof(global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent), obj.GetType());
            {
                var val = obj.PlayerLocalID;
                if (val != default(int))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt32(val, writer);
                }
            }
            {
                var val = obj.Time;
                if (val != default(long))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteInt64(val, writer);
                }
            }
            {
                var val = obj.CardID;
                if (val != default(byte))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteByte(val, writer);
                }
            }
            {
                // Visible false is left out and comes back as false on a fresh instance. True is
                // written as 0x20 0x01.
                var val = obj.Visible;
                if (val != default(bool))
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, writer);
                    global::ProtoBuf.ProtoWriter.WriteBoolean(val, writer);
                }
            }
        }

        private static global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent Read(global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent obj, global::ProtoBuf.ProtoReader reader)
        {
            int fieldNumber;
            while ((fieldNumber = reader.ReadFieldHeader()) > 0) switch (fieldNumber)
                {
                    case 1:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
                        obj.PlayerLocalID = reader.ReadInt32();
                        break;
                    case 2:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
                        obj.Time = reader.ReadInt64();
                        break;
                    case 3:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
                        obj.CardID = reader.ReadByte();
                        break;
                    case 4:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
                        // ReadBoolean treats any nonzero varint as true.
                        obj.Visible = reader.ReadBoolean();
                        break;
                    default:
                        if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
                        reader.SkipField();
                        break;
                }
            // A message with no fields gives a PlayCardToVillageEvent with CardID 0 and Visible
            // false.
            if (obj == null) global::ProtoBuf.ProtoReader.NoteObject(obj = new global::HaraldDTO.Domain.GameState.Events.PlayCardToVillageEvent(), reader);
            return obj;
        }
    }


#pragma warning restore CS1591, CS0612, CS3021, IDE1006
