/// <summary>
/// The game id of the Birds Party slot game, as the server and the lobby name it.
/// </summary>
public static class BirdsPartyGameDef
{
    public const string GameId = "21";
}
