/*
 * Carries a Big2Proto room detail reply under a quick-room-list field name.
 */
using Big2Proto;

public struct EventArgs_QuickRoomList_Game14
{
    public SC_SUBS_QUERY_ROOM_DETAIL mQuickRoomListRes;
}
