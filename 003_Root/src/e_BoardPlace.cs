/// <summary>
/// Board zones referenced by AnchorTokenStruct; NoBoard stands for no zone.
/// </summary>
public enum e_BoardPlace {
    Hand,
    Council,
    Village,
    Deck,
    Reserve,
    NoBoard,
}
