// A stand-in for the game's server: SICBO (game "13"), a table of bets on three dice thrown at random each round.
using System.Linq;
using SICBOProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: those of NumberGame, 13 the big/small and odd/even roads of the sums, 16 the
	/// dice of the last rounds, and 17 the bet error. The bet kinds follow enOddsType; on a triple
	/// big/small and odd/even lose, the sums still win (EAT_EXCEPT_NUMBER_DICE).
	/// </summary>
	public sealed class Game13 : DiceGame
	{
		public Game13() : base("13", new float[] { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 })
		{
			BetError = (int)command.SUBS_BET_ERROR;
		}

		protected override int RoomType(string roomId)
		{
			return 4;
		}

		protected override bool Wins(string roomId, RouletteProto.oneBet bet, int[] ball)
		{
			int start = bet.betStart;
			int sum = ball.Sum();
			bool triple = ball.Distinct().Count() == 1;
			switch ((enOddsType)bet.betType)
			{
				case enOddsType.enOdds_1In6:
					return ball.Contains(start);
				case enOddsType.enOdds_3sameIn1:
					return triple;
				case enOddsType.enOdds_3sameIn6:
					return triple && ball[0] == start;
				case enOddsType.enOdds_2In15:
					return ball.Contains(start / 10) && ball.Contains(start % 10) && start / 10 != start % 10;
				case enOddsType.enOdds_BigSmall:
					return !triple && sum >= 4 && sum <= 17 && (sum <= 10) == (start <= 10);
				case enOddsType.enOdds_OddEven:
					return !triple && sum % 2 == start % 2;
				case enOddsType.enOdds_2sameIn6:
					return ball.Count(b => b == start) >= 2;
			}
			return bet.betType >= (int)enOddsType.enOdds_4 && bet.betType <= (int)enOddsType.enOdds_17 && sum == start;
		}

		historyBallLists Roads(string roomId)
		{
			return As<historyBallLists>(Roads(TableOf(roomId).Draws.Select(d => d.Sum()).ToList(), b => b % 2 == 0, b => b >= 11));
		}

		protected override object RoomPrivate(World world, Session session)
		{
			SC_SUBS_GAME_STATUS status = As<SC_SUBS_GAME_STATUS>(Status(world, session));
			status.lastResult = Of(session).LastResult as SC_SUBS_GAME_RESULET;
			status.leopardType = enLeopardDealerType.EAT_EXCEPT_NUMBER_DICE;
			return new PveRoomSICBOInfo
			{
				blindMin = (int)MinGold, blindMax = (int)MaxGold, blindShow = Chips.Select(c => (int)c).ToArray(), odds = Pays.Select(p => (int)p).ToArray(),
				blindMinLists = Enumerable.Repeat((int)MinGold, Pays.Length).ToArray(), blindMaxLists = Enumerable.Repeat((int)MaxGold, Pays.Length).ToArray(), gameStatus = status,
			};
		}

		protected override object ResultOf(string roomId, int[] ball, RouletteProto.ResultPlayer player, RouletteProto.WinBet[] wins, int logicSeq)
		{
			return new SC_SUBS_GAME_RESULET { ball = ball.ToArray(), nowPlayer = As<ResultPlayer>(player), winBet = wins.Select(w => As<WinBet>(w)).ToArray(), logicSeq = logicSeq };
		}

		protected override bool Query(World world, Session session, int subcmd)
		{
			if (subcmd == (int)command.SUBS_QUERY_HISTORY)
			{
				Reply(session, subcmd, new SC_SUBS_QUERY_HISTORY { bigBallList = Roads(session.RoomId) });
				return true;
			}
			if (subcmd == (int)command.SUBS_QUERY_BALL_HISTORY)
			{
				Table table = TableOf(session.RoomId);
				int first = table.Periode - table.Draws.Count + (table.State == Result ? 1 : 0);
				Reply(session, subcmd, new SC_SUBS_QUERY_BALL_HISTORY { his = table.Draws.Select((d, i) => new BallHistory { periode = first + i, ball = d.ToArray() }).ToArray() });
				return true;
			}
			return false;
		}
	}
}
