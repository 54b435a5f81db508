/// <summary>
/// Sound effect identifiers for clicks, panels, cards, scoring, the turn timer and end screens.
/// </summary>
public enum e_Sound {
    Click,
    ClickValidate,
    ClickCancel,
    OpenParchement,
    OpenBook,
    OpenBox,
    OpenRules,
    SwipeSection,
    PanelPopupInGame,
    ClickCardInfo,
    ClickCardPlayDraw,
    CardToToken,
    FlipCard,
    UpdatePoints,
    UpdateTurn,
    Last10Seconds,
    UpdateTokenNumber,
    ActivateEffect,
    EndScreen,
    VictoryEndScreen
}
