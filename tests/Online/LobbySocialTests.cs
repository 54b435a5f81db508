/*
 * Tests lobby features of PlayRealNetworkBackend: chat and its history, friend and ignore lists,
 * server statistics, and game invitations. Each test starts from a fresh scene and server, and
 * signs two or three backends into the lobby through the Online helpers. It subscribes to the
 * backends' events, queues requests, and calls EngineLoop.Tick so the answers and events are
 * delivered before it asserts. In most of these tests a single Tick is expected to deliver every
 * answer to the requests queued before it.
 */
using System.Collections.Generic;
using System.Linq;
using com.zenmerix;
using com.zenmerix.@async;
using UnityEngine;
using Xunit;
using ZPlayer = com.zenmerix.Player;

namespace Tests.Online
{
    public class LobbySocialTests
    {
        [Fact]
        public void ChatReachesTheLobbyAndItsHistory()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            List<string> bobChat = new List<string>();
            List<ChatHistoryEntry> history = null;
            // The list gets both messages, including bob's own, so a lobby chat message also comes
            // back to its sender.
            bob.OnChatMessage += chat => bobChat.Add(chat.sender.name + ": " + chat.text);
            ann.OnChatHistoryRetrieved += entries => history = entries;

            ann.SendLobbyChat("hello");
            bob.SendLobbyChat("hi ann");
            // History is requested after both messages have been sent, and it must list them in
            // send order. If OnChatHistoryRetrieved never fires, history stays null and the Select
            // below throws.
            ann.GetLobbyChatHistory();
            EngineLoop.Tick();

            Assert.Equal(new[] { "ann: hello", "bob: hi ann" }, bobChat);
            Assert.Equal(new[] { "ann: hello", "bob: hi ann" }, history.Select(entry => entry.from + ": " + entry.text));
        }

        [Fact]
        public void FriendsAndIgnoredPlayersAreAddedQueriedAndRemoved()
        {
            Online.NewScene();
            // bob enters first, so he is already among the lobby's players when ann looks him up
            // by name.
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            // bob is found among the lobby's players, as LobbyManager finds a player by name.
            int bobId = ann.GetPlayerByName("bob").w_w_w_id;
            ZPlayer added = null;
            AsyncBuddy removed = null;
            int friendLists = 0, ignoreLists = 0;
            ann.OnFriendAdded += friend => added = friend;
            ann.OnFriendRemoved += friend => removed = friend;
            ann.OnFriendList += friends => friendLists++;
            ann.OnIgnoreList += ignored => ignoreLists++;

            // The same player is both added as a friend and ignored before one Tick. After it, bob
            // counts as both buddy and ignored, by name and by id, so the two lists don't exclude
            // each other.
            ann.AddFriend(bobId);
            ann.IgnorePalayer(bobId);
            ann.GetFriendList();
            ann.GetIgnoredList();
            EngineLoop.Tick();
            Assert.Equal("bob", added.name);
            Assert.True(ann.IsBuddy("bob") && ann.IsBuddy(bobId) && ann.IsIgnored("bob") && ann.IsIgnored(bobId));
            Assert.Equal(1, ann.GetNbBuddies());
            // Adding a friend is one-way: ann becomes no buddy of bob's.
            Assert.False(bob.IsBuddy("ann"));

            ann.RemoveFriend(bobId);
            ann.AllowPlayer(bobId);
            ann.GetFriendList();
            ann.GetIgnoredList();
            EngineLoop.Tick();
            // OnFriendRemoved hands over an AsyncBuddy rather than a Player, so it is matched by
            // id.
            Assert.Equal(bobId, removed.w_w_w_id);
            Assert.False(ann.IsBuddy("bob") || ann.IsIgnored("bob"));
            Assert.Equal(0, ann.GetNbBuddies());
            // Each list request fires its event once, and two rounds of requests give (2, 2).
            Assert.Equal((2, 2), (friendLists, ignoreLists));
        }

        [Fact]
        public void ServerStatisticsCountOnlinePlayersAndGames()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            Online.InLobby(Online.OtherBackend(), "cid");
            int updates = 0;
            ann.OnStatsUpdated += () => updates++;
            // With three players in the lobby this still reads 0: the counts are filled only by
            // the answer to UpdateStats.
            Assert.Equal(0, ann.GetStatNbOnlinePlayers());

            Online.StartDuel(ann, bob);
            ann.UpdateStats();
            EngineLoop.Tick();

            Assert.Equal(1, updates);
            // Three players are online, the two in the duel are in a game, and there is one game.
            // OnStatsUpdated fired once.
            Assert.Equal((3, 2, 1), (ann.GetStatNbOnlinePlayers(), ann.GetStatNbInGamePlayers(), ann.GetStatNbGames()));
        }

        [Fact]
        public void AnInvitationDeclinedIsAbortedAndOneAcceptedStarts()
        {
            Online.NewScene();
            PlayRealNetworkBackend ann = Online.InLobby(Online.DeviceBackend(), "ann");
            PlayRealNetworkBackend bob = Online.InLobby(Online.OtherBackend(), "bob");
            int bobId = bob.GetPlayer().w_w_w_id;
            // bob keeps each invitation's game, so he can later decline or accept it by game_id.
            List<(IGameDetails game, ZPlayer by)> bobInvites = new List<(IGameDetails, ZPlayer)>();
            List<string> annInvites = new List<string>();
            List<bool> annOver = new List<bool>();
            List<int> started = new List<int>();
            bob.OnInviteGame += (game, by) => bobInvites.Add((game, by));
            ann.OnInviteGame += (game, by) => annInvites.Add(by.name);
            ann.OnGameOver += won => annOver.Add(won);
            ann.OnStartGame += seat => started.Add(seat);
            bob.OnStartGame += seat => started.Add(seat);

            ann.CreateAsyncGameAsync("first", 2, 86400, new List<int> { bobId }, false, 5, e_GameType.Classic, Online.Version());
            EngineLoop.Tick();
            Assert.Equal("ann", bobInvites.Single().by.name);
            // Declining gives the inviter a single OnGameOver(false), and no seat starts.
            bob.DeclineInvitation(bobInvites[0].game.game_id);
            EngineLoop.Tick();
            Assert.Equal(new[] { false }, annOver);
            Assert.Empty(started);

            // As LobbyManager does on accept: the invited game becomes current, then the server is told.
            ann.CreateSyncGameAsync("second", 2, 600, new List<int> { bobId }, false, 6, e_GameType.Classic, Online.Version());
            EngineLoop.Tick();
            IGameDetails second = bobInvites.Last().game;
            Assert.Equal("second", second.configuration.name);
            bob.SetCurrentGame(second);
            bob.AcceptInvitation(second.game_id);
            EngineLoop.Tick();
            // ann's own OnInviteGame fired once for each game she created, with herself as the
            // inviter.
            Assert.Equal(new[] { "ann", "ann" }, annInvites);
            // Seats are sorted because the two backends' OnStartGame can arrive in either order.
            // The creator and the invitee get seats 1 and 2.
            Assert.Equal(new[] { 1, 2 }, started.OrderBy(seat => seat));
            // After accepting, both backends report the accepted game's id as their current game.
            Assert.Equal(second.game_id.ToString(), ann.GetCurrentGameId());
            Assert.Equal(second.game_id.ToString(), bob.GetCurrentGameId());
        }
    }
}
