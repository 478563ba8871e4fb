// A stand-in for the game's server: BandarQ (game "9"), the domino game of QiuQiu.cs with a banker's buy-in.
namespace GameServer.Games
{
	public sealed class Game9 : QiuQiu
	{
		public Game9() : base("9")
		{
		}

		protected override object RoomInfo(AduQProto.SC_SUBS_GAME_STATUS status, Table table)
		{
			return new BandarQProto.FixRoomTexasInfo { minGold = (int)MinGold, maxGold = (int)MaxGold, bandarBuyIn = BandarBuyIn, gameStatus = As<BandarQProto.SC_SUBS_GAME_STATUS>(status) };
		}
	}
}
