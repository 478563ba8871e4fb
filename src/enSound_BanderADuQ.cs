/*
 * Sound cue ids for this game. Only NONE is set (0), and each later entry adds one, so LOST is 9.
 */
using UnityEngine;

public enum enSound_BanderADuQ
{
	BANDERADuQ_NONE = 0,
	BANDERADuQ_BG,
	BANDERADuQ_UICLOSE,
	BANDERADuQ_UICLICK,
    BANDERADuQ_TIME,
    BANDERADuQ_PLAYRSELF,
    BANDERADuQ_WIN,
    BANDERADuQ_START,
    BANDERADuQ_SEE,
    BANDERADuQ_LOST,
}
