/*
 * Wraps a list of history strings, which stays null until assigned.
 */
using System.Collections.Generic;

public struct EventArgs_GameHistory
{
    public List<string> historyList;
}
