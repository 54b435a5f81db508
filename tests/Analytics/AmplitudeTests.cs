/*
 * Checks the analytics SDK singleton that ProfileScene.Open brings up. The boot event must already
 * be logged when the scene opens. Each event builder's GetDico must give the shared header keys
 * first, in order, followed by the builder's own keys. Time-based fields are tested by moving the
 * SDK's reference timestamps back and accepting a small range, so the tests don't depend on how
 * long they take to run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tests.Saves;
using Xunit;

namespace Tests.Analytics
{
    public class AmplitudeTests
    {
        /// <summary>
        /// Every event dictionary starts with these keys, in this order. AssertEvent compares the
        /// whole key sequence, so a builder that adds, drops or reorders a header key fails every
        /// test.
        /// </summary>
        private static readonly string[] Header =
        {
            "event_type", "playfab_id", "timezone_client", "app", "first_party", "environment", "time_session",
            "time_session_gameplay", "is_trial", "first_event", "device_type", "screen_resolution", "connexion_type",
        };

        /// <summary>
        /// Compares keys as an ordered sequence: Header followed by the own keys, in the order
        /// given. Each own value is checked with Assert.Equal on boxed objects, so the stored type
        /// matters as well as the number (an int 2 does not equal a float 2f).
        /// </summary>
        private static void AssertEvent(Dictionary<string, object> dico, string eventType, params (string Key, object Value)[] own)
        {
            Assert.Equal(Header.Concat(own.Select(f => f.Key)), dico.Keys);
            Assert.Equal(eventType, dico["event_type"]);
            Assert.Equal("GooglePlay", dico["first_party"]);
            foreach ((string key, object value) in own)
            {
                Assert.Equal(value, dico[key]);
            }
        }

        [Fact]
        public void BootIsLoggedAndLogEventHandsTheLowerCasedNameAndTheDictionary()
        {
            // Right after the scene opens, exactly one event must have been recorded: app_boot,
            // with launch_method "boot" and pause_type "none".
            ProfileScene.Open();
            Amplitude_SDK sdk = Singleton<Amplitude_SDK>.Get;
            Amplitude.LoggedEvent boot = Assert.Single(Amplitude.Instance.Events);
            Assert.Equal("app_boot", boot.Name);
            AssertEvent(boot.Properties, "app_boot", ("launch_method", "boot"), ("pause_type", "none"));

            // Moving the boot time 90 s into the past should make time_session fall between 90 and
            // 95. It is read back as a float, and the upper bound leaves a few seconds for the
            // test itself.
            sdk.DateTimeAppBoot = DateTime.Now.AddSeconds(-90);
            Dictionary<string, object> dico = sdk.CreateMatchStart("match_start", "m1", "village", 1, 2, 0, "solo", false, "classic").GetDico();
            // LogEvent must record the enum as its lower-cased name (MATCH_START gives
            // "match_start"), and the properties must equal the dictionary that was passed in.
            sdk.LogEvent(e_AmplitudeEvent.MATCH_START, dico);
            Assert.Equal("match_start", Amplitude.Instance.Events[1].Name);
            Assert.Equal(dico, Amplitude.Instance.Events[1].Properties);
            Assert.InRange((float)dico["time_session"], 90f, 95f);
            AssertEvent(dico, "match_start", ("match_session_id", "m1"), ("map_id", "village"), ("player_count_human", 1), ("player_count_ai", 2),
                ("player_playorder", 0), ("launch_method", "solo"), ("is_online", false), ("mode", "classic"));
        }

        [Fact]
        public void EachBuilderGivesTheHeaderAndItsOwnFields()
        {
            ProfileScene.Open();
            Amplitude_SDK sdk = Singleton<Amplitude_SDK>.Get;
            // A builder with no fields of its own, such as this one or CreateCrossPromoOpened,
            // gives exactly the header keys.
            AssertEvent(sdk.CreateHeader("header").GetDico(), "header");
            AssertEvent(sdk.CreateMatchStop("match_stop", "m1", "village", 12.5f, 2, "win", true, "union").GetDico(), "match_stop", ("match_session_id", "m1"),
                ("map_id", "village"), ("time_active_sec", 12.5f), ("player_count_human", 2), ("end_reason", "win"), ("is_online", true), ("mode", "union"));
            AssertEvent(sdk.CreateContentUnlock("content_unlock", "0", "cardDesign").GetDico(), "content_unlock", ("content_id", "0"), ("content_type", "cardDesign"));
            AssertEvent(sdk.CreateAchievementUnlock("achievement_unlock", "GAME_ACH1").GetDico(), "achievement_unlock", ("achievement_id", "GAME_ACH1"));
            AssertEvent(sdk.CreateFriendManagment("friend", "add", 3).GetDico(), "friend", ("action", "add"), ("friend_count", 3));
            // The step enum is stored as its name string ("P2_first_turn"). step_sequence_number
            // must stay the float 2f, because an int would fail the boxed comparison.
            AssertEvent(sdk.CreateTutoStep("tuto", e_AmplitudeTutoStep.P2_first_turn, 2f, "done", 4f, false).GetDico(), "tuto", ("step_id", "P2_first_turn"),
                ("step_sequence_number", 2f), ("step_status", "done"), ("time_on_step", 4f), ("is_tuto_complete", false));
            AssertEvent(sdk.CreateAsmodeeAccount("account", true).GetDico(), "account", ("is_email_opt_in", true));
            AssertEvent(sdk.CreateCrossPromoOpened("promo").GetDico(), "promo");
            AssertEvent(sdk.CreateCrossPromoPlayNow("play", "home", "other", "app").GetDico(), "play", ("origin", "home"), ("target_name", "other"), ("product_type", "app"));
        }

        [Fact]
        public void ScreenEventsCountScreensAndTimeThePreviousOne()
        {
            ProfileScene.Open();
            Amplitude_SDK sdk = Singleton<Amplitude_SDK>.Get;
            // With the last screen time set 30 s back, the first screen event reports 30 to 35 s
            // for the previous screen. The second reports 0 to 5 s, so building the first event
            // resets the clock. The 999f passed in is not what ends up in
            // time_screen_previous_sec.
            sdk.LastScreenDateTime = DateTime.Now.AddSeconds(-30);
            Dictionary<string, object> first = sdk.CreateScreenDisplay("screen", "splash", "home", "menu", 1, "tap", "main", 999f, "game").GetDico();
            Dictionary<string, object> second = sdk.CreateScreenDisplay("screen", "home", "lobby", "menu", 2, "tap", "list", 999f, "game").GetDico();
            // time_screen_previous_sec is read from the dictionary itself, so here it only checks
            // that the key is in place; its range is checked below.
            AssertEvent(first, "screen", ("screen_previous", "splash"), ("screen_current", "home"), ("screen_count", 0), ("context", "menu"),
                ("screen_count_context", 1), ("screen_previous_nav_action", "tap"), ("screen_current_subscreen", "main"), ("time_screen_previous_sec", first["time_screen_previous_sec"]),
                ("product_name", "game"));
            Assert.InRange((float)first["time_screen_previous_sec"], 30f, 35f);
            // screen_count holds the count before each event is counted: 0 for the first, 1 for
            // the second, and ScreenCount is 2 afterwards.
            Assert.Equal(1, second["screen_count"]);
            Assert.InRange((float)second["time_screen_previous_sec"], 0f, 5f);
            Assert.Equal(2, sdk.ScreenCount);
        }
    }
}
