/*
 * Carries one Poker7Proto SC_SUBS_QUERY_ROOMLIST reply in a single field.
 */
using Poker7Proto;

public struct EventArgs_QueryRoomList_Game6
{
    public SC_SUBS_QUERY_ROOMLIST mQueryRoomListRes;
}
