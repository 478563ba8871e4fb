/*
 * Sound cue ids numbered implicitly from NONE at 0. Values are positional, so inserting a member
 * shifts every later one.
 */
using UnityEngine;

public enum enSound_BigTwo
{
	BigTwo_NONE = 0,
	BigTwo_START,
	BigTwo_LOST_BG,
	BigTwo_TIMEOne,
	BigTwo_TIMES,
	BigTwo_Speical,
	BigTwo_Sit,
	BigTwo_Win,
	BigTwo_Click,
	BigTwo_Close,
	BigTwo_Pass,
	BigTwo_UnGroup,
	BigTwo_Group,
	BigTwo_SendCard,
	BigTwo_PutDCard,
	BigTwo_HandUpCard,
	BigTwo_SortCard,
	BigTwo_CurPlay,
	BigTwo_TurnSelf,
	BigTwo_CardOpen,
	/// <summary>
	/// Shuffle ends the list at 20; appending after it keeps earlier values unchanged.
	/// </summary>
	BigTwo_Shuffle,
}
