/*
 * Carries one Big2Proto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using Big2Proto;

public struct EventArgs_QueryRoomList_Game14
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
