// A stand-in for the game's server: Birds Party (game "21"). Each spin and free spin fills the board of the current level at random and clears its groups one at a time, as the client plays them: as many birds of one kind as the level's side or more, joined side by side, are taken out, those above fall and new ones are drawn on top; a group pays its bird's odds times the bet for each of its birds from the side's count on.
using System.Collections.Generic;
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
		const int Normal = (int)enSymbolType.enSymbolType_Normal_5;
		/// <summary>A group's odds for each of its birds from the side's count on, by bird from 1.</summary>
		static readonly int[] Odds = { 1, 2, 3, 5, 10 };
		/// <summary>The steps to the cells beside a cell.</summary>
		static readonly int[][] Steps = { new[] { 1, 0 }, new[] { -1, 0 }, new[] { 0, 1 }, new[] { 0, -1 } };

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

		/// <summary>
		/// A spin's board with every bird that falls into it (a column's rows past the side), and the groups
		/// it clears, each with its cells where they stand when it clears and its win at that bet. A free
		/// spin won puts a free-spin bird on the board.
		/// </summary>
		SymbolInfo[] Draw(int bet, bool free, out DelSymbolList[] groups)
		{
			List<int>[] drawn = Enumerable.Range(0, Side).Select(x => Enumerable.Range(0, Side).Select(y => Draws.Next(1, Normal + 1)).ToList()).ToArray();
			if (free)
			{
				drawn[Draws.Next(Side)][Draws.Next(Side)] = (int)enSymbolType.enSymbolType_Spcial_FreeSpin;
			}
			List<int>[] shown = drawn.Select(column => column.ToList()).ToArray();
			List<DelSymbolList> cleared = new List<DelSymbolList>();
			for (List<int[]> group = Group(shown); group != null; group = Group(shown))
			{
				int bird = shown[group[0][0]][group[0][1]];
				cleared.Add(new DelSymbolList { allPoint = group.Select(c => new SymbolInfo { posx = c[0], posy = c[1], symbol = bird }).ToArray(), winScore = (long)bet * Odds[bird - 1] * (group.Count - Side + 1) });
				// From the top down, so the rows below stand; each column is topped up with a new bird.
				foreach (int[] cell in group.OrderByDescending(c => c[1]))
				{
					shown[cell[0]].RemoveAt(cell[1]);
					int fresh = Draws.Next(1, Normal + 1);
					shown[cell[0]].Add(fresh);
					drawn[cell[0]].Add(fresh);
				}
			}
			groups = cleared.ToArray();
			return drawn.SelectMany((column, x) => column.Select((bird, y) => new SymbolInfo { posx = x, posy = y, symbol = bird })).ToArray();
		}

		/// <summary>The board's first group, column by column, as cells of column and row: as many normal birds alike as the side or more, joined side by side; null when none.</summary>
		static List<int[]> Group(List<int>[] board)
		{
			for (int x = 0; x < Side; x++)
			{
				for (int y = 0; y < Side; y++)
				{
					List<int[]> group = new List<int[]> { new[] { x, y } };
					for (int i = 0; i < group.Count; i++)
					{
						foreach (int[] next in Steps.Select(d => new[] { group[i][0] + d[0], group[i][1] + d[1] }))
						{
							if (next.All(v => v >= 0 && v < Side) && board[next[0]][next[1]] == board[x][y] && !group.Any(c => c[0] == next[0] && c[1] == next[1]))
							{
								group.Add(next);
							}
						}
					}
					if (board[x][y] <= Normal && group.Count >= Side)
					{
						return group;
					}
				}
			}
			return null;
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
						// One spin in twenty is followed by free spins, won by a free-spin bird on the board.
						bool free = Draws.Next(20) == 0;
						if (free)
						{
							seat.FreeLeft = seat.FreeTotal = FreeSpins;
							seat.FreeWin = 0;
						}
						SymbolInfo[] board = Draw(req.iBet, free, out DelSymbolList[] groups);
						long won = groups.Sum(g => g.winScore);
						Win(world, session, won * RoomType);
						// The record page shows the win and the bet in hundredths of a coin.
						Records[periode] = new BirdsPartyProto.GameRecord { gi = Id, pe = periode.ToString(), we = won * RoomType * 100, tp = Now(), bet = (long)req.iBet * RoomType * 100, be = GraphOf(board, groups, free), ft = new string[0] };
						Reply(session, subcmd, new SC_SUBS_GAME_START
						{
							allSymbol = board, delInfo = groups, iTotalWinScore = won, iBet = req.iBet, periode = periode, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(),
							bHaveSmallGame = free, lastStage = Level, curStage = Level, curStageSymbol = StageSymbol, curStageSymbolTotal = StageTotal, freeGameOverride = 1,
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
						SymbolInfo[] board = Draw(seat.Bet, false, out DelSymbolList[] groups);
						long won = groups.Sum(g => g.winScore);
						Win(world, session, won * RoomType);
						seat.FreeWin += won;
						Reply(session, subcmd, new SC_SUBS_GAME_SMALLGAME_START
						{
							allSymbol = board, delInfo = groups, iTotalWinScore = seat.FreeWin, curJetton = session.Account.Balance, logicSeq = session.NextLogicSeq(),
							curTotalFreeTimes = seat.FreeTotal, curUseFreeTimes = seat.FreeTotal - seat.FreeLeft,
							curStage = Level, curStageSymbol = StageSymbol, curStageSymbolTotal = StageTotal, freeGameOverride = 1,
						});
						return true;
					}
				case (int)command.SUBS_STOP_SHOWRESULT:
					ToRoom(world, session, subcmd, new object());
					return true;
			}
			return false;
		}

		/// <summary>A round of the record page: its win, a win entry for each group paid (its win, its bird and its count of birds), and its board in "detail", a column of symbols a row.</summary>
		static string GraphOf(SymbolInfo[] board, DelSymbolList[] groups, bool free)
		{
			GameGraphWinInfo[] wins = groups.Select(g => new GameGraphWinInfo { da = new[] { (int)g.winScore, g.allPoint[0].symbol, g.allPoint.Length } }).ToArray();
			string graph = Json.Write(new GameGraphEx { isWin = wins.Length > 0, totalScore = groups.Sum(g => g.winScore), winInfo = wins, bF = free, freeGameOverride = 1 });
			string detail = string.Join(",", Enumerable.Range(0, Side).Select(x => "[" + string.Join(",", board.Where(s => s.posx == x && s.posy < Side).OrderBy(s => s.posy).Select(s => s.symbol)) + "]"));
			return graph.Substring(0, graph.Length - 1) + ",\"detail\":[" + detail + "]}";
		}

		protected override object Detail(int roomId, long periode, object record)
		{
			return new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL { cmd = HistoryDetail, body = new SC_CS_SUBS_QUERY_ROOM_HISTROY_DETAIL_body { roomId = roomId, periode = periode, recode = record as BirdsPartyProto.GameRecord } };
		}
	}
}
