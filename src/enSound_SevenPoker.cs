/*
 * Sound cue ids for this game. Only NONE is given a value (0), and each later member is one more
 * than the one before.
 */
using UnityEngine;

public enum enSound_SevenPoker
{
	SevenPoker_NONE = 0,
	SevenPoker_BG,
    SevenPoker_GAME_IN,
    SevenPoker_GAME_OUT,
    SevenPoker_GAME_START,
    SevenPoker_GAME_TIMER,
    SevenPoker_CLOSE,
    SevenPoker_CLICK,
    SevenPoker_CARD_DEALER,
    SevenPoker_CARD_FLIPPING,
    SevenPoker_GAME_FOLD,
    SevenPoker_GAME_BET,
    SevenPoker_GAME_WIN,
    SevenPoker_GAME_WIN_BIG,
    SevenPoker_GAME_LOSE,
    /// <summary>
    /// The CHIPS_ entries take 15 through 18, and FUL_GOLD follows at 19.
    /// </summary>
    SevenPoker_CHIPS_REDEEM,
    SevenPoker_CHIPS_TAKEOUT,
    SevenPoker_CHIPS_FLY,
    SevenPoker_CHIPS_MOVETO_TABLE,
    SevenPoker_FUL_GOLD,
    /// <summary>
    /// The CARDTYPE_ entries run 20 to 23 in the order listed: ROYALFLUSH 20, 5OFKIND 21, 4OFKIND
    /// 22, STRAIGHTFLUSH 23.
    /// </summary>
    SevenPoker_CARDTYPE_ROYALFLUSH,
    SevenPoker_CARDTYPE_5OFKIND,
    SevenPoker_CARDTYPE_4OFKIND,
    SevenPoker_CARDTYPE_STRAIGHTFLUSH,
    /// <summary>
    /// JIPPY_WIN is 24 and JIPPY_LOOP 25. New members belong after them so existing values stay
    /// fixed.
    /// </summary>
    SevenPoker_JIPPY_WIN,
    SevenPoker_JIPPY_LOOP,
}
