// A stand-in for the game's server: OGLOK (game "12"), a table of bets on three dice thrown at random each round.
using System.Linq;
using OGLOKProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: those of NumberGame, and 13 the dice of the last rounds. The bet kinds follow
	/// enOddsType: a face, any triple, a given triple, a given double, three faces of four
	/// (betStart holds the four as digits) and two different faces (two digits).
	/// </summary>
	public sealed class Game12 : DiceGame
	{
		public Game12() : base("12", new float[] { 1, 30, 180, 10, 7, 5 })
		{
		}

		protected override int RoomType(string roomId)
		{
			return 5;
		}

		protected override bool Wins(string roomId, RouletteProto.oneBet bet, int[] ball)
		{
			int face = bet.betStart;
			bool triple = ball.Distinct().Count() == 1;
			switch ((enOddsType)bet.betType)
			{
				case enOddsType.enOdds_1In6:
					return ball.Contains(face);
				case enOddsType.enOdds_3sameIn1:
					return triple;
				case enOddsType.enOdds_3sameIn6:
					return triple && ball[0] == face;
				case enOddsType.enOdds_2sameIn6:
					return ball.Count(b => b == face) >= 2;
				case enOddsType.enOdds_3In4:
					string four = face.ToString();
					return ball.Distinct().Count() == 3 && ball.All(b => four.Contains((char)('0' + b)));
				case enOddsType.enOdds_2In15:
					return ball.Contains(face / 10) && ball.Contains(face % 10) && face / 10 != face % 10;
			}
			return false;
		}

		protected override object RoomPrivate(World world, Session session)
		{
			SC_SUBS_GAME_STATUS status = As<SC_SUBS_GAME_STATUS>(Status(world, session));
			status.lastResult = Of(session).LastResult as SC_SUBS_GAME_RESULET;
			return new PveRoomOGLOKInfo
			{
				blindMin = MinGold, blindMax = MaxGold, blindShow = Chips, odds = OddsList(session.RoomId, Pays.Length),
				blindMinLists = Limits(Pays.Length, MinGold), blindMaxLists = Limits(Pays.Length, MaxGold), gameStatus = status,
			};
		}

		protected override object ResultOf(string roomId, int[] ball, RouletteProto.ResultPlayer player, RouletteProto.WinBet[] wins, int logicSeq)
		{
			return new SC_SUBS_GAME_RESULET { ball = ball.ToArray(), nowPlayer = As<ResultPlayer>(player), winBet = wins.Select(w => As<WinBet>(w)).ToArray(), logicSeq = logicSeq };
		}

		protected override bool Query(World world, Session session, int subcmd)
		{
			if (subcmd != (int)command.SUBS_QUERY_BALL_LIST)
			{
				return false;
			}
			Reply(session, subcmd, new SC_SUBS_QUERY_BALL_LIST { his = TableOf(session.RoomId).Draws.Select(d => new BallHistory { ball = d.ToArray() }).ToArray() });
			return true;
		}
	}
}
