/// <summary>
/// The game id of the Nostrum Gems slot game, as the server and the lobby name it.
/// </summary>
public static class NostrumSuveniroGameDef
{
    public const string GameId = "25";
}
