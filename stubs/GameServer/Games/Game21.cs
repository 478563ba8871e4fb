// A stand-in for the game's server: Birds Party (game "21"). Each spin fills the board of the current level at random and clears nothing, so it pays nothing.
using System.Linq;
using BirdsPartyProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 spin, 2 free spin, 19 skip; and the shared ones of Slot.
	/// </summary>
	public sealed class Game21 : Slot
	{
		/// <summary>The board of level 1 is 4 by 4; the normal symbols are 1 to 5 (enSymbolType).</summary>
		const int Side = 4;
		const int Level = 1;
		const int StageSymbol = (int)enSymbolType.enSymbolType_Normal_1;
		const int StageTotal = 10;
		const int FreeSpins = 5;
		/// <summary>Whether a spin is followed by free spins; a test may seed it.</summary>
		public System.Random Draws = new System.Random();

		public Game21() : base("21")
		{
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = NextPeriode(), gameStatus = enGameState.enGameState_In_CommonGame, logicSeq = session.LogicSeq,
				playerState = (int)enPlayerState.enPlayerState_Sit, betCnt = Of(session).Bet, roomType = RoomType, betArry = BetSteps,
				stageInfo = new StageInfo { curStage = Level, curStageSymbol = StageSymbol, curStageSymbolTotal = StageTotal },
			};
		}

		static SymbolInfo[] Draw()
		{
			return Enumerable.Range(0, Side * Side).Select(i => new SymbolInfo { posx = i / Side, posy = i % Side, symbol = Random.Next(1, (int)enSymbolType.enSymbolType_Normal_5 + 1) }).ToArray();
		}

		protected override bool Round(World world, Session session, Seat seat, int subcmd, string payload)
		{
			switch (subcmd)
			{
				case Spin:
					{
						Dragons5Proto.CS_SUBS_GAME_START req = Read<Dragons5Proto.CS_SUBS_GAME_START>(payload);
						seat.Bet = req.iBet;
						if (!Bet(world, session, (long)req.iBet * RoomType))
						{
							return false;
						}
						long periode = NextPeriode();
						SymbolInfo[] board = Draw();
						// One spin in twenty is followed by free spins.
						bool free = Draws.Next(20) == 0;
						if (free)
						{
							// The free games are won by a free-spin bird on the board.
							board[Random.Next(board.Length)].symbol = (int)enSymbolType.enSymbolType_Spcial_FreeSpin;
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
						}
						Records[periode] = new BirdsPartyProto.GameRecord { gi = Id, pe = periode.ToString(), tp = Now(), bet = req.iBet, be = GraphOf(board, free), ft = new string[0] };
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							allSymbol = board, iTotalWinScore = 0, iBet = req.iBet, periode = periode, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(),
							bHaveSmallGame = free, lastStage = Level, curStage = Level, curStageSymbol = StageSymbol, curStageSymbolTotal = StageTotal, freeGameOverride = 1,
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
						allSymbol = Draw(), iTotalWinScore = 0, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(),
						curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft,
						curStage = Level, curStageSymbol = StageSymbol, curStageSymbolTotal = StageTotal, freeGameOverride = 1,
					});
					return true;
				case (int)command.SUBS_STOP_SHOWRESULT:
					ToRoom(world, session, subcmd, new object());
					return true;
			}
			return false;
		}

		/// <summary>A round of the record page: its board goes in "detail", a column of symbols a row.</summary>
		static string GraphOf(SymbolInfo[] board, bool free)
		{
			string graph = Json.Write(new GameGraphEx { isWin = false, bF = free, freeGameOverride = 1 });
			string detail = string.Join(",", Enumerable.Range(0, Side).Select(x => "[" + string.Join(",", board.Where(s => s.posx == x).OrderBy(s => s.posy).Select(s => s.symbol)) + "]"));
			return graph.Substring(0, graph.Length - 1) + ",\"detail\":[" + detail + "]}";
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as BirdsPartyProto.GameRecord } };
		}
	}
}
