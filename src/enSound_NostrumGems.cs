/*
 * Sound cue ids counting up by one from NONE at 0. GAME_ entries take 2 to 7.
 */
using UnityEngine;

public enum enSound_NostrumGems
{
	NostrumGems_NONE = 0,
	NostrumGems_BG,
	NostrumGems_GAME_BTN,
	NostrumGems_GAME_BET,
	NostrumGems_GAME_WIN,
	NostrumGems_GAME_START,
	NostrumGems_GAME_AUTOSTART,
	NostrumGems_GAME_WHEELROTATION,
	/// <summary>
	/// CARD_ entries continue the count from 8, ending with NICEWIN at 12.
	/// </summary>
	NostrumGems_CARD_WHEELEND,
	NostrumGems_CARD_GETRECOWORD,
	NostrumGems_CARD_TOTALWIN,
	NostrumGems_CARD_MEGAWIN,
	NostrumGems_CARD_NICEWIN,
}
