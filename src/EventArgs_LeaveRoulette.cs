/*
 * Carries one ClientProto SC_SUBS_LEAVE_NUMBERGAME_LOBBY push message in a single field.
 */
using ClientProto;

/// <summary>
/// 玩家退出转盘游戏和txo游戏大厅推送
/// </summary>
public struct EventArgs_LeaveRoulette
{
    public SC_SUBS_LEAVE_NUMBERGAME_LOBBY mLeaveLobby;
}
