/*
 * Holds a lottery history list with a bet-list flag, a country type, a success flag and error
 * text.
 */
using ClientProto;
using System.Collections.Generic;

public struct EventArgs_GameHistoryLottery
{
    public List<oneMoveListHistory_Lottery> historyList;
    public bool isBetList;
    public int countryType;
    public bool isOK;
    public string error;
}
