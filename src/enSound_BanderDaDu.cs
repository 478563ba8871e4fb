/*
 * Sound cue ids counting up by one, from NONE at 0 to START at 7.
 */
using UnityEngine;

public enum enSound_BanderDaDu
{
	BANDERDADU_NONE = 0,
	BANDERDADU_BG,
	BANDERDADU_UICLOSE,
	BANDERDADU_UICLICK,
    BANDERDADU_TIME,
    BANDERDADU_PLAYRSELF,
    BANDERDADU_WIN,
    BANDERDADU_START,
}
