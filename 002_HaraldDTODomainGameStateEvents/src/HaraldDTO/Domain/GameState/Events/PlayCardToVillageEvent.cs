/*
 * Records that a player played a card to the village, with a flag telling whether it was played
 * visible, serialized with protobuf as an IEvent.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class PlayCardToVillageEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public byte CardID { get; set; }

        /// <summary>
        /// Defaults to false when built by the parameterless constructor or when the field is
        /// absent on the wire.
        /// </summary>
        [ProtoMember(4)]
        public bool Visible { get; set; }

        public PlayCardToVillageEvent()
        {
        }

        public PlayCardToVillageEvent(int playerLocalID, byte cardID, bool visible)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            this.CardID = cardID;
            this.Visible = visible;
        }
    }
}
