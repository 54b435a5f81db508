/*
 * Records a player's transformation of cards, holding a list of card IDs and a list of target
 * types, as a protobuf IEvent stamped with its creation time.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using System.Collections.Generic;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class TranformBlaireauEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public List<byte> CardIDs { get; set; }

        [ProtoMember(4)]
        public List<byte> TargetTypes { get; set; }

        public TranformBlaireauEvent()
        {
        }

        public TranformBlaireauEvent(int playerLocalID, List<byte> cardIDs, List<byte> targetTypes)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            // Both lists are kept by reference, not copied, and their lengths are not compared
            // here.
            this.TargetTypes = targetTypes;
            this.CardIDs = cardIDs;
        }
    }
}
