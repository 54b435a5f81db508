/*
 * Persists the game's local data through ES2 tagged files: preferences, counters, local best
 * scores and achievement flags share one file, serialized game saves sit in a second, and account
 * values sit in a third opened with the strong flag. DataManager is a singleton whose Awake builds
 * the three ESFile wrappers under the persistent data path, so every other method depends on Awake
 * having run first. Each ESFile call turns a tag into an ES2 path string, adding encryption
 * options when a password was given. Achievement checks compare counters, scores or ranks against
 * fixed thresholds and route through UnlockAchievement. LoadGame also deletes old game saves once
 * the games file holds more than NB_MAX_GAMES tags.
 */
using UnityEngine;
using System;
using MiniJSON;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using System.Diagnostics;
using System.Linq;
using Debug = UnityEngine.Debug;

/// <summary>
/// One stored game. SaveGame writes it as a MiniJSON string built from ToHashTable, and LoadGame
/// reads it back with JsonUtility into these public fields.
/// </summary>
[System.Serializable]
public class GameSave
{
    public string chainedHashString;
    public byte[] backendSerializedData;
    /// <summary>
    /// major, minor, patch and haraldDTO are copied from the Version passed to the second SaveGame
    /// overload.
    /// </summary>
    public int major;
    public int minor;
    public int patch;
    public int haraldDTO;
    /// <summary>
    /// UTC tick count. LoadGame refreshes it on every successful load, and uses it both to sort
    /// saves and to measure their age when pruning.
    /// </summary>
    public long when;

    public GameSave()
    {
    }

    /// <summary>
    /// Each key must match its field name exactly, because LoadGame rebuilds the object with
    /// JsonUtility.FromJson, which maps JSON keys onto fields by name. A renamed key would load as
    /// that field's default value.
    /// </summary>
    public Hashtable ToHashTable()
    {
        var hashtable = new System.Collections.Hashtable();
        hashtable.Add("chainedHashString", chainedHashString);
        hashtable.Add("backendSerializedData", backendSerializedData);
        hashtable.Add("major", major);
        hashtable.Add("minor", minor);
        hashtable.Add("patch", patch);
        hashtable.Add("haraldDTO", haraldDTO);
        hashtable.Add("when", when);
        return hashtable;
    }
}

/// <summary>
/// Pairs a loaded save with the ES2 tag it came from, so LoadGame can sort saves by time and still
/// delete each one by its tag.
/// </summary>
public class GameSaveSorted
{
    public string tag;
    public GameSave gameSave;

    public GameSaveSorted(string tag, GameSave gameSave)
    {
        this.tag = tag;
        this.gameSave = gameSave;
    }
}

/// <summary>
/// Turn timing data for one player. The constructor sets every field except playerId to zero or
/// false.
/// </summary>
public struct PlayerTurnInfos
{
    public int playerId;
    public long remainingTime;
    public long totalTime;
    public bool turnDamping;

    public PlayerTurnInfos(int playerId)
    {
        this.playerId = playerId;
        this.remainingTime = 0;
        this.totalTime = 0;
        this.turnDamping = false;
    }
}


public class DataManager : Singleton<DataManager>
{
    /// <summary>
    /// Wraps one ES2 file so callers pass only a tag. Every operation builds filename?tag=TAG and,
    /// when a password was set, appends &amp; followed by encstr. For example, filename f, tag x,
    /// password p and strong true give f?tag=x&amp;encrypt=true&amp;password=p.
    /// </summary>
    private class ESFile
    {
        private readonly string filename;
        private readonly string encstr;

        public ESFile(string filename, string password = "", bool strong = false)
        {
            this.filename = filename;
            // An empty password leaves encstr empty, so paths carry no encryption options at all.
            // strong matters only when a password is given: when it is false, an encryptiontype
            // option is inserted before the password. When it is true, ES2's own default type
            // applies.
            this.encstr = password != string.Empty ? "encrypt=true&" + (!strong ? "encryptiontype=obfuscate&" : string.Empty) + "password=" + password : string.Empty;
        }

        public void Save<T>(T value, string tag)
        {
            ES2.Save(value, filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        /// <summary>
        /// With an explicit string type argument and a string array, overload resolution picks this
        /// method. UpdateLocalLeaderboardEntry relies on it to store the name and score pair that
        /// LoadArray reads back.
        /// </summary>
        public void Save<T>(T[] value, string tag)
        {
            ES2.Save(value, filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        public bool Exists(string tag)
        {
            return ES2.Exists(filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        public T Load<T>(string tag)
        {
            return ES2.Load<T>(filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        public T Load<T>(string tag, T defaultValue)
        {
            // Checks Exists before loading, so a missing tag yields defaultValue instead of an ES2
            // load of an absent tag. A hit costs two file accesses.
            return Exists(tag) ? Load<T>(tag) : defaultValue;
        }

        public T[] LoadArray<T>(string tag)
        {
            return ES2.LoadArray<T>(filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        public Dictionary<T, U> LoadDictionary<T, U>(string tag)
        {
            return ES2.LoadDictionary<T, U>(filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }

        public string[] GetTags()
        {
            // Unlike the other calls, this path names no tag: only the encryption options follow
            // the question mark. Without a password the query part is empty.
            return ES2.GetTags(filename + "?" + encstr);
        }

        public void Delete()
        {
            // Removes the whole file with all of its tags. The overload below removes a single
            // tag.
            ES2.Delete(filename);
        }

        public void Delete(string tag)
        {
            ES2.Delete(filename + "?tag=" + tag + (encstr != string.Empty ? "&" + encstr : string.Empty));
        }
    }

    public const int NORDADEX_START_ID = 489;
    /// <summary>
    /// NB_MIN_GAMES and NB_MAX_GAMES bound how many saves LoadGame keeps. The same values also act
    /// as thresholds in the solo-win, score-difference and weekly-rank achievement checks, so
    /// changing them shifts those achievements too.
    /// </summary>
    public const int NB_MIN_GAMES = 10;
    public const int NB_MAX_GAMES = 20;

    /// <summary>
    /// Written to the prefs file only when no version tag exists yet, so a stored value is never
    /// overwritten here.
    /// </summary>
    private const int CURRENT_SAVE_VERSION = 12345;
    private string defaultPseudo;


    private ESFile prefsFile;
    private ESFile gamesFile;
    private ESFile accountFile;
    /// <summary>
    /// ChangeLang reloads this from prefs at the start of every call, so its value between calls is
    /// not relied on.
    /// </summary>
    private int currentIndexLang;

    [HideInInspector] public QualityAppSettings qualitySettings;

    /// <summary>
    /// Every other method uses the ESFile fields created here, so they stay null until Awake has
    /// run.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        // Unity's persistent data path survives app restarts, which is why all three save files
        // are placed under it.
        string dir = Application.persistentDataPath + "/";
        Debug.Log("Save path: " + dir);
        prefsFile = new ESFile(dir + "harald.prefs.save", "prefs", false);
        gamesFile = new ESFile(dir + "harald.games.save", "games", false);
        accountFile = new ESFile(dir + "harald.account.save", "ACCOUNT_FILE_PASSWORD", true);
        SetQualitySettings();

        if (!prefsFile.Exists("CURRENT_SAVE_VERSION"))
        {
            prefsFile.Save<int>(CURRENT_SAVE_VERSION, "CURRENT_SAVE_VERSION");
        }

        // On the first run the alternate-portrait flag is stored as true without touching
        // GameParams. On later runs the stored flag is copied into GameParams.AlternativeCards.
        // The first session therefore leaves AlternativeCards at whatever value it already holds.
        if (!prefsFile.Exists(e_GameInformations.ALTERNATE_PORTRAIT.ToString()))
        {
            SaveGameInfo(e_GameInformations.ALTERNATE_PORTRAIT, true);
        }
        else
        {
            Singleton<GameParams>.Get.AlternativeCards = LoadGameInfo(e_GameInformations.ALTERNATE_PORTRAIT);
        }
        // Resolved in the language active when Awake runs, and returned by LoadLastSoloPseudo when
        // no name has been stored.
        defaultPseudo = ScriptLocalization.Get ("CAT_GAME/PLAYER");
        Debug.LogWarning ("MULTI TOUCH DISABLE");
        // Switches off the Unity logger after the lines above. Later Debug.Log calls, such as the
        // timing logs in SaveGame and LoadGame, then print nothing unless the logger is enabled
        // again.
        Debug.logger.logEnabled = false;
        Input.multiTouchEnabled = false;
    }

    #region GAME PREFSG

    public void SaveGameVolumes(e_GameVolumes _eGameInfo, float _amount)
    {
        prefsFile.Save<float>(_amount, _eGameInfo.ToString());
    }

    public float LoadGameVolumes(e_GameVolumes _eGameInfo)
    {
        // An unset volume reads as 0.5 rather than 0, so a fresh install starts at half volume.
        return prefsFile.Load<float>(_eGameInfo.ToString(), 0.5f);
    }

    public void SaveGameInfo(e_GameInformations _eGameInfo, bool _enable)
    {
        prefsFile.Save<bool>(_enable, _eGameInfo.ToString());
    }

    public bool LoadGameInfo(e_GameInformations _eGameInfo)
    {
        // A flag that was never saved reads as false. Awake's first-run branch is the only place
        // here that stores a default of true.
        return prefsFile.Load<bool>(_eGameInfo.ToString(), false);
    }

    public void SaveLastSoloPseudo(string _pseudo)
    {
        prefsFile.Save<string>(_pseudo, "LastSoloPseudo");
    }

    public string LoadLastSoloPseudo()
    {
        // Falls back to the localized default name captured in Awake when no solo name has been
        // saved.
        return prefsFile.Load<string>("LastSoloPseudo", defaultPseudo);
    }

    public void SaveCurrentLang(int langIndex)
    {
        prefsFile.Save<int>(langIndex, "CurrentLangIndex");
        Debug.Log("SaveCurrentLangIndex : " + langIndex);
    }

    /// <summary>
    /// Returns the stored index when there is one. Otherwise it maps the current I2 language name
    /// to an index (English 0, French 1, Italian 2, German 3, Spanish 4, anything else 0) and saves
    /// it, so the mapping runs only until the first save. ChangeLang treats the same integer as a
    /// position in LocalizationManager.GetAllLanguages(true).
    /// </summary>
    public int LoadCurrentLang()
    {
        Debug.Log("currentLanguageString : " + LocalizationManager.CurrentLanguage);
        if (prefsFile.Exists("CurrentLangIndex"))
        {
            Debug.Log("LoadCurrentLangIndex : " + prefsFile.Load<int>("CurrentLangIndex"));
            return prefsFile.Load<int>("CurrentLangIndex");
        }
        else
        {
            string currentLanguageString = LocalizationManager.CurrentLanguage;
            int returnedValue = 0;
            switch (currentLanguageString)
            {
                case "English": returnedValue = 0; break;
                case "French": returnedValue = 1; break;
                case "Italian": returnedValue = 2; break;
                case "German": returnedValue = 3; break;
                case "Spanish": returnedValue = 4; break;
                default: returnedValue = 0; break;
            }
            Debug.Log("LoadCurrentLangIndex : " + returnedValue);
            SaveCurrentLang(returnedValue);
            return returnedValue;
        }
    }

    #endregion

    #region INFOS

    /// <summary>
    /// A missing counter is stored as 1 on the first call. Otherwise the stored value goes up by
    /// one, so a stored 4 becomes 5. Each call is a separate load and save with no locking.
    /// </summary>
    public void IncrementInfoValue(e_PlayerInfos _ePlayerInfo)
    {
        if (prefsFile.Exists(_ePlayerInfo.ToString()))
        {
            int valueStored = prefsFile.Load<int>(_ePlayerInfo.ToString());
            valueStored++;
            prefsFile.Save<int>(valueStored, _ePlayerInfo.ToString());
        }
        else
        {
            prefsFile.Save<int>(1, _ePlayerInfo.ToString());
        }
    }

    /// <summary>
    /// Overwrites the counter whatever its current value. UnlockAchievement uses this to raise
    /// counters to an achievement's threshold.
    /// </summary>
    public void SetInfoValue(e_PlayerInfos _ePlayerInfo, int _value)
    {
        prefsFile.Save<int>(_value, _ePlayerInfo.ToString());
    }

    /// <summary>
    /// Counters that were never written read as 0.
    /// </summary>
    public int GetInfoValue(e_PlayerInfos _ePlayerInfo)
    {
        return prefsFile.Load<int>(_ePlayerInfo.ToString(), 0);
    }

    #endregion

    #region LEADERBOARD

    /// <summary>
    /// Stores a two-element array, the name and the score as text, under the enum name. It replaces
    /// that array only when the new score is strictly higher. Example: stored {"A","40"} with a new
    /// score of 40 keeps A, while 41 stores the new name with "41". A stored score that fails
    /// int.TryParse counts as 0.
    /// </summary>
    public void UpdateLocalLeaderboardEntry(e_LocalLeaderBoardInfo _eLocalLeaderBoardInfo, string _playerName, int _score)
    {
        if (prefsFile.Exists(_eLocalLeaderBoardInfo.ToString()))
        {
            string[] localLeaderboardEntryStored = prefsFile.LoadArray<string>(_eLocalLeaderBoardInfo.ToString());
            int scoreStored = 0;
            int.TryParse(localLeaderboardEntryStored[1], out scoreStored);
            if (_score > scoreStored)
            {
                prefsFile.Save<string>(new string[] { _playerName, _score + string.Empty }, _eLocalLeaderBoardInfo.ToString());
            }
        }
        else
        {
            prefsFile.Save<string>(new string[] { _playerName, _score + string.Empty }, _eLocalLeaderBoardInfo.ToString());
        }
    }

    /// <summary>
    /// When nothing is stored, returns the placeholder pair {"-", "0"}, which has the same
    /// two-entry shape that UpdateLocalLeaderboardEntry writes.
    /// </summary>
    public string[] LoadocalLeaderboardEntry(e_LocalLeaderBoardInfo _eLocalLeaderBoardInfo)
    {
        if (prefsFile.Exists(_eLocalLeaderBoardInfo.ToString()))
        {
            return prefsFile.LoadArray<string>(_eLocalLeaderBoardInfo.ToString());
        }
        return new string[] { "-", "0" };
    }

    #endregion


    #region ACHIEVEMENT

    /// <summary>
    /// Does nothing when the stored flag is already true, so each achievement is processed once
    /// even though the Check methods call this for every threshold met on every check. Otherwise it
    /// stores value under the enum name and picks the localization and analytics key. For
    /// counter-based achievements it also raises the matching counter to at least that level's
    /// threshold. Example: unlocking SOLO_WIN_LVL2 with 12 solo wins stored sets the counter to 25.
    /// </summary>
    public void UnlockAchievement(e_AchievementType _eAchievementType, bool value = true)
    {
        if (!IsAchievementAlreadyUnlocked(_eAchievementType))
        {
            // If value is false, false is stored but the event and popup below still fire. The
            // guard above will then let the same achievement through again later.
            prefsFile.Save<bool>(value, _eAchievementType.ToString());
            Debug.Log("[Achievements] Unlock : " + _eAchievementType + " ! ");

            string achievementName = string.Empty;
            switch (_eAchievementType)
            {
                case e_AchievementType.GAME_PLAYED_LVL1:
                    achievementName = "GAME_ACH1";

                    if (GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED) < 5)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 5);
                    }
                    break;

                case e_AchievementType.GAME_PLAYED_LVL2:
                    achievementName = "GAME_ACH2";
                    if (GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED) < 15)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 15);
                    }
                    break;

                case e_AchievementType.GAME_PLAYED_LVL3:
                    achievementName = "GAME_ACH3";
                    if (GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED) < 30)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED, 30);
                    }
                    break;

                case e_AchievementType.ONLINE_DIFF_LVL1:
                    achievementName = "DIFF_SCORE_ACH1";
                    break;

                case e_AchievementType.ONLINE_DIFF_LVL2:
                    achievementName = "DIFF_SCORE_ACH2";
                    break;

                case e_AchievementType.ONLINE_DIFF_LVL3:
                    achievementName = "DIFF_SCORE_ACH3";
                    break;

                case e_AchievementType.ONLINE_SCORE_LVL1:
                    achievementName = "SCORE_ACH1";
                    break;

                case e_AchievementType.ONLINE_SCORE_LVL2:
                    achievementName = "SCORE_ACH2";
                    break;

                case e_AchievementType.ONLINE_SCORE_LVL3:
                    achievementName = "SCORE_ACH3";
                    break;

                case e_AchievementType.ONLINE_WIN_LVL1:
                    achievementName = "ONLINE_ACH1";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN) < 15)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN, 15);
                    }
                    break;

                case e_AchievementType.ONLINE_WIN_LVL2:
                    achievementName = "ONLINE_ACH2";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN) < 30)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN, 30);
                    }
                    break;

                case e_AchievementType.ONLINE_WIN_LVL3:
                    achievementName = "ONLINE_ACH3";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN) < 50)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN, 50);
                    }
                    break;

                case e_AchievementType.SOLO_WIN_LVL1:
                    achievementName = "SOLO_ACH1";
                    if (GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN) < NB_MIN_GAMES)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, NB_MIN_GAMES);
                    }
                    break;

                case e_AchievementType.SOLO_WIN_LVL2:
                    achievementName = "SOLO_ACH2";
                    if (GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN) < 25)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, 25);
                    }
                    break;

                case e_AchievementType.SOLO_WIN_LVL3:
                    achievementName = "SOLO_ACH3";
                    if (GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN) < 45)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN, 45);
                    }
                    break;

                case e_AchievementType.ONLINE_WEEKLY_LVL1:
                    achievementName = "RANKING_ACH1";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE) < 300)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE, 300);
                    }
                    break;

                case e_AchievementType.ONLINE_WEEKLY_LVL2:
                    achievementName = "RANKING_ACH2";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE) < 600)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE, 600);
                    }
                    break;

                case e_AchievementType.ONLINE_WEEKLY_LVL3:
                    achievementName = "RANKING_ACH3";
                    if (GetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE) < 1000)
                    {
                        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE, 1000);
                    }
                    break;

                // Besides the achievement event sent after the switch, this case also sends a
                // content-unlock analytics event.
                case e_AchievementType.UNLOCK_ALL:
                    achievementName = "CHARACTERS_ACH_FULL";
                    Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.CONTENT_UNLOCK, Singleton<Amplitude_SDK>.Get.CreateContentUnlock("content_unlock", "0", "cardDesign").GetDico());
                    break;

                case e_AchievementType.UNLOCK_BLAIREAU:
                    achievementName = "CHARACTERS_ACH7";
                    break;

                case e_AchievementType.UNLOCK_BOUC:
                    achievementName = "CHARACTERS_ACH4";
                    break;

                case e_AchievementType.UNLOCK_LOUP:
                    achievementName = "CHARACTERS_ACH2";
                    break;

                case e_AchievementType.UNLOCK_LYNX:
                    achievementName = "CHARACTERS_ACH3";
                    break;

                case e_AchievementType.UNLOCK_OURS:
                    achievementName = "CHARACTERS_ACH6";
                    break;

                case e_AchievementType.UNLOCK_RENARD:
                    achievementName = "CHARACTERS_ACH5";
                    break;

                case e_AchievementType.UNLOCK_SANGLIER:
                    achievementName = "CHARACTERS_ACH1";
                    break;

                // Any type without its own case uses the generic key, which is also the key of the
                // popup title.
                default:
                    achievementName = "ACH_UNLOCKED";
                    break;
            }
            // Every unlock that passes the guard sends the analytics event and then shows the
            // popup. The popup's title is the localized generic unlocked text, its body is
            // CAT_HOME_ACH/ plus the key chosen above, and its last argument is 2.0.
            Singleton<Amplitude_SDK>.Get.LogEvent(e_AmplitudeEvent.ACHIEVEMENT_UNLOCK, Singleton<Amplitude_SDK>.Get.CreateAchievementUnlock("achievement_unlock", achievementName.ToString()).GetDico());
            Singleton<AchievementPopupManager>.Get.DisplayPopup(ScriptLocalization.Get("CAT_HOME_ACH/ACH_UNLOCKED"), ScriptLocalization.Get("CAT_HOME_ACH/" + achievementName), 2.0f);
        }
    }

    public bool IsAchievementAlreadyUnlocked(e_AchievementType _eAchievementType)
    {
        // A missing flag reads as false, so an achievement that was never stored counts as locked.
        return prefsFile.Load<bool>(_eAchievementType.ToString(), false);
    }

    /// <summary>
    /// Tests every threshold instead of stopping at the first miss, so a counter that has passed
    /// several levels unlocks all of them in one call. For example, 16 games unlocks LVL1 and LVL2.
    /// Levels already unlocked return early inside UnlockAchievement.
    /// </summary>
    public void CheckGamePlayedAchievement()
    {
        int gamePlayed = GetInfoValue(e_PlayerInfos.INFOS_GAME_PLAYED);

        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(5, e_AchievementType.GAME_PLAYED_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(15, e_AchievementType.GAME_PLAYED_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(30, e_AchievementType.GAME_PLAYED_LVL3));

        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if (gamePlayed >= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// The thresholds NB_MIN_GAMES (10), 25 and 45 match the floors that UnlockAchievement applies
    /// to the solo-win counter.
    /// </summary>
    public void CheckSoloWinAchievement()
    {
        int soloWin = GetInfoValue(e_PlayerInfos.INFOS_SOLO_WIN);

        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(DataManager.NB_MIN_GAMES, e_AchievementType.SOLO_WIN_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(25, e_AchievementType.SOLO_WIN_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(45, e_AchievementType.SOLO_WIN_LVL3));

        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if (soloWin >= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// The thresholds 15, 30 and 50 match the floors that UnlockAchievement applies to the
    /// online-win counter.
    /// </summary>
    public void CheckOnlineWinAchievement()
    {
        int onlineWin = GetInfoValue(e_PlayerInfos.INFOS_ONLINE_WIN);

        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(15, e_AchievementType.ONLINE_WIN_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(30, e_AchievementType.ONLINE_WIN_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(50, e_AchievementType.ONLINE_WIN_LVL3));

        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if (onlineWin >= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// Works on the score difference. For example, player 32 against enemy 14 gives 18, which meets
    /// 10 and 15 but not 20. A loss or a draw gives zero or less and unlocks nothing.
    /// </summary>
    public void CompareWinAchievement(int _thePlayerScore, int _theEnemyScore)
    {
        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(DataManager.NB_MIN_GAMES, e_AchievementType.ONLINE_DIFF_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(15, e_AchievementType.ONLINE_DIFF_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(DataManager.NB_MAX_GAMES, e_AchievementType.ONLINE_DIFF_LVL3));

        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if ((_thePlayerScore - _theEnemyScore) >= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// Lower ranks are better, so the comparison is &lt;=. Rank 3 meets all three limits (20, 10,
    /// 3), while rank 15 unlocks only LVL1. Unlocking these levels raises the online score counter
    /// to 300, 600 or 1000 in UnlockAchievement.
    /// </summary>
    public void CheckWeeklyPlacementAchievement(int _theRank)
    {
        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(DataManager.NB_MAX_GAMES, e_AchievementType.ONLINE_WEEKLY_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(DataManager.NB_MIN_GAMES, e_AchievementType.ONLINE_WEEKLY_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(3, e_AchievementType.ONLINE_WEEKLY_LVL3));
        
        
        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if (_theRank <= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// Stores the onlineWin argument as the online score counter before checking, even when it is
    /// lower than the stored value. It then unlocks each level whose threshold (300, 600, 1000)
    /// that argument reaches.
    /// </summary>
    public void CheckOnlineScoreAchievement(int onlineWin)
    {
        List<Tuple<int, e_AchievementType>> listIntAchievement = new List<Tuple<int, e_AchievementType>>(3);
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(300, e_AchievementType.ONLINE_SCORE_LVL1));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(600, e_AchievementType.ONLINE_SCORE_LVL2));
        listIntAchievement.Add(new Tuple<int, e_AchievementType>(1000, e_AchievementType.ONLINE_SCORE_LVL3));
        SetInfoValue(e_PlayerInfos.INFOS_ONLINE_SCORE, onlineWin);
        for (int i = 0; i < listIntAchievement.Count; i++)
        {
            if (onlineWin >= listIntAchievement[i].Item1)
            {
                UnlockAchievement(listIntAchievement[i].Item2);
            }
        }
    }

    /// <summary>
    /// _CardPlayedArray is read by position in the list order Bouc, Loup, Lynx, Ours, Renard,
    /// Sanglier, Blaireau, so it needs at least seven entries. The e_CardType in each pair is never
    /// read. Each false entry unlocks that card's achievement.
    /// </summary>
    public void CheckWinWithoutClassAchievement(bool[] _CardPlayedArray)
    {
        List<Tuple<e_CardType, e_AchievementType>> listCardType = new List<Tuple<e_CardType, e_AchievementType>>(7);
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Bouc, e_AchievementType.UNLOCK_BOUC));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Loup, e_AchievementType.UNLOCK_LOUP));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Lynx, e_AchievementType.UNLOCK_LYNX));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Ours, e_AchievementType.UNLOCK_OURS));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Renard, e_AchievementType.UNLOCK_RENARD));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Sanglier, e_AchievementType.UNLOCK_SANGLIER));
        listCardType.Add(new Tuple<e_CardType, e_AchievementType>(e_CardType.Blaireau, e_AchievementType.UNLOCK_BLAIREAU));

        for (int i = 0; i < listCardType.Count; i++)
        {
            if (!_CardPlayedArray[i])
            {
                UnlockAchievement(listCardType[i].Item2);
            }
        }
        // Counts the stored flags of all seven card achievements, including ones unlocked in
        // earlier games, so UNLOCK_ALL can arrive gradually across many games.
        int counter=0;
        foreach (Tuple<e_CardType, e_AchievementType> theCouple in listCardType)
        {
            if (IsAchievementAlreadyUnlocked(theCouple.Item2))
                counter++;
        }
        if (counter==7)
            UnlockAchievement(e_AchievementType.UNLOCK_ALL);
    }
    #endregion


    #region QUALITY
    /// <summary>
    /// The second assignment wins, so AVERAGE is the level that changeQuality applies.
    /// </summary>
    public void SetQualitySettings()
    {
        qualitySettings = QualityAppSettings.FAST;
        qualitySettings = QualityAppSettings.AVERAGE;
        changeQuality(this.qualitySettings);
    }

    /// <summary>
    /// Casts the qualitySettings field to an int and hands it to Unity as a quality level index, so
    /// the enum's numeric values must line up with the project's quality level list.
    /// </summary>
    public void changeQuality(QualityAppSettings settings)
    {
        QualitySettings.SetQualityLevel((int)this.qualitySettings);
        Debug.Log("QualitySettings set to : " + QualitySettings.GetQualityLevel().ToString());
    }
    #endregion

    #region GAME
    /// <summary>
    /// Saves the game in the games file
    /// </summary>
    /// <param name="gameId">Game identifier.</param>
    /// <param name="playerId">Player identifier.</param>
    /// <param name="save">Game save to store.</param>
    /// <param name="noDebug">Skips the timing log when true.</param>
    public void SaveGame(string gameId, string playerId, GameSave save, bool noDebug = false)
    {   
        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();
        // The tag has the form gameId-playerId, the same format that DeleteGame and LoadGame use.
        // For example, game 42 for player 7 is stored under the tag 42-7.
        gamesFile.Save<string>(Json.Serialize(save.ToHashTable()), gameId + "-" + playerId);
        stopwatch.Stop();
        
        if(!noDebug)
            Debug.Log("DataManager: saved game: " + gameId + " in " + stopwatch.Elapsed.TotalSeconds + "s");
    }

    /// <summary>
    /// Builds a fresh GameSave and stamps when with the current UTC ticks. LoadGame's pruning later
    /// measures the save's age from that stamp.
    /// </summary>
    public void SaveGame(string gameId, string playerId, string chainedHashString, Version version, byte[] backendSerializedData = null)
    {
        GameSave save = new GameSave();
        save.chainedHashString = chainedHashString;
        save.major = version.major;
        save.minor = version.minor;
        save.patch = version.patch;
        save.haraldDTO = version.haraldDTO;
        save.backendSerializedData = backendSerializedData;
        save.when = DateTime.UtcNow.Ticks;
        SaveGame(gameId, playerId, save);
    }

    public void DeleteGame(string gameId, string playerId)
    {
        gamesFile.Delete(gameId + "-" + playerId);
    }

    /// <summary>
    /// Loads the game.
    /// </summary>
    /// <returns>Returns the saved game if any for the identified game and player, null otherwise.</returns>
    /// <param name="gameId">Game identifier.</param>
    /// <param name="playerId">Player identifier.</param>
    public GameSave LoadGame(string gameId, string playerId)
    {
        // Returns null when the tag is absent or a caught storage exception occurs before the save
        // is read. The pruning below runs on every call, whether or not the requested save exists.
        GameSave gameSave = null;

        Stopwatch stopwatch = new Stopwatch();
        stopwatch.Start();

        try {

            // try to load this save
            if (gamesFile.Exists(gameId + "-" + playerId))
            {
                // Rewrites the loaded save with a fresh when stamp, so games that were opened
                // recently sort as newest and are kept longest by the pruning below.
                gameSave = JsonUtility.FromJson<GameSave>(gamesFile.Load<string>(gameId + "-" + playerId));
                gameSave.when = DateTime.UtcNow.Ticks;
                SaveGame(gameId, playerId, gameSave, true);
            }

            // And iterate over all the tags 
            string[] tags = gamesFile.GetTags();

            // If we have more than MAX GAMES
            if (tags.Length > NB_MAX_GAMES)
            {
                Debug.Log("DataManager: we have too many game... cleaning up...");

                // Load all to sort by time
                GameSaveSorted[] gameSaverArray = tags.Select<string, GameSaveSorted>(
                    delegate(string tag) {
                        // Loads and parses every tag in the games file, so all saves are read into
                        // memory whenever the count goes over NB_MAX_GAMES.
                        return new GameSaveSorted(tag, JsonUtility.FromJson<GameSave>(gamesFile.Load<string>(tag)));
                    }).ToArray();
                // Sorts ascending by when, so the oldest saves come first and the loop below deals
                // with them first.
                System.Array.Sort(gameSaverArray, new GameSaveComparer());
               
                // while keeping atleast NB_MIN_GAMES 
                for (int i = 0; i < tags.Length - NB_MIN_GAMES; i++)
                {
                    // To delete only ODLER THAN 6 hours
                    TimeSpan timeSpan = new TimeSpan(DateTime.UtcNow.Ticks - gameSaverArray[i].gameSave.when);

                    // nope, more recent than 6 hours
                    if (timeSpan.TotalHours < 6)
                        continue;

                    // Remove it from persitent storage
                    Debug.Log("DataManager: removing old game: " + gameSaverArray[i].tag + " age: " + timeSpan.TotalHours + " i: "+i+"...");
                    // Only the first tags.Length - NB_MIN_GAMES entries are candidates, and any
                    // younger than 6 hours are skipped, so the file can keep more than
                    // NB_MAX_GAMES saves. Example: 23 tags give 13 candidates; if 4 of them are
                    // newer than 6 hours, 9 are deleted and 14 remain.
                    gamesFile.Delete(gameSaverArray[i].tag);
                }
            }
        }
        catch (System.IO.FileNotFoundException) {
            // These two storage exceptions are logged and swallowed, while any other exception
            // propagates. If the failure comes after the requested save was read, that save is
            // still returned.
            Debug.Log("DataManager: loading game: file not found exception!");
        }
        catch (System.IO.IsolatedStorage.IsolatedStorageException) {
            Debug.Log("DataManager: loading game: isolated storage exception!");
        }
        stopwatch.Stop();
        // Logged even when noDebug would silence the nested SaveGame call; Y means a save was
        // found.
        Debug.Log("DataManager: loaded game: " + gameId + " in " + stopwatch.Elapsed.TotalSeconds + "s. Found? "+(gameSave != null ? "Y" : "N"));
        return gameSave;
    }
    #endregion


    #region ACCOUNT

    /// <summary>
    /// The username and the refresh token are separate tags in the account file, so the two
    /// single-value methods below can update either one without touching the other.
    /// </summary>
    public void SaveAccount(string username, string refreshToken)
    {
        accountFile.Save<string>(username, "username");
        accountFile.Save<string>(refreshToken, "refreshToken");
    }

    public void SaveAccountUsername(string username)
    {
        accountFile.Save<string>(username, "username");
    }

    public void SaveAccountRefreshToken(string refreshToken)
    {
        accountFile.Save<string>(refreshToken, "refreshToken");
    }

    public string LoadAccountUsername()
    {
        // Unlike the prefs getters, a missing username yields null rather than a default value.
        return accountFile.Exists("username") ? accountFile.Load<string>("username") : null;
    }

    public string LoadAccountRefreshToken()
    {
        // Returns null when no refresh token has been stored, so callers must handle the null.
        return accountFile.Exists("refreshToken") ? accountFile.Load<string>("refreshToken") : null;
    }

    #endregion

    #region LANG
    /// <summary>
    /// Moves to the next entry of GetAllLanguages(true) and wraps to 0 past the end. With five
    /// languages, index 4 becomes 0. The new index is applied to I2 and saved, so LoadCurrentLang
    /// returns it next time.
    /// </summary>
    public void ChangeLang()
    {
        currentIndexLang = LoadCurrentLang();
        currentIndexLang += 1;

        if (currentIndexLang < 0)
        {
            currentIndexLang = LocalizationManager.GetAllLanguages(true).Count - 1;
        }
        else if (currentIndexLang >= LocalizationManager.GetAllLanguages(true).Count)
        {
            currentIndexLang = 0;
        }
        LocalizationManager.CurrentLanguage = LocalizationManager.GetAllLanguages(true)[currentIndexLang];

        SaveCurrentLang(currentIndexLang);
    }

    #endregion

    /// <summary>
    /// Orders GameSaveSorted entries by their when ticks in ascending order, which is the
    /// oldest-first order LoadGame's pruning needs.
    /// </summary>
    private class GameSaveComparer : IComparer
    {
        public GameSaveComparer() { }

        public int Compare(object x, object y)
        {
            return (x as GameSaveSorted).gameSave.when.CompareTo((y as GameSaveSorted).gameSave.when);
        }
    }
}

/// <summary>
/// A plain name and score pair. The leaderboard methods above store their entries as string arrays,
/// not as this type.
/// </summary>
public class LeaderboardLocalEntry
{
    public string playerName;
    public int score;
    public LeaderboardLocalEntry(string _playerName, int _score)
    {
        playerName = _playerName;
        score = _score;
    }
}
