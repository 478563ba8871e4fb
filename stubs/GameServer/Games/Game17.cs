// A stand-in for the game's server: Five Dragons (game "17"). Spins, free spins and the dragon turn-over are drawn at random; a spin pays each of its 30 lines that shows three or more of a symbol from the first reel (the wild, "13", standing for any but the scatter) its odds times the bet, and the win may be gambled; a turn-over pays when three cards show the same dragon, and the gamble pays a right guess of the card's colour or suit.
using System;
using System.Collections.Generic;
using System.Linq;
using Dragons5Proto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 spin, 2 free spin, 3 jackpot pool, 4 turn-over start, 5 turn a card, 6
	/// choose the dragon, 12 gamble start, 13 gamble guess, 14 gamble collect, 19 skip; and the
	/// shared ones of Slot.
	/// </summary>
	public sealed class Game17 : Slot
	{
		const int Lines = 30;
		const int FreeSpins = 5;
		/// <summary>The symbols are their rows in the symbol table (enDragon_SymbolNew, 13 rows), from 1; the last is the wild.</summary>
		const int Wild = 13;
		/// <summary>The pay lines 1 to 30: each reel's row, counted from the bottom (as the client's UIGame17NewConfig._PAY_LINE_30_).</summary>
		static readonly int[][] PayLines =
		{
			new[] { 1, 1, 1, 1, 1 }, new[] { 2, 2, 2, 2, 2 }, new[] { 0, 0, 0, 0, 0 }, new[] { 2, 1, 0, 1, 2 }, new[] { 0, 1, 2, 1, 0 },
			new[] { 2, 2, 1, 0, 0 }, new[] { 0, 0, 1, 2, 2 }, new[] { 1, 2, 1, 0, 1 }, new[] { 1, 0, 1, 2, 1 }, new[] { 2, 1, 1, 1, 0 },
			new[] { 0, 1, 1, 1, 2 }, new[] { 1, 2, 2, 1, 0 }, new[] { 1, 0, 0, 1, 2 }, new[] { 1, 1, 2, 1, 0 }, new[] { 1, 1, 0, 1, 2 },
			new[] { 2, 2, 1, 0, 1 }, new[] { 0, 0, 1, 2, 1 }, new[] { 1, 2, 1, 0, 0 }, new[] { 1, 0, 1, 2, 2 }, new[] { 2, 2, 2, 1, 0 },
			new[] { 0, 0, 0, 1, 2 }, new[] { 2, 1, 0, 0, 0 }, new[] { 0, 1, 2, 2, 2 }, new[] { 2, 1, 2, 1, 2 }, new[] { 0, 1, 0, 1, 0 },
			new[] { 2, 1, 1, 1, 2 }, new[] { 0, 1, 1, 1, 0 }, new[] { 1, 2, 2, 2, 1 }, new[] { 1, 0, 0, 0, 1 }, new[] { 2, 1, 2, 1, 0 },
		};
		/// <summary>A line's odds for three, four and five of a symbol, by symbol from "1"; the scatter pays no line.</summary>
		static readonly int[][] Odds =
		{
			new[] { 20, 50, 200 }, new[] { 15, 40, 150 }, new[] { 10, 30, 100 }, new[] { 10, 25, 80 }, new[] { 5, 20, 60 }, new[] { 5, 15, 50 }, new[] { 5, 10, 40 },
			new[] { 3, 10, 30 }, new[] { 3, 8, 25 }, new[] { 2, 5, 20 }, new[] { 2, 5, 15 }, new[] { 0, 0, 0 }, new[] { 20, 50, 200 },
		};

		long grand = 500000, major = 50000, minor = 5000, mini = 500;
		int[] dragonSeq;
		readonly List<int> turned = new List<int>();
		readonly List<int> cardHistory = new List<int>();
		/// <summary>Whether the win is staked in the gamble, to be paid when the gamble ends.</summary>
		bool gambling;

		public Game17() : base("17")
		{
		}

		public override object SlotInfo(World world)
		{
			return new ClientProto.Dragon5SoltInfo { grandJackpot = grand, majorJackPot = major };
		}

		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_ROOMLIST list = new SC_SUBS_QUERY_ROOMLIST();
			// The room type travels as type * 1000 + jackpot.
			list.roomType = roomType == 0 ? RoomType * 1000 + 1 : roomType;
			list.roomTypeList = new[] { RoomType };
			list.jackpotRoomType = new[] { new RoomTyJackPot { roomType = RoomType, jackpotList = new[] { 1 } } };
			list.roomList = Rooms(world).Select(r => new RoomUnit { roomId = r.roomId, playerName = r.playerName, bIsCanPlay = r.bIsCanPlay, MinorScore = minor, MiniScore = mini }).ToArray();
			list.showJetton = session.Account.Balance;
			list.GrandScore = grand;
			list.MajorScore = major;
			list.willShowMessage = "";
			Reply(session, RoomList, list);
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = NextPeriode(), gameStatus = enGameState.enGameState_In_CommonGame, logicSeq = session.LogicSeq,
				playerState = (int)enPlayerState.enPlayerState_Sit, betCnt = Of(session).Bet, lineCnt = Lines, roomType = RoomType,
				betArry = BetSteps, curTimestamp = Now(), bOpenGamble = true,
				GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
			};
		}

		SymbolList[] Draw()
		{
			return Board(3, 5, 1, Wild).Select((symbols, row) => new SymbolList { row = row, Symbol = symbols.Select(c => c.ToString()).ToArray() }).ToArray();
		}

		/// <summary>The lines a grid wins (Slot.Wins), the wild standing for any symbol.</summary>
		static PayLineData[] Pay(SymbolList[] grid)
		{
			int[][] board = grid.Select(l => l.Symbol.Select(int.Parse).ToArray()).ToArray();
			return Wins(board, PayLines.Select(l => l.Select(row => 2 - row).ToArray()).ToArray(), Wild, (symbol, count) => Odds[symbol - 1][count - 3])
				.Select(w => new PayLineData { iLineNum = w.Line, WinSymbol = w.Symbol.ToString(), winScore = w.Odds, WildCnt = w.Cells.Count(c => board[c[1]][c[0]] == Wild), SelectMultiplier = 1 }).ToArray();
		}

		/// <summary>What the lines won pay at that bet (tenths of a coin per line).</summary>
		long Paid(PayLineData[] wins, int bet)
		{
			return wins.Sum(w => w.winScore * w.SelectMultiplier) * bet * RoomType / 10;
		}

		protected override bool Round(World world, Session session, Seat seat, int subcmd, string payload)
		{
			switch (subcmd)
			{
				case Spin:
					{
						CS_SUBS_GAME_START req = Read<CS_SUBS_GAME_START>(payload);
						seat.Bet = req.iBet;
						if (!Bet(world, session, (long)req.iBet * Math.Max(1, req.LineCount) * RoomType / 10))
						{
							return false;
						}
						long periode = NextPeriode();
						SymbolList[] grid = Draw();
						PayLineData[] wins = Pay(grid);
						seat.Gamble = Paid(wins, req.iBet);
						Win(world, session, seat.Gamble);
						// One spin in twenty is followed by free spins, one in fifty by the turn-over.
						bool free = Draws.Next(20) == 0;
						bool jackpot = !free && Draws.Next(50) == 0;
						if (free)
						{
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
							seat.FreeWin = 0;
						}
						Records[periode] = Record(periode, req.iBet, grid, free, jackpot, seat.Gamble);
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							iLineBolck = grid, winPayLineInfo = wins, iTotalWinScore = seat.Gamble, autoTimes = CountAuto(seat, req.bIsAuto), iBet = req.iBet, iLineCnt = Math.Max(1, req.LineCount),
							periode = periode, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
							bHaveJackPot = jackpot, bHaveSmallGame = free, bOpenGamble = seat.Gamble > 0,
							GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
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
						SymbolList[] grid = Draw();
						PayLineData[] wins = Pay(grid);
						long won = Paid(wins, seat.Bet);
						Win(world, session, won);
						seat.FreeWin += won;
						Reply(session, subcmd, new SC_SUBS_GAME_SMALLGAME_START
						{
							iLineBolck = grid, winPayLineInfo = wins, iTotalWinScore = seat.FreeWin, curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft,
							RedEnvelopeTimes = 1, PayLineNum = Lines, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
							GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
						});
						return true;
					}
				case (int)command.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
					Reply(session, subcmd, new SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON
					{
						SelectWildName = Read<CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(payload).SelectWildName, PayLineNum = Lines, iBet = seat.Bet,
						curFreeTimes = seat.FreeTotal - seat.FreeLeft, curTotalFreeTimes = seat.FreeTotal, logicSeq = session.NextLogicSeq(),
						GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
					});
					return true;
				case (int)command.SUBS_UPDATE_JACKPOT_POOL:
					Reply(session, subcmd, new SC_SUBS_UPDATE_JACKPOT_POOL { GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini, logicSeq = session.NextLogicSeq() });
					return true;
				case (int)command.SUBS_GAME_START_JACKPOT:
					// Twelve cards, three of each of the four jackpots in a random order.
					dragonSeq = Enumerable.Range(0, 12).Select(i => i / 3 + 1).OrderBy(i => Draws.Next()).ToArray();
					turned.Clear();
					Reply(session, subcmd, new SC_SUBS_GAME_START_JACKPOT { showDragonSeq = dragonSeq, logicSeq = session.NextLogicSeq() });
					return true;
				case (int)command.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
					{
						CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON req = Read<CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(payload);
						if (dragonSeq == null || req.dragonSeqIndex < 1 || req.dragonSeqIndex > dragonSeq.Length)
						{
							return false;
						}
						int dragon = dragonSeq[req.dragonSeqIndex - 1];
						turned.Add(dragon);
						bool award = turned.Count(d => d == dragon) == 3;
						long score = award ? new[] { grand, major, minor, mini }[dragon - 1] : 0;
						Win(world, session, score);
						Reply(session, subcmd, new SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON
						{
							posX = req.posX, dragonSeqIndex = req.dragonSeqIndex, dragon = dragon, bAward = award, JackPotDragon = award ? dragon : 0,
							totalWin = score, jackPotScore = score, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(),
						});
						return true;
					}
				case (int)command.SUBS_GAMBLE_SELECT_START:
					// The spin's win, paid with it, is staked again.
					if (gambling || seat.Gamble <= 0 || !Bet(world, session, seat.Gamble))
					{
						return false;
					}
					gambling = true;
					Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = seat.Gamble, cardHistory = cardHistory.ToArray(), logicSeq = session.NextLogicSeq() });
					return true;
				case (int)command.SUBS_GAMBLE_SELECT:
					{
						if (!gambling || seat.Gamble <= 0)
						{
							return false;
						}
						int guess = Read<CS_SUBS_GAMBLE_SELECT>(payload).selectNextCardSuit;
						int suit = Draws.Next(1, 5);
						bool red = suit == (int)enCardSelect.enCardSelect_FANGKUAI || suit == (int)enCardSelect.enCardSelect_HONGXIN;
						// A suit pays four times, a colour twice.
						if (guess == suit) seat.Gamble *= 4;
						else if (guess == (int)(red ? enCardSelect.enCardSelect_RED : enCardSelect.enCardSelect_BLACK)) seat.Gamble *= 2;
						else seat.Gamble = 0;
						cardHistory.Add(suit);
						Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT { selectNextCardSuit = suit, cardValue = (suit - 1) * 16 + Draws.Next(1, 14), GambleAmount = seat.Gamble, cardHistory = cardHistory.ToArray(), logicSeq = session.NextLogicSeq() });
						return true;
					}
				case (int)command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
					if (!gambling)
					{
						return false;
					}
					gambling = false;
					Win(world, session, seat.Gamble);
					seat.Gamble = 0;
					Reply(session, subcmd, new object());
					return true;
				case (int)command.SUBS_STOP_SHOWRESULT:
					ToRoom(world, session, subcmd, new object());
					return true;
			}
			return false;
		}

		static Dragons5Proto.GameRecord Record(long periode, int bet, SymbolList[] grid, bool free, bool jackpot, long won)
		{
			BaseGameRecord baseGame = new BaseGameRecord { lb = grid.Select(l => string.Join("-", l.Symbol)).ToArray(), wo = new string[0], te = won, bet = bet, pm = Lines, hsg = free, hj = jackpot };
			return new Dragons5Proto.GameRecord { gi = "17", pe = periode.ToString(), we = won, tp = Now(), be = Json.Write(baseGame), ft = new string[0], go = new string[0], jn = "" };
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as Dragons5Proto.GameRecord } };
		}
	}
}
