/// <summary>
/// Player actions the tutorial can wait for; TapRandom is also what a TutoAction reports after its
/// last panel.
/// </summary>
public enum e_ActionToDo {
    TapRandom,
    ExpandHand,
    PlayCard,
    PassEffect,
    DrawFromReserve,
    DrawFromDeck,
    ValidateDraw,
    SelectTokenVillage,
    SelectTokenCouncil,
    SelectCard,
    ValidateEffect,
    DisplayTokenInfo,
    HideTokenInfo,
    ShowHelp,
    ShowEmote,
    CloseHelp,
    SelectEmote,
    EndGame,
    PlayerTurnFinish,
    EndShowDetails,
    LastRound,
    GoToMenu,
    DisplayEmote,
    SwitchBoard
}
