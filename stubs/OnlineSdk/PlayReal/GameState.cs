// Stand-in for the online SDK's RentaBex.PlayReal.Plugin.Domain game state, events, messages and seats.
using System.Collections.Generic;
using RentaBex.PlayReal.Plugin.Domain.Players;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
    public interface IEvent
    {
    }

    public class GameStateBase
    {
        public List<IEvent> Events { get; set; }
        public List<IPlayerSeat> PlayerSeats { get; set; }
        /// <summary>Seats (1-based) in playing order; the first one plays next.</summary>
        public List<int> NextPlayers { get; set; }

        public GameStateBase()
        {
            Events = new List<IEvent>();
            PlayerSeats = new List<IPlayerSeat>();
            NextPlayers = new List<int>();
        }

        /// <summary>Called after decoding: a list left out of the bytes (empty when written) comes back empty, not null.</summary>
        public virtual void CheckGameState()
        {
            if (Events == null)
            {
                Events = new List<IEvent>();
            }
            if (PlayerSeats == null)
            {
                PlayerSeats = new List<IPlayerSeat>();
            }
            if (NextPlayers == null)
            {
                NextPlayers = new List<int>();
            }
        }
    }
}

namespace RentaBex.PlayReal.Plugin.Domain.Message
{
    public interface IMessage
    {
    }
}

namespace RentaBex.PlayReal.Plugin.Domain.Players
{
    public interface IPlayerSeat
    {
    }

    public class LocalPlayerSeat : IPlayerSeat
    {
        public int PlayerLocalID { get; set; }
        public int PlayerId { get; set; }
        public string Name { get; set; }
    }

    public class DistantPlayerSeat : IPlayerSeat
    {
        public int PlayerLocalID { get; set; }
        public int PlayerId { get; set; }
        public string Name { get; set; }
    }

    public class RobotPlayerSeat : IPlayerSeat
    {
        public int PlayerLocalID { get; set; }
    }
}
