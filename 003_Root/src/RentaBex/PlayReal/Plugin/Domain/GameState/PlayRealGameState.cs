/*
 * Game state type that adds nothing beyond its base class constructor.
 */
using UnityEngine;


namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
    public class PlayRealGameState : GameStateBase
    {
        public PlayRealGameState() : base()
        {
        }
    }
}
