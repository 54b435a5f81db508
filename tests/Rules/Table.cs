using System.Linq;
using Project.Scripts.IA;
using Tests.Support;
using Xunit;

namespace Tests.Rules
{
    /// <summary>Joins the rules the way GameManager does: commands checked by GameEngine.Get, then added to the list.</summary>
    static class Table
    {
        public static CommandList Start(int players, int seed, bool extension = false, bool tuto = false, e_GameType type = e_GameType.Classic)
        {
            UnityHost.FreshRules();
            return Play(new CommandList(), new StartGame(players, extension, seed, tuto, type));
        }

        public static T Ask<T>(CommandList list, e_Evaluation question, int player = 0)
        {
            return GameEngine.Get.ComputeEvents<T>(list, player, question);
        }

        public static CommandList Play(CommandList list, params AHashableCommand[] commands)
        {
            foreach (AHashableCommand command in commands)
            {
                Assert.Equal(string.Empty, command.Check(GameEngine.Get, list));
                list.Add(command);
            }
            return list;
        }

        public static string Refusal(CommandList list, AHashableCommand command)
        {
            return command.Check(GameEngine.Get, list);
        }

        /// <summary>Asserts that every command 'after' adds to 'before' passes its Check where it stands, and that they end the turn.</summary>
        public static void AssertLegalTurn(CommandList before, CommandList after)
        {
            var prefix = new CommandList(before);
            var added = after.GetCommands().Skip(before.Count()).Cast<AHashableCommand>().ToList();
            foreach (AHashableCommand command in added)
            {
                Assert.Equal(string.Empty, command.Check(GameEngine.Get, prefix));
                prefix.Add(command);
            }
            Assert.IsType<StartTurn>(added.First());
            Assert.IsType<EndTurn>(added.Last());
        }

        /// <summary>Plays the current player's turn with DumbRobot, checking it is legal.</summary>
        public static CommandList DumbTurn(CommandList list)
        {
            int player = Ask<int>(list, e_Evaluation.CurrentPlayerID);
            CommandList next = DumbRobot.PlayFor(player, list);
            AssertLegalTurn(list, next);
            return next;
        }

        /// <summary>Where a card is: "council", "reserve", "hand0", "village1"... or null.</summary>
        public static string Where(CommandList list, int cardId)
        {
            if (Ask<CardGroup>(list, e_Evaluation.GetCardsInCouncil).GetAllCards().Any(c => c.CardID == cardId)) return "council";
            if (Ask<CardGroup>(list, e_Evaluation.GetCardsInReserve).GetAllCards().Any(c => c.CardID == cardId)) return "reserve";
            for (int p = 0; p < Ask<int>(list, e_Evaluation.PlayerCount); p++)
            {
                if (Ask<CardGroup>(list, e_Evaluation.GetCardsInHand, p).GetAllCards().Any(c => c.CardID == cardId)) return "hand" + p;
                if (Ask<CardGroup>(list, e_Evaluation.GetCardsInVillage, p).GetAllCards().Any(c => c.CardID == cardId)) return "village" + p;
            }
            return null;
        }

        /// <summary>
        /// The tutorial deck (fixed): hands 15..19 (Sanglier, Lynx, Ours, Loup, Loup) and 10..14 (Lynx, Bouc, Ours, Sanglier, Loup).
        /// Round 0 puts 15 and 13 in the villages (flipped face up at round 1); then player 0 plays the Ours 17 to the council
        /// and the Loup 19 to the village: the effect phase of player 0, round 1.
        /// </summary>
        public static CommandList AtEffect()
        {
            CommandList list = Start(2, 0, tuto: true);
            return Play(list, new StartTurn(), new PlayCardToVillage(0, 15, false), new EndTurn(),
                new StartTurn(), new PlayCardToVillage(1, 13, false), new EndTurn(),
                new StartTurn(), new PlayCardToCouncil(0, 17), new PlayCardToVillage(0, 19));
        }

        /// <summary>The table's selection (effects' GetNeeded/CheckRules) reads GameManager's list: a bare GameManager, as a scene holds one.</summary>
        public static void OnTable(CommandList list)
        {
            UnityHost.NewScene();
            UnityHost.Create<GameManager>().commandList = list;
        }
    }
}
