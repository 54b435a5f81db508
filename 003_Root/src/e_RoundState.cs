/// <summary>
/// Initialisation is 0 and the default.
/// </summary>
public enum e_RoundState {
    Initialisation,
    StartRound,
    StartTurn,
    PlayFirstCardToVillage,
    PlayLastCardToVillage,
    PlayCardToCouncil,
    PlayCardToVillage,
    ActivateCardEffect,
    FillUpHand,
    EndTurn,
    EndRound,
    ChooseBlaireau,
    EndGame
}
