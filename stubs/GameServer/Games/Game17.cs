// A stand-in for the game's server: Five Dragons (game "17"). Spins, free spins and the dragon turn-over are drawn at random; spins pay nothing, a turn-over pays when three cards show the same dragon, and the gamble pays a right guess of the card's colour or suit.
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
		/// <summary>The symbols by their row in the symbol table (enDragon_SymbolNew, 13 rows), from "1".</summary>
		static readonly string[] Symbols = Enumerable.Range(1, 13).Select(i => i.ToString()).ToArray();

		long grand = 500000, major = 50000, minor = 5000, mini = 500;
		int[] dragonSeq;
		readonly List<int> turned = new List<int>();
		readonly List<int> cardHistory = new List<int>();
		/// <summary>The spins' and the gamble's draws; a test may seed it.</summary>
		public Random Draws = new Random();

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
			return Enumerable.Range(0, 3).Select(row => new SymbolList { row = row, Symbol = Enumerable.Range(0, 5).Select(c => Symbols[Draws.Next(Symbols.Length)]).ToArray() }).ToArray();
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
						// One spin in twenty is followed by free spins, one in fifty by the turn-over.
						bool free = Draws.Next(20) == 0;
						bool jackpot = !free && Draws.Next(50) == 0;
						if (free)
						{
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
							seat.FreeWin = 0;
						}
						Records[periode] = Record(periode, req.iBet, grid, free, jackpot);
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							iLineBolck = grid, iTotalWinScore = 0, autoTimes = CountAuto(seat, req.bIsAuto), iBet = req.iBet, iLineCnt = Math.Max(1, req.LineCount),
							periode = periode, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
							bHaveJackPot = jackpot, bHaveSmallGame = free, bOpenGamble = false,
							GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
						});
						return true;
					}
				case FreeSpin:
					if (seat.FreeLeft <= 0)
					{
						return false;
					}
					seat.FreeLeft--;
					Reply(session, subcmd, new SC_SUBS_GAME_SMALLGAME_START
					{
						iLineBolck = Draw(), iTotalWinScore = seat.FreeWin, curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft,
						RedEnvelopeTimes = 1, PayLineNum = Lines, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
						GrandScore = grand, MajorScore = major, MinorScore = minor, MiniScore = mini,
					});
					return true;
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
					Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = seat.Gamble, cardHistory = cardHistory.ToArray(), logicSeq = session.NextLogicSeq() });
					return true;
				case (int)command.SUBS_GAMBLE_SELECT:
					{
						int guess = Read<CS_SUBS_GAMBLE_SELECT>(payload).selectNextCardSuit;
						int suit = Draws.Next(1, 5);
						bool red = suit == (int)enCardSelect.enCardSelect_FANGKUAI || suit == (int)enCardSelect.enCardSelect_HONGXIN;
						// A suit pays four times, a colour twice.
						if (guess == suit) seat.Gamble *= 4;
						else if (guess == (int)(red ? enCardSelect.enCardSelect_RED : enCardSelect.enCardSelect_BLACK)) seat.Gamble *= 2;
						else seat.Gamble = 0;
						cardHistory.Add(suit);
						Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT { selectNextCardSuit = suit, cardValue = Draws.Next(1, 14), GambleAmount = seat.Gamble, cardHistory = cardHistory.ToArray(), logicSeq = session.NextLogicSeq() });
						return true;
					}
				case (int)command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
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

		static Dragons5Proto.GameRecord Record(long periode, int bet, SymbolList[] grid, bool free, bool jackpot)
		{
			BaseGameRecord baseGame = new BaseGameRecord { lb = grid.Select(l => string.Join("-", l.Symbol)).ToArray(), wo = new string[0], te = 0, bet = bet, pm = Lines, hsg = free, hj = jackpot };
			return new Dragons5Proto.GameRecord { gi = "17", pe = periode.ToString(), we = 0, tp = Now(), be = Json.Write(baseGame), ft = new string[0], go = new string[0], jn = "" };
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as Dragons5Proto.GameRecord } };
		}
	}
}
