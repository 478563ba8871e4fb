/// <summary>
/// The game id of the Cash Cove slot game, as the server and the lobby name it.
/// </summary>
public static class CashCoveGameDef
{
    public const string GameId = "18";
}
