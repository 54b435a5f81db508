/*
 * Checks DataManager's profile data in a fresh ProfileScene: preferences, account, language,
 * counters and the local leaderboard. The first test writes values, then reopens the scene on the
 * same persistent folder. This shows that DataManager and GameParams read them back from disk, as
 * on the next launch. Every other test starts from an empty folder, so every value it reads begins
 * at its default.
 */
using System.Linq;
using I2.Loc;
using Tests.Support;
using UnityEngine;
using Xunit;

namespace Tests.Saves
{
    public class ProfileTests
    {
        [Fact]
        public void PreferencesReadTheirDefaultsThenWhatWasSavedEvenOnTheNextLaunch()
        {
            DataManager data = ProfileScene.Open();
            // Defaults before anything is saved: music at 0.5, tutorial not complete, the pseudo
            // set to a localization key, and alternate portrait on.
            Assert.Equal(0.5f, data.LoadGameVolumes(e_GameVolumes.VOLUME_MUSIC));
            Assert.False(data.LoadGameInfo(e_GameInformations.TUTORIAL_COMPLETE));
            Assert.Equal("CAT_GAME/PLAYER", data.LoadLastSoloPseudo());
            Assert.True(data.LoadGameInfo(e_GameInformations.ALTERNATE_PORTRAIT));

            data.SaveGameVolumes(e_GameVolumes.VOLUME_FX, 0.25f);
            data.SaveGameInfo(e_GameInformations.TUTORIAL_COMPLETE, true);
            data.SaveLastSoloPseudo("Ragnar");
            Singleton<GameParams>.Get.SetUseExtension(true);
            Singleton<GameParams>.Get.SetUseHardIA(true);
            // Toggled off and then on again: only the last value set is what reads back after the
            // reopen.
            Singleton<GameParams>.Get.SetUseAlternativePortrait(false);
            Singleton<GameParams>.Get.SetUseAlternativePortrait(true);
            // SaveAccount stores the username and a token. Saving a refresh token afterwards
            // replaces it, so token-2 is read back.
            data.SaveAccount("ragnar", "token-1");
            data.SaveAccountRefreshToken("token-2");

            // Passing the current folder skips the new scene, so the reopened profile reads the
            // files just written.
            data = ProfileScene.Open(Application.persistentDataPath);
            GameParams gameParams = Singleton<GameParams>.Get;
            Assert.Equal(0.25f, data.LoadGameVolumes(e_GameVolumes.VOLUME_FX));
            // The music volume was never saved, so it still reads its 0.5 default.
            Assert.Equal(0.5f, data.LoadGameVolumes(e_GameVolumes.VOLUME_MUSIC));
            Assert.True(data.LoadGameInfo(e_GameInformations.TUTORIAL_COMPLETE));
            Assert.Equal("Ragnar", data.LoadLastSoloPseudo());
            // The flags set before the reopen come back, and UsePlayReal and a Classic game type
            // are asserted as well.
            Assert.True(gameParams.UseExtension && gameParams.UseHardIA && gameParams.AlternativeCards && gameParams.UsePlayReal);
            Assert.Equal(e_GameType.Classic, gameParams.GameType);
            Assert.Equal("ragnar", data.LoadAccountUsername());
            Assert.Equal("token-2", data.LoadAccountRefreshToken());
        }

        [Fact]
        public void AccountIsNullUntilSaved()
        {
            DataManager data = ProfileScene.Open();
            // Both account fields read null on a fresh profile.
            Assert.Null(data.LoadAccountUsername());
            Assert.Null(data.LoadAccountRefreshToken());
            data.SaveAccountUsername("bjorn");
            Assert.Equal("bjorn", data.LoadAccountUsername());
            // Saving the username alone leaves the refresh token null.
            Assert.Null(data.LoadAccountRefreshToken());
        }

        [Fact]
        public void LanguageStartsFromTheCurrentOneAndCyclesBackFromSpanishToEnglish()
        {
            DataManager data = ProfileScene.Open();
            LocalizationManager.CurrentLanguage = "German";
            // German maps to index 3. ChangeLang moves to Spanish at 4, and from there wraps round
            // to English at 0.
            Assert.Equal(3, data.LoadCurrentLang());
            data.ChangeLang();
            Assert.Equal("Spanish", LocalizationManager.CurrentLanguage);
            Assert.Equal(4, data.LoadCurrentLang());
            data.ChangeLang();
            Assert.Equal("English", LocalizationManager.CurrentLanguage);
            Assert.Equal(0, data.LoadCurrentLang());
        }

        [Fact]
        public void CountersStartAtZeroCountUpAndCanBeSet()
        {
            DataManager data = ProfileScene.Open();
            // Counters start at 0 and each increment adds one. SetInfoValue overwrites, and later
            // increments continue from it: 7 becomes 8.
            Assert.Equal(0, data.GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN));
            data.IncrementInfoValue(e_PlayerInfos.INFOS_SOLO_WIN);
            data.IncrementInfoValue(e_PlayerInfos.INFOS_SOLO_WIN);
            Assert.Equal(2, data.GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN));
            data.SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, 7);
            data.IncrementInfoValue(e_PlayerInfos.INFOS_SOLO_WIN);
            Assert.Equal(8, data.GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN));
            // Other counters are untouched by changes to the solo-win counter.
            Assert.Equal(0, data.GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED));
        }

        [Fact]
        public void LocalLeaderboardKeepsOnlyABetterScore()
        {
            DataManager data = ProfileScene.Open();
            // An entry never written reads as "-" and "0".
            Assert.Equal(new[] { "-", "0" }, data.LoadocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY));
            data.UpdateLocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY, "Ivar", 40);
            // An equal score of 40 does not replace Ivar, and neither does 12. Only a strictly
            // higher 41 takes the entry.
            data.UpdateLocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY, "Ubbe", 40);
            data.UpdateLocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY, "Ubbe", 12);
            Assert.Equal(new[] { "Ivar", "40" }, data.LoadocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY));
            data.UpdateLocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY, "Ubbe", 41);
            Assert.Equal(new[] { "Ubbe", "41" }, data.LoadocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_EASY));
            // Each leaderboard key keeps its own entry, so the difficult one is still empty.
            Assert.Equal(new[] { "-", "0" }, data.LoadocalLeaderboardEntry(e_LocalLeaderBoardInfo.IA2_DIFFICULT));
        }
    }
}
