/*
 * Drives DataManager's achievement checks in a fresh ProfileScene. Unlocks are read back, in
 * order, from the events Amplitude recorded under the name achievement_unlock. One test follows a
 * single unlock through the popup's text and queue. The other raises each counter, or passes each
 * score, in steps and asserts which tier IDs appear at every step. Because AssertNewUnlocks
 * compares only events newer than those already seen, an unlock that fired twice shows up as a
 * failed step.
 */
using System.Collections.Generic;
using System.Linq;
using Tests.Support;
using Xunit;

namespace Tests.Saves
{
    public class AchievementTests
    {
        /// <summary>
        /// The achievement_id of every unlock event in recording order. An achievement unlocked
        /// twice would appear twice.
        /// </summary>
        private static List<string> Unlocked()
        {
            return Amplitude.Instance.Events.Where(e => e.Name == "achievement_unlock").Select(e => (string)e.Properties["achievement_id"]).ToList();
        }

        /// <summary>
        /// Compares only the events past those already in before, then appends expected so the next
        /// call treats them as old. With 2 IDs seen and 4 events recorded, only the last 2 events
        /// are compared.
        /// </summary>
        private static void AssertNewUnlocks(List<string> before, params string[] expected)
        {
            Assert.Equal(expected, Unlocked().Skip(before.Count));
            before.AddRange(expected);
        }

        [Fact]
        public void AchievementUnlockReachesAnalyticsAndThePopupOnce()
        {
            DataManager data = ProfileScene.Open();
            AchievementPopupManager popup = Singleton<AchievementPopupManager>.Get;
            data.UnlockAchievement(e_AchievementType.SOLO_WIN_LVL2);
            data.UnlockAchievement(e_AchievementType.SOLO_WIN_LVL2);
            data.UnlockAchievement(e_AchievementType.GAME_PLAYED_LVL1);

            // Only two events for three calls: unlocking SOLO_WIN_LVL2 a second time records
            // nothing.
            Assert.Equal(new[] { "SOLO_ACH2", "GAME_ACH1" }, Unlocked());
            Assert.True(data.IsAchievementAlreadyUnlocked(e_AchievementType.SOLO_WIN_LVL2));
            // Unlocking raises the counters too: the solo-win tier sets INFOS_SOLO_WIN to 25, and
            // the games-played tier sets INFOS_GAME_PLAYED to 5.
            Assert.Equal(25, data.GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN));
            Assert.Equal(5, data.GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED));
            // The first unlock is on screen while the second waits in the queue.
            Assert.Equal("CAT_HOME_ACH/SOLO_ACH2", popup.TextInfos.text);
            Assert.Single(popup.AchievementDataQueue);

            // Two hundred frames let the first popup end and the queued one take its place.
            UnityHost.Frames(200);
            Assert.Equal("CAT_HOME_ACH/GAME_ACH1", popup.TextInfos.text);
            Assert.Empty(popup.AchievementDataQueue);
        }

        [Fact]
        public void EachFamilyUnlocksItsTiersAtTheirThresholdsOnce()
        {
            DataManager data = ProfileScene.Open();
            List<string> seen = new List<string>();

            data.SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 4);
            data.CheckGamePlayedAchievement();
            // At 4 games nothing unlocks. At 15, two tiers unlock in one call, and the check
            // leaves the counter at 15.
            AssertNewUnlocks(seen);
            data.SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 15);
            data.CheckGamePlayedAchievement();
            AssertNewUnlocks(seen, "GAME_ACH1", "GAME_ACH2");
            Assert.Equal(15, data.GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED));
            data.SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 30);
            data.CheckGamePlayedAchievement();
            AssertNewUnlocks(seen, "GAME_ACH3");

            data.SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, 9);
            // At 9 solo wins nothing unlocks. Jumping to 45 unlocks all three tiers at once.
            data.CheckSoloWinAchievement();
            AssertNewUnlocks(seen);
            data.SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, 45);
            data.CheckSoloWinAchievement();
            AssertNewUnlocks(seen, "SOLO_ACH1", "SOLO_ACH2", "SOLO_ACH3");

            data.SetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN, 30);
            data.CheckOnlineWinAchievement();
            AssertNewUnlocks(seen, "ONLINE_ACH1", "ONLINE_ACH2");
            data.SetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN, 49);
            data.CheckOnlineWinAchievement();
            // Going from 30 to 49 online wins adds nothing, so the third tier lies above 49.
            AssertNewUnlocks(seen);

            data.CompareWinAchievement(30, 21);
            // The score gaps are 9, 17 and 20. A gap of 9 unlocks nothing, 17 unlocks two tiers,
            // and 20 unlocks the third.
            AssertNewUnlocks(seen);
            data.CompareWinAchievement(30, 13);
            AssertNewUnlocks(seen, "DIFF_SCORE_ACH1", "DIFF_SCORE_ACH2");
            data.CompareWinAchievement(40, 20);
            AssertNewUnlocks(seen, "DIFF_SCORE_ACH3");

            data.CheckWeeklyPlacementAchievement(21);
            // A lower placement is better. Place 21 unlocks nothing, 10 unlocks two tiers, and 3
            // unlocks the third.
            AssertNewUnlocks(seen);
            data.CheckWeeklyPlacementAchievement(10);
            AssertNewUnlocks(seen, "RANKING_ACH1", "RANKING_ACH2");
            data.CheckWeeklyPlacementAchievement(3);
            AssertNewUnlocks(seen, "RANKING_ACH3");

            data.CheckOnlineScoreAchievement(299);
            AssertNewUnlocks(seen);
            data.CheckOnlineScoreAchievement(600);
            AssertNewUnlocks(seen, "SCORE_ACH1", "SCORE_ACH2");
            data.CheckOnlineScoreAchievement(1000);
            AssertNewUnlocks(seen, "SCORE_ACH3");
            // A lower score still overwrites the stored INFOS_ONLINE_SCORE. The stored value is
            // the last score checked, not the best.
            data.CheckOnlineScoreAchievement(10);
            Assert.Equal(10, data.GetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE));

            // Played: Bouc, Lynx, Renard, Sanglier, Blaireau; not played: Loup, Ours.
            data.CheckWinWithoutClassAchievement(new[] { true, false, true, false, true, true, true });
            // Each false entry unlocks that class's tier. The IDs that come out do not follow the
            // array's index order.
            AssertNewUnlocks(seen, "CHARACTERS_ACH2", "CHARACTERS_ACH6");
            data.CheckWinWithoutClassAchievement(new[] { false, true, false, true, false, false, true });
            AssertNewUnlocks(seen, "CHARACTERS_ACH4", "CHARACTERS_ACH3", "CHARACTERS_ACH5", "CHARACTERS_ACH1");
            // Six of the seven class tiers are unlocked, and UNLOCK_ALL is still locked.
            Assert.False(data.IsAchievementAlreadyUnlocked(e_AchievementType.UNLOCK_ALL));
            data.CheckWinWithoutClassAchievement(new[] { true, true, true, true, true, true, false });
            // The seventh tier also unlocks CHARACTERS_ACH_FULL, and the next line asserts a
            // single content_unlock event for cardDesign.
            AssertNewUnlocks(seen, "CHARACTERS_ACH7", "CHARACTERS_ACH_FULL");
            Assert.Single(Amplitude.Instance.Events, e => e.Name == "content_unlock" && (string)e.Properties["content_type"] == "cardDesign");
            // With every tier already unlocked, all-false flags add no event.
            data.CheckWinWithoutClassAchievement(new bool[7]);
            AssertNewUnlocks(seen);
        }
    }
}
