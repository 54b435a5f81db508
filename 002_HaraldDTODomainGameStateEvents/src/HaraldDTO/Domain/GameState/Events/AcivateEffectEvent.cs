/*
 * Carries one player's effect activation, with an effect type and a list of card IDs, as a
 * protobuf contract implementing IEvent; the full constructor stamps the creation time.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using System.Collections.Generic;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class AcivateEffectEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }
        
        [ProtoMember(3)]
        public byte EffectType { get; set; }

        [ProtoMember(4)]
        public List<byte> CardIDs { get; set; }

        public AcivateEffectEvent()
        {
        }

        public AcivateEffectEvent(int playerLocalID, byte effectType, List<byte> cardIDs)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            this.EffectType = effectType;
            // Keeps the caller's list itself, not a copy, so later edits to that list show in the
            // event.
            this.CardIDs = cardIDs;
        }
    }
}
