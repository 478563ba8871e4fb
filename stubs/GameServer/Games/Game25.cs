// A stand-in for the game's server: Nostrum Gems (game "25"). Spins are drawn at random with the multiple 1; each of the five lines showing three alike (Slot.Wins) pays its gem's odds (five times the gem's number, the odds the table sends) times the bet. The stop button is answered at once.
using System.Linq;
using NostrumProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 spin, 19 stop the reels; and the shared ones of Slot.
	/// </summary>
	public sealed class Game25 : Slot
	{
		/// <summary>Three reels of three rows; the symbols are 1 to 5.</summary>
		const int Symbols = 5;

		public Game25() : base("25")
		{
		}

		/// <summary>The five lines of the three by three board, each a row for each reel: the middle, top and bottom rows and the two diagonals.</summary>
		static readonly int[][] Rows = { new[] { 1, 1, 1 }, new[] { 0, 0, 0 }, new[] { 2, 2, 2 }, new[] { 0, 1, 2 }, new[] { 2, 1, 0 } };

		static LineBase[] Lines()
		{
			return Rows.Select((r, i) => new LineBase { lineNum = i + 1, lineDetail = r.Select((c, reel) => new LinePoint { reel = reel, Column = c }).ToArray() }).ToArray();
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = NextPeriode(), logicSeq = session.LogicSeq, roomType = RoomType, betCnt = Of(session).Bet, betArry = BetSteps,
				gameOddsList = Enumerable.Range(1, Symbols).Select(t => new SuperDragonProto.GameOddsUnit { type = t, odds = t * 5 }).ToArray(),
				lineInfo = Lines(),
			};
		}

		protected override bool Round(World world, Session session, Seat seat, int subcmd, string payload)
		{
			if (subcmd == Spin)
			{
				SuperDragonProto.CS_SUBS_GAME_START req = Read<SuperDragonProto.CS_SUBS_GAME_START>(payload);
				seat.Bet = req.iBet;
				if (!Bet(world, session, (long)req.iBet * RoomType / 10))
				{
					return false;
				}
				long periode = NextPeriode();
				int[][] rows = Board(3, 3, 1, Symbols);
				SuperDragonProto.SymbolList[] board = rows.Select(r => new SuperDragonProto.SymbolList { Symbol = r }).ToArray();
				// No gem is 0, so 0 stands for no wild. A line's win is in coins: the bet is in tenths of a coin. The record page reads a line's win in hundredths of a coin.
				PayLineData[] wins = Wins(rows, Rows, 0, (symbol, count) => symbol * 5).Select(w => new PayLineData { iLineNum = w.Line, winScore = (long)w.Odds * req.iBet / 10 }).ToArray();
				long won = wins.Sum(w => w.winScore) * (int)enMultipleType.enMultiple_1;
				Win(world, session, won * RoomType);
				BaseGameRecord baseGame = new BaseGameRecord { lb = Enumerable.Range(0, 3).Select(reel => string.Join("-", board.Select(row => row.Symbol[reel]))).ToArray(), wo = wins.Select(w => new PayLineData { iLineNum = w.iLineNum, winScore = w.winScore * 100 }).ToArray(), te = 1, bet = req.iBet };
				Records[periode] = new SuperDragonProto.GameRecord { gi = Id, pe = periode.ToString(), ee = Now(), we = (int)won, tp = Now(), be = Json.Write(baseGame) };
				Reply(session, subcmd, new SC_SUBS_GAME_START { iLineBolck = board, winPayLineInfo = wins, iTotalWinScore = won, iBet = req.iBet, periode = periode, multipleType = enMultipleType.enMultiple_1, logicSeq = session.NextLogicSeq() });
				return true;
			}
			if (subcmd == (int)command.SUBS_HOLD_REEL)
			{
				Reply(session, subcmd, new SuperDragonProto.SC_SUBS_HOLD_REEL { haveHoldReel = new[] { 0, 1, 2 }, logicSeq = session.NextLogicSeq() });
				return true;
			}
			return false;
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SuperDragonProto.SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as SuperDragonProto.GameRecord } };
		}
	}
}
