/// <summary>
/// The game id of the five-dragon slot game, as the server and the lobby name it.
/// </summary>
public static class DragonsGameDef
{
    public const string GameId = "17";
}
