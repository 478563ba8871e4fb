/// <summary>
/// The game id of the Super Dragon Deluxe slot game, as the server and the lobby name it.
/// </summary>
public static class SuperDragonDeluxeGameDef
{
    public const string GameId = "20";
}
