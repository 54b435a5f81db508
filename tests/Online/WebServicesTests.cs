/*
 * Exercises the real network backend's web API on the devices that Online sets up: account
 * creation and its refusals, sign-in, scores and leaderboards, awards and cross-promotion. Each
 * test starts with Online.NewScene and makes one backend per device. It subscribes to that
 * backend's events, calls the API, then ticks the engine loop before asserting on what the
 * handlers captured. SignIn is the shared connect-and-authenticate step. HomeRegisterErrors links
 * account refusals to the Home screen's error text, so the text shown can be checked.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Project.Scripts.Network;
using RentaBex.Common.Plugin.Network;
using RentaBex.CrossPromo.Plugin.Domain;
using Tests.Support;
using TMPro;
using UnityEngine;
using Xunit;

namespace Tests.Online
{
    public class WebServicesTests
    {
        /// <summary>Connects to the API and signs in (creating the account first when asked); answers the refresh token.</summary>
        private static string SignIn(PlayRealNetworkBackend backend, string user, bool create)
        {
            // Stays null if no token arrives, so a caller can check that sign-in worked by testing
            // for non-null.
            string refresh = null;
            backend.OnAPIAuthenticate += token => refresh = token;
            backend.ConnectAPI();
            if (create)
            {
                // The password comes from the login, so a later SignIn without create still
                // matches it. For "anna" it is "pw-anna".
                backend.CreateAccountAPI(user, user + "@mail.test", "pw-" + user, false);
            }
            backend.APIAuthenticate(user, "pw-" + user);
            // One tick is enough for the token to reach refresh, as the NotNull check in the score
            // test relies on.
            EngineLoop.Tick();
            return refresh;
        }

        /// <summary>
        /// The Home screen's register error text, hooked to the backend as HomeInteraction.Start does; records each text shown.
        /// HomeInteraction stays on an inactive object, so the Awake and Start that need the whole Home scene do not run.
        /// </summary>
        private static List<string> HomeRegisterErrors(PlayRealNetworkBackend backend)
        {
            // The manager's screens and anti-click object are set while its object is inactive.
            // Unity runs a component's Awake only on activation, so these fields already exist
            // when that setup runs.
            GameObject screens = new GameObject("LoadingScreen");
            screens.SetActive(false);
            LoadingScreenManager loading = screens.AddComponent<LoadingScreenManager>();
            loading.LoadScreen = new GameObject("Load").AddComponent<CanvasGroup>();
            loading.WaitScreen = new GameObject("Wait").AddComponent<CanvasGroup>();
            loading.AntiClick = new GameObject("AntiClick");
            screens.SetActive(true);
            GameObject homeObject = new GameObject("Home");
            homeObject.SetActive(false);
            HomeInteraction home = homeObject.AddComponent<HomeInteraction>();
            home.TextErrorOnRegister = new GameObject("RegisterError").AddComponent<TextMeshProUGUI>();
            // Hidden at first. The test reads its text after each call to OnRegisterErrorMessage.
            home.TextErrorOnRegister.gameObject.SetActive(false);
            List<string> shown = new List<string>();
            // The text is read right after the Home handler runs, so each refusal adds exactly one
            // entry, in order.
            backend.OnAPIAccountCreateKo += error =>
            {
                home.OnRegisterErrorMessage(error);
                shown.Add(home.TextErrorOnRegister.text);
            };
            return shown;
        }

        [Fact]
        public void AccountsAreCreatedOnceRefusalsShowTheirHomeErrorAndSignInNeedsTheRightPassword()
        {
            Online.NewScene();
            PlayRealNetworkBackend backend = Online.DeviceBackend();
            List<string> seen = new List<string>();
            backend.OnAPIConnect += () => seen.Add("connected");
            backend.OnAPIAccountCreateOk += () => seen.Add("created");
            backend.OnAPIAccountCreateKo += error => seen.Add("refused " + error);
            backend.OnAPIAuthenticate += token => seen.Add("signed in");
            backend.OnAPIAuthenticateError += () => seen.Add("sign-in refused");
            // Hooked before any API call, so even the first refusal reaches the Home handler.
            List<string> homeErrors = HomeRegisterErrors(backend);

            backend.ConnectAPI();
            EngineLoop.Tick();
            Assert.True(backend.IsAPIConnected());
            Assert.False(backend.IsAPIAuthenticated());
            backend.CreateAccountAPI("anna", "anna@mail.test", "secret", true);
            // Each refusal once the previous one's error text has played out and hidden itself.
            foreach (string[] refused in new[] { new[] { "anna", "other@mail.test" }, new[] { "other", "ANNA@mail.test" }, new[] { "other", "not-an-email" }, new[] { "bob", "bob@mail.test" } })
            {
                backend.CreateAccountAPI(refused[0], refused[1], "other", false);
                UnityHost.Frames(4);
            }
            // A wrong password raises the sign-in error and leaves the backend unauthenticated.
            // The right password then signs in.
            backend.APIAuthenticate("anna", "wrong");
            EngineLoop.Tick();
            Assert.False(backend.IsAPIAuthenticated());
            backend.APIAuthenticate("anna", "secret");
            EngineLoop.Tick();

            Assert.Equal(new[] { "connected", "created", "refused Login already exists", "refused Email already exists", "refused Invalid email address",
                "refused Login must be at least 4 characters", "sign-in refused", "signed in" }, seen);
            // The Home screen shows each refusal as a key under CAT_HOME_CONNEXION, in the same
            // order as the backend's refusal messages.
            Assert.Equal(new[] { "ERROR_USER_EXISTS", "ERROR_EMAIL_EXISTS", "ERROR_BAD_EMAIL", "ERROR_LOGIN_SHORT" }.Select(e => "CAT_HOME_CONNEXION/" + e), homeErrors);
            Assert.True(backend.IsAPIAuthenticated());
        }

        [Fact]
        public void ScoresAddUpThroughScoreContextAndFillTheLeaderboards()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.DeviceBackend();
            SignIn(ann, "anna", true);
            // Anna's two scores: one sent with true, one with false. Her context later counts one
            // win and one loss.
            ann.APISendScore(30, true);
            ann.APISendScore(12, false);
            PlayRealNetworkBackend bob = Online.OtherBackend();
            SignIn(bob, "bobby", true);
            bob.APISendScore(50, false);

            // Ann on a new device: her totals come back from her leaderboard context and go on from there.
            PlayRealNetworkBackend annAgain = Online.OtherBackend();
            Assert.NotNull(SignIn(annAgain, "anna", false));
            ScoreContext mine = null;
            int myRank = 0;
            annAgain.OnMyLeaderboardReceived += (context, rank) => { mine = context; myRank = rank; };
            annAgain.APIGetMyLeaderboard();
            EngineLoop.Tick();
            // Prestige 42 is the sum of her two scores, 30 + 12. Rank 1 puts her ahead of bobby.
            Assert.Equal((1, 1, 42, 142, 1), (mine.nbWin, mine.nbLose, mine.prestige, mine.totalScore, myRank));
            // One more score, sent with true, before the board is read.
            annAgain.APISendScore(5, true);

            Leaderboard board = null;
            LeaderboardPlayer bobLine = null;
            annAgain.OnLeaderboardReceived += leaderboard => board = leaderboard;
            annAgain.OnUserLeaderboardReceived += line => bobLine = line;
            annAgain.APIGetLeaderboard(0, 10);
            EngineLoop.Tick();
            // The board lists the best player first, so anna comes before bobby.
            Assert.Equal(new[] { "anna 247", "bobby 50" }, board.players.Select(p => p.name + " " + p.score));
            // Bobby is looked up by the id the board gave. His line carries rank 2 and his single
            // score of 50.
            annAgain.APIGetUserLeaderboard(board.players[1].id.ToString());
            EngineLoop.Tick();
            Assert.Equal(("bobby", 2, 50), (bobLine.name, bobLine.rank, bobLine.score));
        }

        [Fact]
        public void AwardsAddedOnOneDeviceComeBackOnAnotherAsTheSameAchievements()
        {
            Online.NewScene();
            PlayRealNetworkBackend backend = Online.DeviceBackend();
            SignIn(backend, "anna", true);
            GroupProduct promoted = null;
            backend.OnCrossPromo += product => promoted = product;
            e_AchievementType[] added = { e_AchievementType.GAME_PLAYED_LVL1, e_AchievementType.SOLO_WIN_LVL1, e_AchievementType.UNLOCK_OGRE_2 };

            // As ConnetButton and GameManager send them: e_AchievementType names.
            backend.APIAddAwards(added.Select(award => award.ToString()).Concat(new[] { "NOT_AN_AWARD" }).ToArray());
            // SOLO_WIN_LVL1 is sent a second time. The later check finds it only once, in its
            // first place.
            backend.APIAddAwards(new[] { "SOLO_WIN_LVL1" });
            // The cross-promotion answer reaches OnCrossPromo, and the test only checks at the end
            // that it arrived.
            backend.APIMoreGame(MoreGamesFilters.ALL, 3);
            PlayRealNetworkBackend otherDevice = Online.OtherBackend();
            SignIn(otherDevice, "anna", false);
            List<Achievement> awards = null;
            otherDevice.OnAcheivementsReceived += list => awards = list;
            otherDevice.APIGetAwards();
            EngineLoop.Tick();

            // As ConnetButton.OnAPIAwards reads them.
            Assert.Equal(added, awards.Select(award => (e_AchievementType)(award.id - 489)));
            Assert.NotNull(promoted);
        }
    }
}
