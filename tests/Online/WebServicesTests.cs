using System.Collections.Generic;
using System.Linq;
using Assets.Project.Scripts.Network;
using RentaBex.Common.Plugin.Network;
using RentaBex.CrossPromo.Plugin.Domain;
using UnityEngine;
using Xunit;

namespace Tests.Online
{
    public class WebServicesTests
    {
        /// <summary>Connects to the API and signs in (creating the account first when asked); answers the refresh token.</summary>
        private static string SignIn(PlayRealNetworkBackend backend, string user, bool create)
        {
            string refresh = null;
            backend.OnAPIAuthenticate += token => refresh = token;
            backend.ConnectAPI();
            if (create)
            {
                backend.CreateAccountAPI(user, user + "@mail.test", "pw-" + user, false);
            }
            backend.APIAuthenticate(user, "pw-" + user);
            EngineLoop.Tick();
            return refresh;
        }

        [Fact]
        public void AccountsAreCreatedOnceAndSignInNeedsTheRightPassword()
        {
            Online.NewScene();
            PlayRealNetworkBackend backend = Online.DeviceBackend();
            List<string> seen = new List<string>();
            backend.OnAPIConnect += () => seen.Add("connected");
            backend.OnAPIAccountCreateOk += () => seen.Add("created");
            backend.OnAPIAccountCreateKo += error => seen.Add("refused " + error);
            backend.OnAPIAuthenticate += token => seen.Add("signed in");
            backend.OnAPIAuthenticateError += () => seen.Add("sign-in refused");

            backend.ConnectAPI();
            EngineLoop.Tick();
            Assert.True(backend.IsAPIConnected());
            Assert.False(backend.IsAPIAuthenticated());
            backend.CreateAccountAPI("ann", "ann@mail.test", "secret", true);
            backend.CreateAccountAPI("ann", "other@mail.test", "other", false);
            backend.APIAuthenticate("ann", "wrong");
            EngineLoop.Tick();
            Assert.False(backend.IsAPIAuthenticated());
            backend.APIAuthenticate("ann", "secret");
            EngineLoop.Tick();

            Assert.Equal(new[] { "connected", "created", "refused username_taken", "sign-in refused", "signed in" }, seen);
            Assert.True(backend.IsAPIAuthenticated());
        }

        [Fact]
        public void ScoresAddUpThroughScoreContextAndFillTheLeaderboards()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.DeviceBackend();
            SignIn(ann, "ann", true);
            ann.APISendScore(30, true);
            ann.APISendScore(12, false);
            PlayRealNetworkBackend bob = Online.OtherBackend();
            SignIn(bob, "bob", true);
            bob.APISendScore(50, false);

            // Ann on a new device: her totals come back from her leaderboard context and go on from there.
            PlayRealNetworkBackend annAgain = Online.OtherBackend();
            Assert.NotNull(SignIn(annAgain, "ann", false));
            ScoreContext mine = null;
            int myRank = 0;
            annAgain.OnMyLeaderboardReceived += (context, rank) => { mine = context; myRank = rank; };
            annAgain.APIGetMyLeaderboard();
            EngineLoop.Tick();
            Assert.Equal((1, 1, 42, 142, 1), (mine.nbWin, mine.nbLose, mine.prestige, mine.totalScore, myRank));
            annAgain.APISendScore(5, true);

            Leaderboard board = null;
            LeaderboardPlayer bobLine = null;
            annAgain.OnLeaderboardReceived += leaderboard => board = leaderboard;
            annAgain.OnUserLeaderboardReceived += line => bobLine = line;
            annAgain.APIGetLeaderboard(0, 10);
            EngineLoop.Tick();
            Assert.Equal(new[] { "ann 247", "bob 50" }, board.players.Select(p => p.name + " " + p.score));
            annAgain.APIGetUserLeaderboard(board.players[1].id.ToString());
            EngineLoop.Tick();
            Assert.Equal(("bob", 2, 50), (bobLine.name, bobLine.rank, bobLine.score));
        }

        [Fact]
        public void AwardsAreAddedOnceAndReadBackAndCrossPromotionAnswers()
        {
            Online.NewScene();
            PlayRealNetworkBackend backend = Online.DeviceBackend();
            SignIn(backend, "ann", true);
            List<Achievement> awards = null;
            GroupProduct promoted = null;
            backend.OnAcheivementsReceived += list => awards = list;
            backend.OnCrossPromo += product => promoted = product;

            backend.APIAddAwards(new[] { "GAME_PLAYED_LVL1", "SOLO_WIN_LVL1" });
            backend.APIAddAwards(new[] { "SOLO_WIN_LVL1" });
            backend.APIGetAwards();
            backend.APIMoreGame(MoreGamesFilters.ALL, 3);
            EngineLoop.Tick();

            Assert.Equal(2, awards.Select(award => award.id).Distinct().Count());
            Assert.NotNull(promoted);
        }
    }
}
