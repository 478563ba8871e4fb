// A stand-in for the game's server: the part the number games (roulette 7, OGLOK 12, SICBO 13) share. Each room plays rounds on the server's clock: betting, stop, dealing and the result of a random draw. A player's bets wait until confirmed; confirmed bets are taken from the balance and settled at the result, and each round is kept for the payment history.
using System;
using System.Collections.Generic;
using System.Linq;
using RouletteProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands the three answer alike, their messages having one shape in RouletteProto,
	/// OGLOKProto and SICBOProto: 1 bet, 2 confirm, 3 undo, 4 clear, 5 same as last round, 6
	/// double, 14 payment history, 15 its detail, and the bet error (BetError). Pushed: 8 start, 9
	/// stop bet, 10 dealing, 7 result, 11 room list, 12 leave. A game file draws the balls, says
	/// which bets win and at what odds, and writes its room state, its result and its history
	/// queries in its own protocol.
	/// </summary>
	public abstract class NumberGame : Game
	{
		/// <summary>The phases, as enGameState numbers them.</summary>
		protected const int NoStart = 0, Betting = 1, WaitDealing = 2, Dealing = 3, Result = 4;
		const int Start = 8, StopBet = 9, DealingCmd = 10, ResultCmd = 7, RoomList = 11, BackLobby = 12, RowHistory = 14, HistoryDetail = 15;

		/// <summary>The seconds each phase lasts; a test may shorten them.</summary>
		public int BetSeconds = 15, StopSeconds = 1, DealSeconds = 2, ResultSeconds = 3;
		/// <summary>The chip values offered; the last one stands for the player's own amount.</summary>
		protected long[] Chips = { 1000, 5000, 10000, 50000, 100000, 0 };
		protected int BetError = 16;

		protected sealed class Table
		{
			public int State = NoStart;
			public int Left = 1;
			public int Total = 1;
			public int Periode;
			public readonly List<int[]> Draws = new List<int[]>();
		}

		protected sealed class Player
		{
			public readonly List<oneBet> Pending = new List<oneBet>();
			public readonly List<oneBet> Confirmed = new List<oneBet>();
			public List<oneBet> Last = new List<oneBet>();
			/// <summary>This game's result message of the player's last round, for the room state.</summary>
			public object LastResult;
			public readonly List<Row> Rows = new List<Row>();
		}

		/// <summary>A round of the payment history with its bets and draw.</summary>
		protected sealed class Row
		{
			public GameHistory History;
			public oneBet[] Bets;
			public string RoomId;
			public int[] Ball;
			public long Time;
		}

		readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
		readonly Dictionary<Session, Player> players = new Dictionary<Session, Player>();
		int nextHistoryId = 1;

		protected NumberGame(string id) : base(id)
		{
			MaxMembers = 50;
		}

		/// <summary>The draw of a round: one ball (roulette) or three dice.</summary>
		protected abstract int[] Draw(string roomId);
		/// <summary>What a winning bet of that kind pays for each coin staked, the stake aside; 0 where the table has no such bet.</summary>
		protected abstract float Odds(string roomId, int betType);
		protected abstract bool Wins(string roomId, oneBet bet, int[] ball);
		/// <summary>This game's result message for a player.</summary>
		protected abstract object ResultOf(string roomId, int[] ball, ResultPlayer player, WinBet[] wins, int logicSeq);
		/// <summary>The ball a room list shows for a draw.</summary>
		protected abstract int Shown(int[] ball);

		protected Table TableOf(string roomId)
		{
			Table table;
			if (!tables.TryGetValue(roomId, out table))
			{
				table = new Table();
				tables[roomId] = table;
			}
			return table;
		}

		protected Player Of(Session session)
		{
			Player player;
			if (!players.TryGetValue(session, out player))
			{
				player = new Player();
				players[session] = player;
			}
			return player;
		}

		protected float[] OddsList(string roomId, int kinds)
		{
			return Enumerable.Range(0, kinds).Select(k => Odds(roomId, k)).ToArray();
		}

		protected long[] Limits(int kinds, long value)
		{
			return Enumerable.Repeat(value, kinds).ToArray();
		}

		/// <summary>The seat of the room state, as ChairStatus in each protocol.</summary>
		protected ChairStatus Chair(Session session)
		{
			Player player = Of(session);
			return new ChairStatus
			{
				playerid = session.Account.Id, playerNickName = session.Account.NickName, jetton = session.Account.Balance,
				notSureBetList = player.Pending.ToArray(), confirmBetLists = player.Confirmed.ToArray(),
			};
		}

		/// <summary>The table part of the room state, as SC_SUBS_GAME_STATUS in each protocol; the game file adds its own fields.</summary>
		protected SC_SUBS_GAME_STATUS Status(World world, Session session)
		{
			Table table = TableOf(session.RoomId);
			Player player = Of(session);
			return new SC_SUBS_GAME_STATUS
			{
				gameStatus = (enGameState)table.State, gameUniqueId = table.Periode.ToString(), curOpAllSce = table.Total * 1000, curOpRemainSec = table.Left * 1000,
				nowPlayer = Chair(session), allConfirmBetLists = world.InRoom(Id, session.RoomId).SelectMany(s => Of(s).Confirmed).ToArray(),
				vedioAddress = "", logicSeq = session.LogicSeq,
			};
		}

		/// <summary>A message of one protocol read as the same-shaped class of another.</summary>
		protected static T As<T>(object message)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(Newtonsoft.Json.JsonConvert.SerializeObject(message));
		}

		/// <summary>The rooms of the lobby page, each with the balls of its last draws.</summary>
		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_ROOMLIST list = new SC_SUBS_QUERY_ROOMLIST();
			list.willShowMessage = "";
			list.roomList = RoomIds.Select(r => new oneRoom
			{
				roomId = int.Parse(r), roomType = RoomType(r), blindMin = MinGold, blindMax = MaxGold,
				playerCount = world.InRoom(Id, r).Count(), balls = TableOf(r).Draws.Select(Shown).ToArray(),
			}).ToArray();
			Reply(session, RoomList, list);
		}

		public override void Leave(World world, Session session)
		{
			if (session.RoomId != null)
			{
				// Bets of the round are dropped with the player: the confirmed ones are not settled.
				Of(session).Pending.Clear();
				Of(session).Confirmed.Clear();
				Reply(session, BackLobby, new SC_SUBS_ROOM_BACKLOBBY { levelPlayerId = session.Account.Id, result = true, reason = "0", jetton = session.Account.Balance });
			}
			base.Leave(world, session);
		}

		/// <summary>Moves each room with players on to its next phase when the phase's time is up.</summary>
		public override void Tick(World world)
		{
			foreach (string roomId in RoomIds)
			{
				Session[] members = world.InRoom(Id, roomId).ToArray();
				Table table = TableOf(roomId);
				if (members.Length == 0 || --table.Left > 0)
				{
					continue;
				}
				switch (table.State)
				{
					case NoStart:
					case Result:
						Phase(table, Betting, BetSeconds);
						table.Periode = Math.Max(table.Periode, 1000) + 1;
						foreach (Session member in members)
						{
							Player player = Of(member);
							if (player.Confirmed.Count > 0)
							{
								player.Last = player.Confirmed.ToList();
							}
							player.Confirmed.Clear();
							player.Pending.Clear();
							member.SendGame(Id, Start, new SC_SUBS_GAME_START { gameUniqueId = table.Periode.ToString(), waitTime = BetSeconds * 1000, vedioAddress = "", logicSeq = member.NextLogicSeq() });
						}
						break;
					case Betting:
						Phase(table, WaitDealing, StopSeconds);
						foreach (Session member in members)
						{
							Of(member).Pending.Clear();
							member.SendGame(Id, StopBet, new SC_SUBS_GAME_STOP_BET { gameStatus = enGameState.enGameState_waitDealing, gameUniqueId = table.Periode.ToString(), logicSeq = member.NextLogicSeq() });
						}
						break;
					case WaitDealing:
						Phase(table, Dealing, DealSeconds);
						foreach (Session member in members)
						{
							member.SendGame(Id, DealingCmd, new SC_SUBS_GAME_DEALING { gameStatus = enGameState.enGameState_dealing, gameUniqueId = table.Periode.ToString(), logicSeq = member.NextLogicSeq() });
						}
						break;
					case Dealing:
						Phase(table, Result, ResultSeconds);
						int[] ball = Draw(roomId);
						table.Draws.Add(ball);
						if (table.Draws.Count > 96)
						{
							table.Draws.RemoveAt(0);
						}
						foreach (Session member in members)
						{
							Settle(world, member, roomId, ball);
						}
						break;
				}
			}
		}

		static void Phase(Table table, int state, int seconds)
		{
			table.State = state;
			table.Left = Math.Max(1, seconds);
			table.Total = table.Left;
		}

		/// <summary>Pays the player's confirmed bets that the draw wins (stake and odds) and sends the result.</summary>
		void Settle(World world, Session session, string roomId, int[] ball)
		{
			Player player = Of(session);
			long staked = player.Confirmed.Sum(b => b.betCount);
			WinBet[] wins = player.Confirmed.Where(b => Wins(roomId, b, ball))
				.Select(b => new WinBet { betType = (enOddsType)b.betType, winJetton = b.betCount + (long)(b.betCount * Odds(roomId, b.betType)) }).ToArray();
			long won = wins.Sum(w => w.winJetton);
			ResultPlayer result = new ResultPlayer
			{
				playerid = session.Account.Id, nickName = session.Account.NickName, bet = staked, confirmBet = staked,
				totalJetton = session.Account.Balance, winLose = won - staked,
			};
			Win(world, session, won);
			player.LastResult = ResultOf(roomId, ball, result, wins, session.NextLogicSeq());
			Reply(session, ResultCmd, player.LastResult);
			Row row = player.Rows.LastOrDefault();
			if (staked > 0 && row != null && row.History.periode == TableOf(roomId).Periode)
			{
				row.Ball = ball;
				// A round the player came out of ahead is a win (its detail lists the winning bets), else it stays a bet (listing every bet).
				row.History.type = won > staked ? "WIN" : "BET";
				row.History.amount = won - staked;
				row.History.finalJetton = session.Account.Balance;
			}
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (session.RoomId == null || session.GameId != Id)
			{
				return false;
			}
			Table table = TableOf(session.RoomId);
			Player player = Of(session);
			switch (subcmd)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 5:
				case 6:
					if (table.State != Betting)
					{
						Reply(session, BetError, new SC_SUBS_BET_ERROR { errorMsg = "Betting is closed.", logicSeq = session.NextLogicSeq() });
						return true;
					}
					break;
				case RowHistory:
					Reply(session, subcmd, new SC_SUBS_QUERY_ROW_HISTORY { his = player.Rows.Skip(Math.Max(0, player.Rows.Count - 20)).Select(r => r.History).ToArray() });
					return true;
				case HistoryDetail:
					int historyId = Read<CS_SUBS_QUERY_HISTORY_DETAIL>(payload).historyUniqueId;
					Row found = player.Rows.FirstOrDefault(r => r.History.historyUniqueId == historyId);
					Reply(session, subcmd, found == null ? new SC_SUBS_QUERY_HISTORY_Detail { gameId = Id } : Detail(found));
					return true;
				default:
					return Query(world, session, subcmd);
			}
			long pending = player.Pending.Sum(b => b.betCount);
			switch (subcmd)
			{
				case 1:
					CS_SUBS_SEND_BET request = Read<CS_SUBS_SEND_BET>(payload);
					oneBet bet = new oneBet { betType = (int)request.betType, betStart = request.betStart, betCount = request.betCount };
					if (bet.betCount <= 0 || pending + bet.betCount > session.Account.Balance || Odds(session.RoomId, bet.betType) <= 0)
					{
						Reply(session, BetError, new SC_SUBS_BET_ERROR { errorMsg = "The bet cannot be placed.", logicSeq = session.NextLogicSeq() });
						return true;
					}
					player.Pending.Add(bet);
					Reply(session, subcmd, new SC_SUBS_SEND_BET { playerid = session.Account.Id, bet = bet, totalJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
					return true;
				case 2:
					if (pending <= 0 || !Bet(world, session, pending))
					{
						Reply(session, BetError, new SC_SUBS_BET_ERROR { errorMsg = "Nothing to confirm, or the balance is short.", logicSeq = session.NextLogicSeq() });
						return true;
					}
					oneBet[] confirmed = player.Pending.ToArray();
					player.Pending.Clear();
					player.Confirmed.AddRange(confirmed);
					Keep(session, player, table, confirmed);
					foreach (Session member in world.InRoom(Id, session.RoomId))
					{
						member.SendGame(Id, subcmd, new SC_SUBS_SEND_BET_CONFIRM { playerid = session.Account.Id, betConfirm = confirmed, logicSeq = member.NextLogicSeq() });
					}
					return true;
				case 3:
					if (player.Pending.Count > 0)
					{
						player.Pending.RemoveAt(player.Pending.Count - 1);
					}
					Reply(session, subcmd, new SC_SUBS_SEND_BET_UNDO { playerid = session.Account.Id, newBetLists = player.Pending.ToArray(), logicSeq = session.NextLogicSeq() });
					return true;
				case 4:
					player.Pending.Clear();
					Reply(session, subcmd, new SC_SUBS_SEND_BET_CLEAR { playerid = session.Account.Id, logicSeq = session.NextLogicSeq() });
					return true;
				default:
					List<oneBet> next = subcmd == 5 ? player.Last.Select(Copy).ToList() : player.Pending.Select(b => { oneBet d = Copy(b); d.betCount *= 2; return d; }).ToList();
					string error = next.Sum(b => b.betCount) > session.Account.Balance ? "The balance is short." : "";
					if (error.Length == 0 && next.Count > 0)
					{
						player.Pending.Clear();
						player.Pending.AddRange(next);
					}
					object reply = subcmd == 5
						? (object)new SC_SUBS_SEND_SAME_GAME { playerid = session.Account.Id, newBetLists = error.Length == 0 ? next.ToArray() : new oneBet[0], errorMsg = error, logicSeq = session.NextLogicSeq() }
						: new SC_SUBS_SEND_BET_2X { playerid = session.Account.Id, newBetLists = error.Length == 0 ? next.ToArray() : new oneBet[0], errorMsg = error, logicSeq = session.NextLogicSeq() };
					Reply(session, subcmd, reply);
					return true;
			}
		}

		static oneBet Copy(oneBet bet)
		{
			return new oneBet { betType = bet.betType, betStart = bet.betStart, betCount = bet.betCount };
		}

		/// <summary>The round's row of the payment history: opened by the first confirm, added to by the next ones, settled by the result.</summary>
		void Keep(Session session, Player player, Table table, oneBet[] confirmed)
		{
			Row row = player.Rows.LastOrDefault();
			if (row == null || row.History.periode != table.Periode || row.RoomId != session.RoomId)
			{
				row = new Row { RoomId = session.RoomId, Bets = new oneBet[0], Time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() };
				row.History = new GameHistory { gameId = Id, roomType = RoomType(session.RoomId), periode = table.Periode, type = "BET", historyUniqueId = nextHistoryId++ };
				player.Rows.Add(row);
			}
			row.Bets = row.Bets.Concat(confirmed).ToArray();
			row.History.amount = row.Bets.Sum(b => b.betCount);
			row.History.finalJetton = session.Account.Balance;
		}

		SC_SUBS_QUERY_HISTORY_Detail Detail(Row row)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
			return new SC_SUBS_QUERY_HISTORY_Detail
			{
				gameId = Id, ball = row.Ball,
				betLists = row.Bets.Select(b => new HistoryBet
				{
					bet = b, odds = Odds(row.RoomId, b.betType), time = row.Time, winTime = row.Ball == null ? 0 : now,
					win = row.Ball == null ? 0 : Wins(row.RoomId, b, row.Ball) ? (long)(b.betCount * Odds(row.RoomId, b.betType)) : -b.betCount,
				}).ToArray(),
			};
		}

		/// <summary>A game's own history query (the ball history, the statistics); false when subcmd is none of them.</summary>
		protected virtual bool Query(World world, Session session, int subcmd)
		{
			return false;
		}

		/// <summary>
		/// The two roads of the statistics page: a ball goes under the one before while its side
		/// (odd or even, small or big) stays the same and a column has room, else it starts the
		/// next column; the last 16 columns are kept.
		/// </summary>
		protected static historyBallLists Roads(List<int> balls, Func<int, bool> even, Func<int, bool> big)
		{
			return new historyBallLists { balls = balls.ToArray(), evenLists = Road(balls, even), bigLists = Road(balls, big) };
		}

		static historyBall[] Road(List<int> balls, Func<int, bool> side)
		{
			List<historyBall> road = new List<historyBall>();
			for (int i = 0; i < balls.Count; i++)
			{
				historyBall last = road.LastOrDefault();
				bool same = last != null && side(balls[i]) == side(balls[i - 1]) && last.row < 5;
				road.Add(new historyBall { ball = balls[i], row = same ? last.row + 1 : 0, column = last == null ? 0 : same ? last.column : last.column + 1 });
			}
			int first = road.Count == 0 ? 0 : Math.Max(0, road.Last().column - 15);
			return road.Where(b => b.column >= first).Select(b => new historyBall { ball = b.ball, row = b.row, column = b.column - first }).ToArray();
		}
	}
}
