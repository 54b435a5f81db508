/*
 * Records that a player passed on an effect, as a protobuf IEvent with only the player's local ID
 * and a creation time.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class PassEffectEvent : IEvent
    {
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }


        /// <summary>
        /// Leaves both properties at zero until deserialization fills them.
        /// </summary>
        public PassEffectEvent()
        {
        }

        public PassEffectEvent(int playerLocalID)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
        }
    }
}
