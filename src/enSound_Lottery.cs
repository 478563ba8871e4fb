/*
 * Sound cue ids counting up by one, from NONE at 0 to RUNOUT at 4.
 */
using UnityEngine;

public enum enSound_Lottery
{
	Lottery_NONE = 0,
    Lottery_CLICK,
    Lottery_LOST_BG,
    Lottery_RUN,
    Lottery_RUNOUT,
}
