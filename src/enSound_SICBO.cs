/*
 * Sound cue ids counting up by one, from NONE at 0 to CHIPS_ANIME at 8.
 */
using UnityEngine;

public enum enSound_SICBO
{
    SICBO_NONE = 0,
    SICBO_BG,
    SICBO_TICK,
    SICBO_WIN_LUCK,
    SICBO_CLICK,
    SICBO_CHIPS,
    SICBO_CHIPS_ADD,
    SICBO_WIN,
    SICBO_CHIPS_ANIME,
}
