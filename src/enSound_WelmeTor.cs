/*
 * Sound cue ids counting up by one, from NONE at 0 to START at 7.
 */
using UnityEngine;

public enum enSound_WelmeTor
{
	WELMETOR_NONE = 0,
	WELMETOR_BG,
	WELMETOR_UICLOSE,
	WELMETOR_UICLICK,
    WELMETOR_TIME,
    WELMETOR_PLAYRSELF,
    WELMETOR_WIN,
    WELMETOR_START,
}
