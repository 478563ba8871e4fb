// A stand-in for the game's server: live casino roulette (game "7"). Room 1 is the 24-ball table, room 2 the 36-ball one and room 3 the 50-ball one; a round draws one ball at random.
using System.Collections.Generic;
using System.Linq;
using RouletteProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: those of NumberGame, and 13 the statistics roads. On the 50-ball table the
	/// ball 50 plays as 0.
	/// </summary>
	public sealed class Game7 : NumberGame
	{
		/// <summary>The red numbers; the others are black (blue on the 50-ball table).</summary>
		static readonly int[] Red = { 1, 3, 5, 7, 9, 12, 14, 16, 18, 19, 21, 23, 25, 27, 30, 32, 34, 36 };
		static readonly int[] Red50 = { 1, 3, 5, 7, 9, 10, 12, 14, 16, 18, 21, 23, 25, 27, 29, 30, 32, 34, 36, 38, 41, 43, 45, 47, 49 };
		/// <summary>What each kind pays (enOddsType order) on the 24-, 36- and 50-ball tables; 0 where the table has none.</summary>
		static readonly float[][] Pays =
		{
			new float[] { 23, 1, 1, 1, 0, 2, 0, 3, 3 },
			new float[] { 35, 1, 1, 1, 2, 2, 0, 0, 0 },
			new float[] { 49, 0, 1, 1, 0, 0, 4, 3, 3 },
		};

		public Game7() : base("7")
		{
		}

		static int Table(string roomId)
		{
			return roomId == "1" ? 0 : roomId == "2" ? 1 : 2;
		}

		static int Size(string roomId)
		{
			return new[] { 24, 36, 50 }[Table(roomId)];
		}

		protected override int RoomType(string roomId)
		{
			return (int)ClientProto.enRoomType.enRoomType_24ball + Table(roomId);
		}

		protected override int[] Draw(string roomId)
		{
			return new[] { Random.Next(1, Size(roomId) + 1) };
		}

		protected override float Odds(string roomId, int betType)
		{
			float[] pays = Pays[Table(roomId)];
			return betType >= 0 && betType < pays.Length ? pays[betType] : 0;
		}

		protected override int Shown(int[] ball)
		{
			return ball[0];
		}

		protected override bool Wins(string roomId, oneBet bet, int[] ball)
		{
			int size = Size(roomId);
			int mid = size / 2;
			int n = size == 50 && ball[0] == 50 ? 0 : ball[0];
			int s = size == 50 && bet.betStart == 50 ? 0 : bet.betStart;
			switch ((enOddsType)bet.betType)
			{
				case enOddsType.enOdds_straightSingle:
					return n == s;
				case enOddsType.enOdds_redBlack:
					return IsRed(size, n) == IsRed(size, s);
				case enOddsType.enOdds_smallBig:
					return (n <= mid) == (s <= mid);
				case enOddsType.enOdds_evenOdd:
					return n % 2 == s % 2;
				case enOddsType.enOdds_dozen:
					return (n - 1) / 12 == (s - 1) / 12;
				case enOddsType.enOdds_2to1:
					return n % 3 == s % 3;
				case enOddsType.enOdds_head:
					return n / 10 == s / 10;
				case enOddsType.enOdds_bigEvenOdd:
					return n > mid && n % 2 == s % 2;
				case enOddsType.enOdds_smallEvenOdd:
					return n <= mid && n % 2 == s % 2;
			}
			return false;
		}

		static bool IsRed(int size, int n)
		{
			return (size == 50 ? Red50 : Red).Contains(n);
		}

		historyBallLists Roads(string roomId)
		{
			int size = Size(roomId);
			List<int> balls = TableOf(roomId).Draws.Select(d => d[0]).ToList();
			return Roads(balls, b => b % 2 == 0, b => (size == 50 && b == 50 ? 0 : b) > size / 2);
		}

		protected override object RoomPrivate(World world, Session session)
		{
			SC_SUBS_GAME_STATUS status = Status(world, session);
			status.lastResult = Of(session).LastResult as SC_SUBS_GAME_RESULET;
			status.bigBallList = Roads(session.RoomId);
			return new PveRoomRouletteInfo
			{
				blindMin = MinGold, blindMax = MaxGold, blindShow = Chips, odds = OddsList(session.RoomId, Pays[0].Length),
				blindMinLists = Limits(Pays[0].Length, MinGold), blindMaxLists = Limits(Pays[0].Length, MaxGold), gameStatus = status,
			};
		}

		protected override object ResultOf(string roomId, int[] ball, ResultPlayer player, WinBet[] wins, int logicSeq)
		{
			return new SC_SUBS_GAME_RESULET { ball = ball[0], nowPlayer = player, winBet = wins, bigBallList = Roads(roomId), logicSeq = logicSeq };
		}

		protected override bool Query(World world, Session session, int subcmd)
		{
			if (subcmd != (int)command.SUBS_QUERY_HISTORY)
			{
				return false;
			}
			Reply(session, subcmd, new SC_SUBS_QUERY_HISTORY { bigBallList = Roads(session.RoomId) });
			return true;
		}
	}
}
