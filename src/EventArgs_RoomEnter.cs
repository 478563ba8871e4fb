/// <summary>
/// Raised with ReEnterRoom when a room enter arrives while the game scene is open; the room itself
/// is read from LobbyManager.roomEnterBody.
/// </summary>
public struct EventArgs_RoomEnter
{
}
