// A stand-in for the game's server: AduQ (game "10"), the domino game of QiuQiu.cs.
namespace GameServer.Games
{
	public sealed class Game10 : QiuQiu
	{
		public Game10() : base("10")
		{
		}

		protected override object RoomInfo(AduQProto.SC_SUBS_GAME_STATUS status, Table table)
		{
			return new AduQProto.FixRoomTexasInfo { minGold = (int)MinGold, maxGold = (int)MaxGold, gameStatus = status };
		}
	}
}
