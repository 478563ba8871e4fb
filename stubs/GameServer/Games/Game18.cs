// A stand-in for the game's server: Cash Cove (game "18"). Spins and free spins are drawn at random and pay nothing.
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
		/// <summary>The symbols by their row in the symbol table (enCashcove_Symbol, 11 rows), from "1".</summary>
		static readonly string[] Symbols = Enumerable.Range(1, 11).Select(i => i.ToString()).ToArray();
		/// <summary>Whether a spin is followed by free spins; a test may seed it.</summary>
		public System.Random Draws = new System.Random();

		public Game18() : base("18")
		{
			BalanceCmd = (int)command.SUBS_REFRESH_BALANCE;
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

		static SymbolInfo[] Draw()
		{
			return Enumerable.Range(0, 15).Select(i => new SymbolInfo { Symbol = Symbols[Random.Next(Symbols.Length)], posX = i % 5, posY = i / 5 }).ToArray();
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
						SymbolInfo[] grid = Draw();
						// One spin in twenty is followed by free spins.
						bool free = Draws.Next(20) == 0;
						if (free)
						{
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
						}
						BaseGameRecord baseGame = new BaseGameRecord { lb = Enumerable.Range(0, 3).Select(r => string.Join("-", grid.Where(s => s.posY == r).Select(s => s.Symbol))).ToArray(), wo = new string[0], bet = req.iBet, hsg = free };
						Records[periode] = new CashCoveProto.GameRecord { gi = Id, pe = periode.ToString(), tp = Now(), be = Json.Write(baseGame), ft = new string[0], go = new string[0], jn = "" };
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							iLineBolck = grid, iTotalWinScore = 0, autoTimes = CountAuto(seat, req.bIsAuto), iBet = req.iBet, periode = periode,
							curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(), bHaveSmallGame = free,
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
						iLineBolck = Draw(), iTotalWinScore = 0, curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft, iTimes = 1,
						curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = Now(),
					});
					return true;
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
