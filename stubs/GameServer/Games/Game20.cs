// A stand-in for the game's server: Super Dragon Deluxe (game "20"), on the shared SuperDragonTable.
namespace GameServer.Games
{
	public sealed class Game20 : SuperDragonTable
	{
		public Game20() : base("20", 5, typeof(SuperDragonDeluxeProto.enWinSuperDragonDeluxeType))
		{
		}
	}
}
