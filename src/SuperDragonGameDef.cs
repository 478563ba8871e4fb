/// <summary>
/// The game id of the Super Dragon slot game, as the server and the lobby name it.
/// </summary>
public static class SuperDragonGameDef
{
    public const string GameId = "19";
}
