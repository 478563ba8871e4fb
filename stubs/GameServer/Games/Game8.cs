// A stand-in for the game's server: Bandar DaDu (game "8"). Each chair throws two dice; the last digit of their sum is the hand, a double six the best. A player stops his dice while they roll, or they stop when the dealing time is up.
using System.Linq;

namespace GameServer.Games
{
	/// <summary>Sub-commands beside the shared ones (Bandar): 13 stop dice.</summary>
	public sealed class Game8 : Bandar
	{
		const int StopDice = 13;

		public Game8() : base("8", 8)
		{
		}

		protected override int[][] Deal(int seats)
		{
			return Enumerable.Range(0, seats).Select(s => new[] { Random.Next(1, 7), Random.Next(1, 7) }).ToArray();
		}

		protected override int Rank(int[] dice)
		{
			return dice[0] == 6 && dice[1] == 6 ? 10 : (dice[0] + dice[1]) % 10;
		}

		/// <summary>The dice of a chair, to the room.</summary>
		void Throw(World world, string roomId, Table table, int chair)
		{
			Seat seat = table.Seats[chair];
			seat.Shown = true;
			ToRoomInStep(world, roomId, HandCard, m => new AduQProto.SC_SUBS_SEND_HAND_CARD { charId = chair, cardList = seat.Cards, logicSeq = m.NextLogicSeq() });
		}

		protected override void ShowHands(World world, string roomId, Table table)
		{
			foreach (int chair in Enumerable.Range(0, MaxMembers).Where(c => (table.Seats[c].Playing || c == table.Button) && !table.Seats[c].Shown))
			{
				Throw(world, roomId, table, chair);
			}
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (subcmd != StopDice)
			{
				return base.Message(world, session, subcmd, payload);
			}
			Table table = session.RoomId == null ? null : TableOf(session.RoomId);
			if (table != null && table.State == WaitDealing && session.Chair >= 0 && table.Seats[session.Chair].Playing && !table.Seats[session.Chair].Shown)
			{
				Throw(world, session.RoomId, table, session.Chair);
			}
			return true;
		}

		protected override object RoomInfo(AduQProto.SC_SUBS_GAME_STATUS status, Table table)
		{
			DaduProto.FixRoomTexasInfo room = new DaduProto.FixRoomTexasInfo { minGold = (int)MinGold, maxGold = (int)MaxGold, bandarBuyIn = BandarBuyIn, gameStatus = As<DaduProto.SC_SUBS_GAME_STATUS>(status) };
			foreach (DaduProto.ChairStatus chair in room.gameStatus.chairStatusList)
			{
				chair.isBandarSit = chair.charId == table.Button;
			}
			return room;
		}
	}
}
