/// <summary>
/// Analytics event kinds; the tutorial manager logs TUTORIAL_STEP.
/// </summary>
public enum e_AmplitudeEvent {
    HEADER,
    APP_BOOT,
    MATCH_START,
    MATCH_STOP,
    SCREEN_DISPLAY,
    CONTENT_UNLOCK,
    ACHIEVEMENT_UNLOCK,
    FRIEND_MANAGEMENT,
    TUTORIAL_STEP,
    CROSSPROMO_OPENED,
    CROSSPROMO_PLAYNOW,
    CREATE_NORDADEXNET_ACCOUNT
}
