/*
 * Records that a player drew a given card from the reserve, as a protobuf-serialized IEvent
 * stamped with its creation time.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class DrawCardFromReserveEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public byte CardID { get; set; }

        /// <summary>
        /// Sets nothing, so a deserialized event keeps the Time read from the wire rather than the
        /// receiver's clock.
        /// </summary>
        public DrawCardFromReserveEvent()
        {
        }

        public DrawCardFromReserveEvent(int playerLocalID, byte cardID)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            this.CardID = cardID;
        }
    }
}
