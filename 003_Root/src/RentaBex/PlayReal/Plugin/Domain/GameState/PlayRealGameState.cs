using UnityEngine;
using RentaBex.Common.Plugin.ActionGraph;
using RentaBex.PlayReal.Plugin.Factory.Effect;
using RentaBex.PlayReal.Plugin.Factory.Command;
using RentaBex.Common.Plugin.Domain.Grid;

using RentaBex.PlayReal.Plugin.ActionGraph.ActionDefinition.ActionEffect.Core;
using RentaBex.PlayReal.Plugin.Domain.Component.VirtualToken;
using RentaBex.PlayReal.Plugin.Manager.VirtualToken;
using RentaBex.PlayReal.Plugin.Domain.Component.Materialization.DungeonTile;
using RentaBex.PlayReal.Plugin.Domain.Component.Materialization.DungeonTile.Grid;
using RentaBex.PlayReal.Plugin.Domain.Entity.CharacterSheetInstance;
using RentaBex.PlayReal.Plugin.Domain.Component.Core;
using RentaBex.PlayReal.Plugin.Manager;
using Asmodee.Data;
using RentaBex.PlayReal.Plugin.Domain;
using RentaBex.PlayReal.Plugin.Domain.Entity;
using RentaBex.PlayReal.Plugin.Domain.Component.Core.Node;
using RentaBex.PlayReal.Plugin.Domain.Entity.Npc;
using RentaBex.PlayReal.Plugin.Domain.Component.Material;
using RentaBex.PlayReal.Plugin.Domain.Entity.Item;
using RentaBex.PlayReal.Plugin.Domain.Component.Effect.Dice;
using RentaBex.PlayReal.Plugin.Domain.Component.Position;
using RentaBex.PlayReal.Plugin.Manager.Effect;

namespace RentaBex.PlayReal.Plugin.Domain.GameState
{
    /// <summary>
    /// Game state object for this game; it adds nothing to GameStateBase and relies on the base
    /// constructor for setup.
    /// </summary>
    public class PlayRealGameState : GameStateBase
    {
        public PlayRealGameState() : base()
        {
        }
    }
}
