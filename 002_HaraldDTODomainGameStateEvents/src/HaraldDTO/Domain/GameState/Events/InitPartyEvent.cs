/*
 * Carries the settings that set up a game, serialized with protobuf as an IEvent: player count,
 * extension flag, seed, variant, first player and DTO version, plus the sender's local ID and
 * creation time.
 */
using System;
using RentaBex.PlayReal.Plugin.Domain.GameState;
using ProtoBuf;

namespace HaraldDTO.Domain.GameState.Events
{
    [Serializable]
    [ProtoContract]
    public class InitPartyEvent : IEvent
    {
        /// <summary>
        /// Tags 1 to 8 fix each property's place on the wire; renumbering them breaks reading of
        /// data written with the old tags.
        /// </summary>
        [ProtoMember(1)]
        public int PlayerLocalID { get; set; }

        [ProtoMember(2)]
        public long Time { get; set; }

        [ProtoMember(3)]
        public int NbPlayers { get; set; }

        [ProtoMember(4)]
        public bool IsExtensionEnable { get; set; }

        /// <summary>
        /// Sent exactly as given; the constructor does not generate a seed.
        /// </summary>
        [ProtoMember(5)]
        public int Seed { get; set; }

        [ProtoMember(6)]
        public byte Variante { get; set; }

        /// <summary>
        /// A byte, so the stored value must lie in 0 to 255.
        /// </summary>
        [ProtoMember(7)]
        public byte FirstPlayer { get; set; }

        [ProtoMember(8)]
        public short DTOVer { get; set; }

        public InitPartyEvent()
        {
        }

        public InitPartyEvent(int playerLocalID, int nbPlayers, bool isExtensionEnable, int seed, byte variante, byte firstPlayer, short dtoVer)
        {
            this.PlayerLocalID = playerLocalID;
            this.Time = DateTime.Now.Ticks;
            this.NbPlayers = nbPlayers;
            this.IsExtensionEnable = isExtensionEnable;
            this.Seed = seed;
            this.Variante = variante;
            this.FirstPlayer = firstPlayer;
            this.DTOVer = dtoVer;
        }
    }
}
