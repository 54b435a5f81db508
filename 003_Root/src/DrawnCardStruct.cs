/// <summary>
/// Pairs a drawn card with the board place it was drawn from.
/// </summary>
public struct DrawnCardStruct
{
    public readonly Card Card;
    public readonly e_BoardPlace BoardPlace;

    public DrawnCardStruct(Card card, e_BoardPlace boardPlace)
    {
        Card = card;
        BoardPlace = boardPlace;
    }
}
