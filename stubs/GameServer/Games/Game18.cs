// A stand-in for the game's server: Cash Cove (game "18"). Spins and free spins are drawn at random and pay their ways (Slot.Wins): a symbol of the first reel on three reels or more in a row, the wind standing for any, pays its odds for each way, at a hundredth of the bet (in tenths of a coin) for each odds, as the client reckons a way's win.
using System;
using System.Linq;
using CashCoveProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 spin, 2 free spin, 18 skip; the balance is 17 and the record page's detail
	/// 19 here; and the shared ones of Slot.
	/// </summary>
	public sealed class Game18 : Slot
	{
		const int FreeSpins = 5;
		/// <summary>The symbols are their rows in the symbol table (enCashcove_Symbol, 11 rows), from 1; the last, the wind, is the wild.</summary>
		const int Wind = 11;
		/// <summary>A way's odds for three, four and five reels, by symbol from 1 (four fish, the scatter, A, K, Q, J, 10); the scatter pays no way.</summary>
		static readonly int[][] Odds =
		{
			new[] { 100, 300, 1000 }, new[] { 80, 200, 800 }, new[] { 60, 150, 600 }, new[] { 50, 120, 500 }, new[] { 0, 0, 0 },
			new[] { 30, 80, 200 }, new[] { 20, 60, 150 }, new[] { 20, 50, 120 }, new[] { 10, 40, 100 }, new[] { 10, 30, 80 },
		};

		public Game18() : base("18")
		{
			BalanceCmd = (int)command.SUBS_REFRESH_BALANCE;
			// The client reckons the bet as a whole multiple of its bet multiple, 10 coins (100 tenths).
			BetSteps = new[] { 100, 200, 500, 1000 };
		}

		protected override int DetailCmd
		{
			get { return (int)command.SUBS_QUERY_ROOM_HISTROY_DETAIL; }
		}

		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_ROOMLIST list = new SC_SUBS_QUERY_ROOMLIST();
			list.roomType = roomType == 0 ? RoomType : roomType;
			list.roomTypeList = new[] { RoomType };
			list.jackpotRoomType = new[] { new RoomTyJackPot { roomType = RoomType, jackpotList = new[] { 1 } } };
			list.roomList = Rooms(world);
			list.showJetton = session.Account.Balance;
			list.willShowMessage = "";
			Reply(session, RoomList, list);
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = NextPeriode(), gameStatus = enGameState.enGameState_In_CommonGame, logicSeq = session.LogicSeq,
				playerState = (int)enPlayerState.enPlayerState_Sit, betCnt = Of(session).Bet, roomType = RoomType, betArry = BetSteps,
				curTimestamp = Now(), curJetton = session.Account.Balance,
			};
		}

		/// <summary>A board of five reels of three, and the ways it wins, each with the cells that the client lights.</summary>
		SymbolInfo[] Draw(out winPayLine[] ways)
		{
			int[][] board = Board(3, 5, 1, Wind);
			Func<int, int, SymbolInfo> cell = (reel, row) => new SymbolInfo { Symbol = board[row][reel].ToString(), posX = reel, posY = row };
			ways = Wins(board, null, Wind, (symbol, reels) => Odds[symbol - 1][reels - 3]).Select(w => new winPayLine { symbolList = w.Cells.Select(c => cell(c[0], c[1])).ToArray(), winScore = w.Odds }).ToArray();
			return Enumerable.Range(0, 15).Select(i => cell(i % 5, i / 5)).ToArray();
		}

		/// <summary>What the ways pay at that bet (tenths of a coin).</summary>
		long Paid(winPayLine[] ways, int bet)
		{
			return ways.Sum(w => (long)w.winScore) * bet * RoomType / 100;
		}

		protected override bool Round(World world, Session session, Seat seat, int subcmd, string payload)
		{
			switch (subcmd)
			{
				case Spin:
					{
						SuperDragonProto.CS_SUBS_GAME_START req = Read<SuperDragonProto.CS_SUBS_GAME_START>(payload);
						seat.Bet = req.iBet;
						if (!Bet(world, session, (long)req.iBet * RoomType / 10))
						{
							return false;
						}
						long periode = NextPeriode();
						// One spin in twenty is followed by free spins.
						bool free = Draws.Next(20) == 0;
						SymbolInfo[] grid = Draw(out winPayLine[] ways);
						long won = Paid(ways, req.iBet);
						Win(world, session, won);
						if (free)
						{
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
							seat.FreeWin = 0;
						}
						BaseGameRecord baseGame = new BaseGameRecord { lb = Enumerable.Range(0, 3).Select(r => string.Join("-", grid.Where(s => s.posY == r).Select(s => s.Symbol))).ToArray(), wo = ways.Select(Json.Write).ToArray(), te = won, bet = req.iBet, hsg = free };
						Records[periode] = new CashCoveProto.GameRecord { gi = Id, pe = periode.ToString(), we = won, tp = Now(), be = Json.Write(baseGame), ft = new string[0], go = new string[0], jn = "" };
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							iLineBolck = grid, winPayLineInfo = ways, iTotalWinScore = won, autoTimes = CountAuto(seat, req.bIsAuto), iBet = req.iBet, periode = periode,
							curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(), bHaveSmallGame = free,
						});
						return true;
					}
				case FreeSpin:
					{
						if (seat.FreeLeft <= 0)
						{
							return false;
						}
						seat.FreeLeft--;
						SymbolInfo[] grid = Draw(out winPayLine[] ways);
						long won = Paid(ways, seat.Bet);
						Win(world, session, won);
						seat.FreeWin += won;
						Reply(session, subcmd, new SC_SUBS_GAME_SMALLGAME_START
						{
							iLineBolck = grid, winPayLineInfo = ways, iTotalWinScore = seat.FreeWin, curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft, iTimes = 1,
							curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
						});
						return true;
					}
				case (int)command.SUBS_STOP_SHOWRESULT:
					ToRoom(world, session, subcmd, new object());
					return true;
			}
			return false;
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = DetailCmd, body = new SC_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as CashCoveProto.GameRecord } };
		}
	}
}
