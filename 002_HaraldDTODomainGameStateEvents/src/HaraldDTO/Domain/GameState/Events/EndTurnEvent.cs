/*
 * Marks the end of a player's turn as a protobuf IEvent holding the player's local ID and a
 * timestamp.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class EndTurnEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        public EndTurnEvent()
        {
        }

        public EndTurnEvent(int playerLocalID)
        {
            this.PlayerLocalID = playerLocalID;
            // DateTime.Now.Ticks counts 100-nanosecond intervals of the sender's local clock.
            this.Time = DateTime.Now.Ticks;
        }
    }
}
