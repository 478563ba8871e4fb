// A stand-in for the game's server: Super Dragon (game "19"), on the shared SuperDragonTable.
namespace GameServer.Games
{
	public sealed class Game19 : SuperDragonTable
	{
		public Game19() : base("19", 4, typeof(SuperDragonProto.enWinSuperDragonType))
		{
		}
	}
}
