/*
 * Wraps what one player broadcasts, either a batch of game events, an emote, or a pointer
 * position, as a protobuf IMessage. Each constructor fills one payload and leaves the others null,
 * so which payload a message carries shows in which field is non-null.
 */
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.Message;
using ProtoBuf;
using RentaBex.PlayReal.Plugin.Domain.GameState;

namespace HaraldDTO.Domain.Message
{
    [ProtoContract]
    public class BroadcastStateMessage : IMessage
    {
        #region Property
        [ProtoMember(1)]
        public int PlayerLocalId;

        /// <summary>
        /// Null unless given; the list passed in is stored as is, not copied.
        /// </summary>
        [ProtoMember(2)]
        public List<IEvent> Events = null;

        [ProtoMember(3)]
        public int? Emote = null;

        [ProtoMember(4)]
        public float? PtrX = null;

        [ProtoMember(5)]
        public float? PtrY = null;
        #endregion

        public BroadcastStateMessage()
        {

        }

        public BroadcastStateMessage(int playerLocalId)
        {
            this.PlayerLocalId = playerLocalId;
        }

        public BroadcastStateMessage(int playerLocalId, List<IEvent> events)
        {
            this.PlayerLocalId = playerLocalId;
            this.Events = events;
        }

        public BroadcastStateMessage(int playerLocalId, int emote)
        {
            this.PlayerLocalId = playerLocalId;
            this.Emote = emote;
        }

        /// <summary>
        /// PtrX and PtrY are set as a pair here, while Events and Emote stay null.
        /// </summary>
        public BroadcastStateMessage(int playerLocalId, float ptrX, float ptrY)
        {
            this.PlayerLocalId = playerLocalId;
            this.PtrX = ptrX;
            this.PtrY = ptrY;
        }
    }
}
