/*
 * Sound cue ids counting up by one, from NONE at 0 to LOST at 9.
 */
using UnityEngine;

public enum enSound_BanderQ
{
	BANDERQ_NONE = 0,
	BANDERQ_BG,
	BANDERQ_UICLOSE,
	BANDERQ_UICLICK,
    BANDERQ_TIME,
    BANDERQ_PLAYRSELF,
    BANDERQ_WIN,
    BANDERQ_START,
    BANDERQ_SEE,
    BANDERQ_LOST,
}
