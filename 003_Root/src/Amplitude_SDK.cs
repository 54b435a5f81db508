/*
 * Sends game analytics to Amplitude. A singleton component sets up the Amplitude client, passes on
 * events raised by the core application's analytics manager, and logs app-boot events at start-up
 * and on pause or resume. Each payload class builds a header dictionary through CreateHeader as
 * soon as it is constructed. Its GetDico then adds the payload's own fields to that same
 * dictionary and returns it. Callers build a payload with one of the Create methods and pass
 * GetDico's result to LogEvent. Headers and screen payloads read and update fields on the
 * singleton instance: boot time, screen counter and last-screen time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using AsmodeeNet.Foundation;
using RentaBex.CrossPromo.Plugin.Domain;

/// <summary>
/// Holds the state that payloads share: boot time for session length, plus the counter and
/// timestamp used by screen-display events. Awake must have run before any payload is built,
/// because headers read DateTimeAppBoot and screen events read LastScreenDateTime. Before Awake
/// both hold the DateTime default.
/// </summary>
public class Amplitude_SDK : Singleton<Amplitude_SDK>
{
    /// <summary>
    /// Amplitude project key set on the component and passed to init in Awake.
    /// </summary>
    public string APIKey;
    public bool APILogging;

    public DateTime DateTimeAppBoot;
    /// <summary>
    /// Read by every header as time_session_gameplay; its default is 0.
    /// </summary>
    public float TimeGameBoot;

    /// <summary>
    /// Running count of screen-display events. Each Amplitude_ScreenDisplay takes the current value
    /// and then increments it, so the first screen reports 0.
    /// </summary>
    public int ScreenCount = 0;
    /// <summary>
    /// Time of the last screen-display event, or of Awake before the first one. Screen events
    /// measure time_screen_previous_sec from it and then reset it.
    /// </summary>
    public DateTime LastScreenDateTime;

    public override void Awake()
    {
        base.Awake();

        Amplitude amplitude = Amplitude.Instance;

        // Session tracking and logging are configured before init(APIKey) is called.
        amplitude.trackSessionEvents(true);
        amplitude.logging = APILogging;
        amplitude.init(APIKey);

        // Both timestamps start at the same moment, so the first screen event's
        // time_screen_previous_sec is the time since boot.
        DateTimeAppBoot = DateTime.Now;
        LastScreenDateTime = DateTime.Now;
    }

    public void Start()
    {

        // From here on, every item raised by the core application's analytics manager is also sent
        // to Amplitude. The launch itself is then logged as app_boot with launch_method "boot".
        AsmodeeNet.Foundation.CoreApplication.Instance.AnalyticsManager.AnalyticsEvent += Instance_AnalyticsEvent;

        LogEvent(e_AmplitudeEvent.APP_BOOT, CreateAppBoot("app_boot", "boot", "none").GetDico());
    }

    private void Instance_AnalyticsEvent(AnalyticsItem analyticsItem)
    {
        // The item is sent under its MetricName. The explicit cast throws InvalidCastException if
        // ToDictionary returns an object that is not a Dictionary<string, object>.
        Amplitude.Instance.logEvent(analyticsItem.MetricName, (Dictionary<string, object>)analyticsItem.ToDictionary());
    }

    void OnApplicationPause(bool pause)
    {
        // Both going to the background and coming back are logged as app_boot with launch_method
        // "resume". They are told apart only by pause_type: "minimize" when pausing, "none" when
        // returning.
        if (pause)
        {
            Debug.Log("OnApplicationPause false");
            LogEvent(e_AmplitudeEvent.APP_BOOT, CreateAppBoot("app_boot", "resume", "minimize").GetDico());
        }
        else
        {
            Debug.Log("OnApplicationPause true");
            LogEvent(e_AmplitudeEvent.APP_BOOT, CreateAppBoot("app_boot", "resume", "none").GetDico());
        }
    }

    public void LogEvent(e_AmplitudeEvent _eAmplitudeEvent, Dictionary<string, object> Dico)
    {
        // The Amplitude event name is the enum name in lower case, e.g. APP_BOOT becomes
        // "app_boot". The "event_type" entry inside Dico is separate and is set by the caller when
        // the payload is built.
        Amplitude.Instance.logEvent(_eAmplitudeEvent.ToString().ToLower(), Dico);
    }

    /// <summary>
    /// The Create methods are thin factories. Each payload constructor builds its header at once,
    /// so header values such as time_session are taken when Create is called, not when GetDico or
    /// LogEvent runs.
    /// </summary>
    public Amplitude_Header CreateHeader(string event_type)
    {
        return new Amplitude_Header(event_type);
    }

    public Amplitude_AppBoot CreateAppBoot(string event_type, string launch_method, string pause_type)
    {
        return new Amplitude_AppBoot(event_type, launch_method, pause_type);
    }

    public Amplitude_MatchStart CreateMatchStart(string event_type, string match_session_id, string map_id, int player_count_human, int player_count_ai, int player_playorder, string launch_method, bool is_online, string mode)
    {
        return new Amplitude_MatchStart(event_type, match_session_id, map_id, player_count_human,  player_count_ai,  player_playorder,  launch_method,  is_online,  mode);
    }

    public Amplitude_MatchStop CreateMatchStop(string event_type, string match_session_id, string map_id, float time_active_sec, int player_count_human, string end_reason, bool is_online, string mode)
    {
        return new Amplitude_MatchStop(event_type,  match_session_id,  map_id,  time_active_sec,  player_count_human,  end_reason,  is_online,  mode);
    }

    public Amplitude_ScreenDisplay CreateScreenDisplay(string event_type, string screen_previous, string screen_current, string context, int screen_count_context, string screen_previous_nav_action, string screen_current_subscreen, float time_screen_previous_sec, string product_name)
    {
        return new Amplitude_ScreenDisplay(event_type,  screen_previous,  screen_current,  context,  screen_count_context,  screen_previous_nav_action,  screen_current_subscreen,  time_screen_previous_sec,  product_name);
    }

    public Amplitude_ContentUnlock CreateContentUnlock(string event_type, string content_id, string content_type)
    {
        return new Amplitude_ContentUnlock(event_type,  content_id,  content_type);
    }

    public Amplitude_AchievementUnlock CreateAchievementUnlock(string event_type, string achievement_id)
    {
        return new Amplitude_AchievementUnlock(event_type,  achievement_id);
    }

    public Amplitude_FriendManagment CreateFriendManagment(string event_type, string action, int friend_count)
    {
        return new Amplitude_FriendManagment(event_type,  action,  friend_count);
    }

    public Amplitude_TutoStep CreateTutoStep(string event_type, e_AmplitudeTutoStep step_id, float step_sequence_number, string step_status, float time_on_step, bool is_tuto_complete)
    {
        return new Amplitude_TutoStep(event_type,  step_id,  step_sequence_number,  step_status,  time_on_step,  is_tuto_complete);
    }

    public Amplitude_CreateAsmodeeAccount CreateAsmodeeAccount(string event_type, bool is_email_opt_in)
    {
        return new Amplitude_CreateAsmodeeAccount(event_type,  is_email_opt_in);
    }

    public Amplitude_CrossPromoOpened CreateCrossPromoOpened(string event_type)
    {
        return new Amplitude_CrossPromoOpened(event_type);
    }

    public Amplitude_CrossPromoPlayNow CreateCrossPromoPlayNow(string event_type, string origin, string target_name, string product_type)
    {
        return new Amplitude_CrossPromoPlayNow(event_type,  origin,  target_name,  product_type);
    }
}

/// <summary>
/// Common properties attached to every event. All values are captured in the constructor.
/// </summary>
public class Amplitude_Header
{
    string event_type;

    /// <summary>
    /// Sent as is; the constructor does not change it.
    /// </summary>
    string playfab_id = "not_applicable";
    public int timezone_client;
    string app;
    /// <summary>
    /// Overwritten with "GooglePlay" in the constructor, so the empty default never reaches an
    /// event.
    /// </summary>
    public string first_party = string.Empty;                                   
    /// <summary>
    /// Sent with every event as given here; the constructor leaves it unchanged.
    /// </summary>
    public string environment = "test";                                       

    float time_session;
    float time_session_gameplay;

    /// <summary>
    /// Both flags are always sent as false. is_trial is set to false in the constructor, and
    /// first_event is never assigned, so it keeps the bool default.
    /// </summary>
    bool is_trial;
    bool first_event;
    
    string device_type;
    public string screen_resolution;
    public string connexion_type;

    public Amplitude_Header(string event_type)
    {
        this.event_type = event_type;

        // Both Singleton<PlayRealNetworkManager>.Get and Singleton<Amplitude_SDK>.Get must return
        // instances here. A null from either throws NullReferenceException. A backend of another
        // type becomes null through "as".
        PlayRealNetworkBackend playRealNetworkBackend = Singleton<PlayRealNetworkManager>.Get.GetNetworkBackend() as PlayRealNetworkBackend;

        // The Amplitude user id is set only when the backend is a connected, authenticated
        // PlayRealNetworkBackend; otherwise the previous user id stays. The player's w_w_w_id is
        // turned into a string by concatenating an empty string.
        if (playRealNetworkBackend != null && playRealNetworkBackend.IsConnected() && playRealNetworkBackend.IsAuthenticated())
            Amplitude.Instance.setUserId(playRealNetworkBackend.GetPlayer().w_w_w_id + "");

        app = Application.bundleIdentifier;

        System.TimeZone localZone = System.TimeZone.CurrentTimeZone;
        DateTime currentDate = System.DateTime.Now;
        TimeSpan currentOffset = localZone.GetUtcOffset(currentDate);

        // Offset from UTC in minutes at the current local time, e.g. UTC+2 gives 120 and UTC-3:30
        // gives -210.
        timezone_client = (int)currentOffset.TotalMinutes;

        // Seconds since Amplitude_SDK.Awake, e.g. boot at 10:00:00 and a header built at 10:02:30
        // gives 150.
        time_session = (float)(DateTime.Now - Singleton<Amplitude_SDK>.Get.DateTimeAppBoot).TotalSeconds;
        time_session_gameplay = Singleton<Amplitude_SDK>.Get.TimeGameBoot;

        is_trial = false;

        device_type = Application.platform.ToString();
        // Width and height joined by an asterisk, e.g. "1920*1080".
        screen_resolution = Screen.width + "*" + Screen.height;
        // Maps the three NetworkReachability values to the labels sent as connexion_type.
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable: connexion_type = "none"; break;
            case NetworkReachability.ReachableViaLocalAreaNetwork: connexion_type = "lan/wifi"; break;
            case NetworkReachability.ReachableViaCarrierDataNetwork: connexion_type = "3G/4G"; break;
        }

        first_party = "GooglePlay";

    }

    /// <summary>
    /// Builds a new dictionary on each call, so it may be called more than once. Each payload class
    /// calls it once in its constructor and keeps the result.
    /// </summary>
    public Dictionary<string, object> GetDico()
    {
        Dictionary<string, object> Dico;

        Dico = new Dictionary<string, object>()
        {
            { "event_type", event_type },

            {  "playfab_id",playfab_id  },
            {  "timezone_client",timezone_client  },
            {  "app",app  },
            {  "first_party",first_party  },
            {  "environment",environment  },

            {  "time_session",time_session  },
            {  "time_session_gameplay",time_session_gameplay  },

            {  "is_trial",is_trial  },
            {  "first_event",first_event  },

            {  "device_type",device_type  },
            {  "screen_resolution",screen_resolution  },
            {  "connexion_type",connexion_type  },
        };

        return Dico;
    }
}
/// <summary>
/// App launch or resume payload: header plus launch_method and pause_type. GetDico uses
/// Dictionary.Add on the stored header, so call it only once per instance; a second call throws
/// ArgumentException for the keys already present. The same once-only rule holds for every payload
/// below that adds fields.
/// </summary>
public class Amplitude_AppBoot
{
    Dictionary<string, object> HeaderDico;
    

    string launch_method;
    string pause_type;

    public Amplitude_AppBoot(string event_type, string launch_method, string pause_type)
    {
        // The header is built now, so its time_session reflects the time of construction.
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.launch_method = launch_method;
        this.pause_type = pause_type;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("launch_method", launch_method);
        HeaderDico.Add("pause_type", pause_type);
        return HeaderDico;
    }
}

/// <summary>
/// Match start payload. It follows the same build-then-extend pattern as Amplitude_AppBoot.
/// </summary>
public class Amplitude_MatchStart
{
    Dictionary<string, object> HeaderDico;

    string match_session_id;
    string map_id;
    int player_count_human;
    int player_count_ai;
    int player_playorder;
    string launch_method;
    bool is_online;
    string mode;

    public Amplitude_MatchStart(string event_type, string match_session_id, string map_id, int player_count_human, int player_count_ai, int player_playorder, string launch_method, bool is_online, string mode)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.match_session_id = match_session_id;
        this.map_id = map_id;
        this.player_count_human = player_count_human;
        this.player_count_ai = player_count_ai;
        this.player_playorder = player_playorder;
        this.launch_method = launch_method;
        this.is_online = is_online;
        this.mode = mode;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("match_session_id", match_session_id);
        HeaderDico.Add("map_id", map_id);
        HeaderDico.Add("player_count_human", player_count_human);
        HeaderDico.Add("player_count_ai", player_count_ai);
        HeaderDico.Add("player_playorder", player_playorder);
        HeaderDico.Add("launch_method", launch_method);
        HeaderDico.Add("is_online", is_online);
        HeaderDico.Add("mode", mode);
        return HeaderDico;
    }
}
/// <summary>
/// Match end payload; time_active_sec and end_reason are passed through from the caller unchanged.
/// </summary>
public class Amplitude_MatchStop
{
    Dictionary<string, object> HeaderDico;

    string match_session_id;
    string map_id;

    float time_active_sec;

    int player_count_human;
    string end_reason;
    bool is_online;
    string mode;

    public Amplitude_MatchStop(string event_type, string match_session_id, string map_id, float time_active_sec, int player_count_human, string end_reason, bool is_online, string mode)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.match_session_id = match_session_id;
        this.map_id = map_id;
        this.time_active_sec = time_active_sec;
        this.player_count_human = player_count_human;
        this.end_reason = end_reason;
        this.is_online = is_online;
        this.mode = mode;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("match_session_id", match_session_id);
        HeaderDico.Add("map_id", map_id);
        HeaderDico.Add("time_active_sec", time_active_sec);
        HeaderDico.Add("player_count_human", player_count_human);
        HeaderDico.Add("end_reason", end_reason);
        HeaderDico.Add("is_online", is_online);
        HeaderDico.Add("mode", mode);
        return HeaderDico;
    }

}
/// <summary>
/// Screen change payload. Unlike the other payloads, its constructor also reads and updates the
/// singleton's ScreenCount and LastScreenDateTime. So each construction counts as a shown screen,
/// even if the result is never logged.
/// </summary>
public class Amplitude_ScreenDisplay
{
    Dictionary<string, object> HeaderDico;

    string screen_previous;
    string screen_current;
    int screen_count;
    string context;
    int screen_count_context;

    string screen_previous_nav_action;
    string screen_current_subscreen;

    float time_screen_previous_sec;
    string product_name;

    public Amplitude_ScreenDisplay(string event_type, string screen_previous, string screen_current, string context, int screen_count_context, string screen_previous_nav_action, string screen_current_subscreen, float time_screen_previous_sec, string product_name)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.screen_previous = screen_previous;
        this.screen_current = screen_current;
        // Post-increment: this event keeps the current count and the singleton moves on. E.g.
        // ScreenCount 3 gives screen_count 3 and leaves ScreenCount at 4.
        this.screen_count = Singleton<Amplitude_SDK>.Get.ScreenCount++;
        this.context = context;
        this.screen_count_context = screen_count_context;
        this.screen_previous_nav_action = screen_previous_nav_action;
        this.screen_current_subscreen = screen_current_subscreen;
        // Time on the previous screen comes from the clock. E.g. a previous screen event at
        // 10:00:00 and this one at 10:00:12.5 gives 12.5 seconds.
        this.time_screen_previous_sec = (float)(DateTime.Now - Singleton<Amplitude_SDK>.Get.LastScreenDateTime).TotalSeconds;
        this.product_name = product_name;

        // Reset only after the difference is taken, so the next screen event measures from this
        // one. Swapping the two steps would give about zero every time.
        Singleton<Amplitude_SDK>.Get.LastScreenDateTime = DateTime.Now;
    }

    /// <summary>
    /// screen_count and time_screen_previous_sec come from the values the constructor derived from
    /// singleton state.
    /// </summary>
    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("screen_previous", screen_previous);
        HeaderDico.Add("screen_current", screen_current);
        HeaderDico.Add("screen_count", screen_count);
        HeaderDico.Add("context", context);
        HeaderDico.Add("screen_count_context", screen_count_context);
        HeaderDico.Add("screen_previous_nav_action", screen_previous_nav_action);
        HeaderDico.Add("screen_current_subscreen", screen_current_subscreen);
        HeaderDico.Add("time_screen_previous_sec", time_screen_previous_sec);
        HeaderDico.Add("product_name", product_name);
        return HeaderDico;
    }
}
public class Amplitude_ContentUnlock
{
    Dictionary<string, object> HeaderDico;

    string content_id;
    string content_type;

    public Amplitude_ContentUnlock(string event_type, string content_id, string content_type)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.content_id = content_id;
        this.content_type = content_type;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("content_id", content_id);
        HeaderDico.Add("content_type", content_type);
        return HeaderDico;
    }
}
public class Amplitude_AchievementUnlock
{
    Dictionary<string, object> HeaderDico;

    string achievement_id;

    public Amplitude_AchievementUnlock(string event_type, string achievement_id)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.achievement_id = achievement_id;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("achievement_id", achievement_id);
        return HeaderDico;
    }
}
public class Amplitude_FriendManagment
{
    Dictionary<string, object> HeaderDico;

    string action;
    int friend_count;

    public Amplitude_FriendManagment(string event_type, string action, int friend_count)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.action = action;
        this.friend_count = friend_count;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("action", action);
        HeaderDico.Add("friend_count", friend_count);
        return HeaderDico;
    }
}
/// <summary>
/// Tutorial step payload; step_sequence_number and time_on_step are floats sent as given.
/// </summary>
public class Amplitude_TutoStep
{
    Dictionary<string, object> HeaderDico;

    e_AmplitudeTutoStep step_id;

    float step_sequence_number;
    string step_status;
    float time_on_step;
    bool is_tuto_complete;
    

    public Amplitude_TutoStep(string event_type, e_AmplitudeTutoStep step_id, float step_sequence_number, string step_status, float time_on_step, bool is_tuto_complete)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.step_id = step_id;
        this.step_sequence_number = step_sequence_number;
        this.step_status = step_status;
        this.time_on_step = time_on_step;
        this.is_tuto_complete = is_tuto_complete;
    }

    public Dictionary<string, object> GetDico()
    {
        // The step id is sent as the enum member's name, not its numeric value.
        HeaderDico.Add("step_id", step_id.ToString());
        HeaderDico.Add("step_sequence_number", step_sequence_number);
        HeaderDico.Add("step_status", step_status);
        HeaderDico.Add("time_on_step", time_on_step);
        HeaderDico.Add("is_tuto_complete", is_tuto_complete);
        return HeaderDico;
    }
}

public class Amplitude_CreateAsmodeeAccount
{
    Dictionary<string, object> HeaderDico;

    bool is_email_opt_in;

    public Amplitude_CreateAsmodeeAccount(string event_type, bool is_email_opt_in)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();
        this.is_email_opt_in = is_email_opt_in;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("is_email_opt_in", is_email_opt_in);
        return HeaderDico;
    }
}

/// <summary>
/// Header-only payload. GetDico adds nothing, so unlike the other payloads it can be called
/// repeatedly, and each call returns the same dictionary instance.
/// </summary>
public class Amplitude_CrossPromoOpened
{
    Dictionary<string, object> HeaderDico;

    public Amplitude_CrossPromoOpened(string event_type)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();
    }

    public Dictionary<string, object> GetDico()
    {
        return HeaderDico;
    }
}

/// <summary>
/// Cross-promotion "play now" payload: header plus origin, target_name and product_type.
/// </summary>
public class Amplitude_CrossPromoPlayNow
{
    Dictionary<string, object> HeaderDico;

    string origin;
    string target_name;
    string product_type;

    public Amplitude_CrossPromoPlayNow(string event_type, string origin, string target_name, string product_type)
    {
        HeaderDico = Singleton<Amplitude_SDK>.Get.CreateHeader(event_type).GetDico();

        this.origin = origin;
        this.target_name = target_name;
        this.product_type = product_type;
    }

    public Dictionary<string, object> GetDico()
    {
        HeaderDico.Add("origin", origin);
        HeaderDico.Add("target_name", target_name);
        HeaderDico.Add("product_type", product_type);
        return HeaderDico;
    }
}
