/*
 * Records that a player drew a random card from the deck; only the player's local ID and a
 * creation timestamp go on the wire, so the drawn card is not carried by this event.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class DrawRandomCardFromDeckEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        public DrawRandomCardFromDeckEvent()
        {
        }

        public DrawRandomCardFromDeckEvent(int playerLocalID)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
        }
    }
}
