/*
 * Sound cue ids counting up by one, from NONE at 0 to CHIPS_ANIME at 8.
 */
using UnityEngine;

public enum enSound_OGLOK
{
    OGLOK_NONE = 0,
    OGLOK_BG,
    OGLOK_TICK,
    OGLOK_WIN_LUCK,
    OGLOK_CLICK,
    OGLOK_CHIPS,
    OGLOK_CHIPS_ADD,
    OGLOK_WIN,
    OGLOK_CHIPS_ANIME,
}
