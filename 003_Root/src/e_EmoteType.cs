/*
 * Emote identifiers. ThankYou is fixed at 3, so value 2 is unused and later members count on from
 * 4. The Space attributes do not change any values.
 */
using UnityEngine;

[System.Serializable]
public enum e_EmoteType {
    Hello,
    Sorry,
    ThankYou = 3,
    HaveLuck,
    [Space(20)]
    WellPlayed,
    IAgree,
    Perfect,
    NotBetter,
    [Space(20)]
    WhyMe,
    Joking,
    BadChoice,
    FeelBad,
    [Space(20)]
    OnlyOneChoice,
    PleaseThink,
    Awesome,
    TicTac,
    [Space(20)]
    Switch,
    Flip,
    Discard,
    Protect,
    [Space(20)]
    Group1,
    Group2,
    Group3,
    Group4,
    Coop
}
