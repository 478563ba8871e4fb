/*
 * Change types: RoomCard is 1 and Gold is 2; zero matches neither.
 */
namespace ClientProto
{
	public enum enChgType
	{
		enChgType_RoomCard = 1,
		enChgType_Gold
	}
}
