/*
 * Sound cue ids counting up by one from NONE at 0, ending with HR at 20.
 */
using UnityEngine;

public enum enSound_FivePoker
{
	FivePoker_NONE = 0,
	FivePoker_BG,
    FivePoker_GAME_IN,
    FivePoker_GAME_OUT,
    FivePoker_GAME_START,
    FivePoker_CLOSE,
    FivePoker_CLICK,
    FivePoker_CARD_FLIPPING,
    FivePoker_GAME_BET,
    FivePoker_GAME_coinend,
    FivePoker_CHIPS_FLY,
    FivePoker_GAME_WIN,
    FivePoker_Jackpot,
    FivePoker_Bouns,
    /// <summary>
    /// From here the values run 14 through 20 in declaration order. Reordering these lines changes
    /// the number each name stands for.
    /// </summary>
    FivePoker_5JokerOrRoyalF,
    FivePoker_Fulsh,
    FivePoker_4K,
    FivePoker_straightF,
    FivePoker_5K,
    FivePoker_RF,
    FivePoker_HR,
}
