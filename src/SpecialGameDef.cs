/// <summary>
/// The game id of the five-joker poker game, as the server and the lobby name it.
/// </summary>
public static class SpecialGameDef
{
    public const string GameId = "30";
}
