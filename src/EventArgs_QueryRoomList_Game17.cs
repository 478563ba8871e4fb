/*
 * Carries one Dragons5Proto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using Dragons5Proto;

public struct EventArgs_QueryRoomList_Game17
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
