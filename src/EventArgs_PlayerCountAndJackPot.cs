/*
 * Carries one ClientProto SC_CMD_QUERY_ROOM_PLAYER_COUNT reply in a single field.
 */
using ClientProto;

public struct EventArgs_PlayerCountAndJackPot
{
    public SC_CMD_QUERY_ROOM_PLAYER_COUNT mPlayerCountAndJackpotPushRes;
}
