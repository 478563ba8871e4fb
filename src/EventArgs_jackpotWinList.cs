/*
 * Carries one ClientProto jackpot win-list reply in the info field.
 */
using ClientProto;

public struct EventArgs_jackpotWinList
{
    public SC_CMD_QUERY_JACKPOT_WINLIST info;
}
