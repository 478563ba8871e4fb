// A stand-in for the game's server: the table of Super Dragon (19) and Super Dragon Deluxe (20). The deluxe protocol mirrors SuperDragonProto type for type (the same JSON), so both are answered with SuperDragonProto's classes. Spins are drawn at random and pay their middle row, the line the client lights: three alike pay their dragon's win type (three gold, the deluxe's, the gold type), three dragons with a gold the gold-and-any type and any other three dragons the any type, each its odds times the bet. A reel the player stops is held until the spin's end.
using System.Collections.Generic;
using System.Linq;
using SuperDragonProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 spin, 19 stop (hold) a reel; and the shared ones of Slot.
	/// </summary>
	public abstract class SuperDragonTable : Slot
	{
		/// <summary>The reel symbols: 0 is an empty cell, the dragons follow (the game's enDragon).</summary>
		readonly int symbols;
		/// <summary>The game's win types (enWinSuperDragonType or its deluxe twin); each but the first has its odds.</summary>
		readonly int winTypes;
		readonly List<int> held = new List<int>();
		/// <summary>The odds of the win types from 1: three blue, black or red, any three dragons, and the deluxe's three gold and gold with any.</summary>
		static readonly int[] Odds = { 50, 20, 10, 2, 100, 5 };
		const int Gold = (int)SuperDragonDeluxeProto.enDragon.enDragon_GOLD;

		protected SuperDragonTable(string id, int symbols, System.Type winType) : base(id)
		{
			this.symbols = symbols;
			winTypes = System.Enum.GetNames(winType).Length;
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = (int)NextPeriode(), gameStatus = enGameState.enGameState_In_CommonGame, logicSeq = session.LogicSeq,
				playerState = (int)enPlayerState.enPlayerState_Sit, betCnt = Of(session).Bet, roomType = RoomType, betArry = BetSteps,
				curTimestamp = (int)Now(), haveHoldReelList = held.ToArray(),
				gameOddsList = Enumerable.Range(1, winTypes - 1).Select(t => new GameOddsUnit { type = t, odds = Odds[t - 1] }).ToArray(),
			};
		}

		protected override bool Round(World world, Session session, Seat seat, int subcmd, string payload)
		{
			if (subcmd == Spin)
			{
				CS_SUBS_GAME_START req = Read<CS_SUBS_GAME_START>(payload);
				seat.Bet = req.iBet;
				if (!Bet(world, session, (long)req.iBet * RoomType / 10))
				{
					return false;
				}
				held.Clear();
				long periode = NextPeriode();
				SymbolList[] grid = Board(3, 3, 0, symbols - 1).Select(row => new SymbolList { Symbol = row }).ToArray();
				int[] line = grid[1].Symbol;
				int winType = line.Contains(0) ? 0 : line.Distinct().Count() == 1 ? (line[0] == Gold ? 5 : line[0]) : line.Contains(Gold) ? 6 : 4;
				// The win is paid in coins and sent in hundredths.
				long won = winType == 0 ? 0 : (long)Odds[winType - 1] * req.iBet * RoomType / 10;
				Win(world, session, won);
				BaseGameRecord baseGame = new BaseGameRecord { lb = grid.Select(l => string.Join("-", l.Symbol)).ToArray(), wo = new string[0], te = (int)won, bet = req.iBet };
				Records[periode] = new SuperDragonProto.GameRecord { gi = Id, pe = periode.ToString(), ee = (int)Now(), we = (int)won, tp = Now(), be = Json.Write(baseGame) };
				Reply(session, subcmd, new SC_SUBS_GAME_START
				{
					iLineBolck = grid, winPayLineInfo = grid[1].Symbol, iTotalWinScore = won * 100, autoTimes = CountAuto(seat, req.bIsAuto), iBet = req.iBet,
					periode = periode, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(), timestamp = (int)Now(), winType = winType,
				});
				return true;
			}
			if (subcmd == (int)command.SUBS_HOLD_REEL)
			{
				int reel = Read<CS_SUBS_HOLD_REEL>(payload).reel;
				if (reel >= 0 && reel < 3 && !held.Contains(reel))
				{
					held.Add(reel);
				}
				ToRoom(world, session, subcmd, new SC_SUBS_HOLD_REEL { haveHoldReel = held.ToArray(), logicSeq = session.NextLogicSeq() });
				return true;
			}
			return false;
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as SuperDragonProto.GameRecord } };
		}
	}
}
