/*
 * Carries one JokerPokerProto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using JokerPokerProto;
public struct EventArgs_QueryRoomList_Game30
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
