/*
 * Sound cue ids counting up by one from NONE at 0. The two background entries are 1 and 2.
 */
using UnityEngine;

public enum enSound_SDDeluxe
{
	SDDELUXE_NONE = 0,
	SDDELUXE_BG_GAME,
	SDDELUXE_BG_LOBBY,
	SDDELUXE_CLICK,
	SDDELUXE_BET_CHANGE,
	SDDELUXE_BET_WIN,
	SDDELUXE_CLICK_SPIN,
	SDDELUXE_WHIRL_START,
	SDDELUXE_WHIRL_END,
	/// <summary>
	/// WIN_LINE is 9, WIN_WILD 10 and WIN_COIN_FLY 11, the last value.
	/// </summary>
	SDDELUXE_WIN_LINE,
	SDDELUXE_WIN_WILD,
	SDDELUXE_WIN_COIN_FLY,
}
