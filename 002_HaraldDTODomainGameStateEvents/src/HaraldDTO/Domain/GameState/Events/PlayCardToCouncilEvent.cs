/*
 * Records that a player played one card, given by a byte ID, to the council, serialized with
 * protobuf as an IEvent and stamped at construction.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class PlayCardToCouncilEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        /// <summary>
        /// A byte, so card IDs range from 0 to 255.
        /// </summary>
        [ProtoMember(3)]
        public byte CardID { get; set; }

        public PlayCardToCouncilEvent()
        {
        }

        public PlayCardToCouncilEvent(int playerLocalID, byte cardID)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            this.CardID = cardID;
        }
    }
}
