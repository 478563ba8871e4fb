/*
 * Carries one RouletteProto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using RouletteProto;

public struct EventArgs_QueryRoomList_Game7
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
