/*
 * Asset holding one card type's name, effect and bonus texts, a longer effect text and its bonus
 * amount.
 */
using UnityEngine;

public class CardData : ScriptableObject
{
    public e_CardType CardType;
    public string CardName;
    [TextArea(5, 10)]
    public string CardEffectInfos;
    [TextArea(5, 10)]
    public string CardBonusInfos;
    [TextArea(5, 10)]
    public string CardEffectInfosLong;
    public int CardBonusAmount;
}
