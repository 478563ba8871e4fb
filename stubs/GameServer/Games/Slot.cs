// A stand-in for the game's server: the part the slot games (17, 18, 19, 20, 21, 25) share. A board is drawn at random (from a draw that a test may seed) and its wins are read along lines or by ways from the first reel; the bet, the auto spins and the balance are kept per player, and each round is kept for the record page.
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands every slot answers alike: 10 bet change, 15 auto times, the balance (18, 17 in
	/// Cash Cove) and the record page's history detail (lobby command 302). A game file answers the
	/// spin and the rest of its round in Round.
	/// </summary>
	public abstract class Slot : Game
	{
		protected const int Spin = 1;
		protected const int FreeSpin = 2;
		protected const int RoomList = 7;
		protected const int ChangeBet = 10;
		protected const int AutoTimes = 15;
		protected const int HistoryDetail = 17;

		/// <summary>The bet steps the room offers, in tenths of a coin per line.</summary>
		protected int[] BetSteps = { 10, 20, 50, 100 };
		protected int BalanceCmd = 18;
		protected int RoomType = 1;

		protected sealed class Seat
		{
			public int Bet;
			public int Auto;
			public int FreeLeft;
			public int FreeTotal;
			public long FreeWin;
			public long Gamble;
			public int[] Held = new int[0];
		}

		readonly Dictionary<Session, Seat> seats = new Dictionary<Session, Seat>();
		/// <summary>The records of the rounds played, by their periode, for the record page.</summary>
		protected readonly Dictionary<long, object> Records = new Dictionary<long, object>();
		long nextPeriode = 1000;
		/// <summary>The spins' draws; a test may seed it.</summary>
		public Random Draws = new Random();

		protected Slot(string id) : base(id)
		{
			MaxMembers = 1;
		}

		protected Seat Of(Session session)
		{
			Seat seat;
			if (!seats.TryGetValue(session, out seat))
			{
				seat = new Seat { Bet = BetSteps[0] };
				seats[session] = seat;
			}
			return seat;
		}

		protected long NextPeriode()
		{
			return ++nextPeriode;
		}

		protected static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		/// <summary>The auto spins left after this spin: one less when the spin was an auto one.</summary>
		protected static int CountAuto(Seat seat, bool isAuto)
		{
			if (isAuto && seat.Auto > 0)
			{
				seat.Auto--;
			}
			return seat.Auto;
		}

		/// <summary>A board of symbols drawn from lowest to highest, by row and then reel.</summary>
		protected int[][] Board(int rows, int reels, int lowest, int highest)
		{
			return Enumerable.Range(0, rows).Select(r => Enumerable.Range(0, reels).Select(c => Draws.Next(lowest, highest + 1)).ToArray()).ToArray();
		}

		/// <summary>A win of a board: its line (from 1, or 0 for a way), its symbol, its cells as reel and row, and its odds.</summary>
		protected sealed class Won
		{
			public int Line;
			public int Symbol;
			public int[][] Cells;
			public int Odds;
		}

		/// <summary>
		/// What a board (by row, then reel) wins on three reels or more in a row from the first: along each
		/// line (its row on each reel) the cells alike with the line's first symbol other than the wild; or,
		/// with no lines, by ways, each symbol of the first reel with the cells that show it (or the wild)
		/// on each reel, paying its odds once for each way to pick one cell a reel. odds(symbol, reels) is 0
		/// for what pays nothing.
		/// </summary>
		protected static List<Won> Wins(int[][] board, int[][] lines, int wild, Func<int, int, int> odds)
		{
			int reels = board[0].Length;
			int[] rows = Enumerable.Range(0, board.Length).ToArray();
			IEnumerable<(int line, int symbol, int[][] read)> tries = lines != null
				? lines.Select((line, i) => (i + 1, line.Select((row, reel) => board[row][reel]).FirstOrDefault(s => s != wild, wild), line.Select(row => new[] { row }).ToArray()))
				: rows.Select(row => board[row][0]).Where(s => s != wild).Distinct().Select(s => (0, s, Enumerable.Repeat(rows, reels).ToArray()));
			List<Won> wins = new List<Won>();
			foreach ((int line, int symbol, int[][] read) in tries)
			{
				int[][][] cells = read.Select((r, reel) => r.Where(row => board[row][reel] == symbol || board[row][reel] == wild).Select(row => new[] { reel, row }).ToArray()).ToArray();
				int run = cells.TakeWhile(c => c.Length > 0).Count();
				int pays = run < 3 ? 0 : odds(symbol, run) * cells.Take(run).Aggregate(1, (ways, c) => ways * c.Length);
				if (pays > 0)
				{
					wins.Add(new Won { Line = line, Symbol = symbol, Cells = cells.Take(run).SelectMany(c => c).ToArray(), Odds = pays });
				}
			}
			return wins;
		}

		/// <summary>The rooms of this game as the slot room pages list them.</summary>
		protected SuperDragonProto.RoomUnit[] Rooms(World world)
		{
			return RoomIds.Select(r => new SuperDragonProto.RoomUnit
			{
				roomId = int.Parse(r),
				playerName = world.InRoom(Id, r).Select(s => s.Account.NickName).FirstOrDefault() ?? "",
				bIsCanPlay = !world.InRoom(Id, r).Any(),
			}).ToArray();
		}

		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SuperDragonProto.SC_SUBS_QUERY_ROOMLIST list = new SuperDragonProto.SC_SUBS_QUERY_ROOMLIST();
			list.roomType = roomType == 0 ? RoomType : roomType;
			list.roomTypeList = new[] { RoomType };
			list.roomList = Rooms(world);
			list.showJetton = session.Account.Balance;
			list.willShowMessage = "";
			Reply(session, RoomList, list);
		}

		/// <summary>A slot room holds one player, seated on entering: the room's first member is the one who plays.</summary>
		public override void Enter(World world, Session session, string roomId, long takeIn)
		{
			if (!RoomIds.Contains(roomId) || world.InRoom(Id, roomId).Any())
			{
				base.Enter(world, session, roomId, takeIn);
				return;
			}
			if (session.GameId != null)
			{
				world.Leave(session);
			}
			session.GameId = Id;
			session.RoomId = roomId;
			session.Chair = 0;
			world.InRooms.Add(session);
			SendRoom(world, session, false);
		}

		/// <summary>Leaving a slot room needs no stand-up broadcast: the room holds no one else.</summary>
		public override void Leave(World world, Session session)
		{
			session.Chair = -1;
			base.Leave(world, session);
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			Seat seat = Of(session);
			if (subcmd == ChangeBet)
			{
				SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET req = Read<SuperDragonProto.CS_SUBS_BROAD_CHANGE_BET>(payload);
				if (BetSteps.Contains(req.bet))
				{
					seat.Bet = req.bet;
				}
				Reply(session, subcmd, new SuperDragonProto.SC_SUBS_BROAD_CHANGE_BET { bet = seat.Bet, logicSeq = session.NextLogicSeq() });
				return true;
			}
			if (subcmd == AutoTimes)
			{
				seat.Auto = Math.Max(0, Read<SuperDragonProto.CS_SUBS_SET_AUTO_TIMES>(payload).autoTimes);
				Reply(session, subcmd, new SuperDragonProto.SC_SUBS_SET_AUTO_TIMES { autoTimes = seat.Auto, logicSeq = session.NextLogicSeq() });
				return true;
			}
			if (subcmd == BalanceCmd)
			{
				Reply(session, subcmd, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { nowCoin = (int)Math.Min(int.MaxValue, session.Account.Balance), allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
				return true;
			}
			return Round(world, session, seat, subcmd, payload);
		}

		/// <summary>Answers the game's own sub-commands (the spin, free game, hold, gamble ...).</summary>
		protected abstract bool Round(World world, Session session, Seat seat, int subcmd, string payload);

		/// <summary>The record page's reply for one round: the game's history detail class around its record.</summary>
		protected abstract object Detail(int roomId, long periode, object record);

		/// <summary>The history sub-command that the record page sends in lobby command 302.</summary>
		protected virtual int DetailCmd
		{
			get { return HistoryDetail; }
		}

		public override bool Command(World world, Session session, int cmd, Newtonsoft.Json.Linq.JObject msg)
		{
			if (cmd != (int)command.CMD_SINGLG_GAME_GLOBAL_MSG || (string)msg["body"]?["gameId"] != Id)
			{
				return false;
			}
			SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL req = Read<SuperDragonProto.CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>((string)msg["body"]?["subMsg"]);
			int roomId = req.body == null ? 0 : req.body.roomId;
			long periode = req.body == null ? 0 : req.body.periode;
			object record;
			Records.TryGetValue(periode, out record);
			SC_CMD_SINGLG_GAME_GLOBAL_MSG reply = new SC_CMD_SINGLG_GAME_GLOBAL_MSG();
			reply.cmd = (int)command.CMD_SINGLG_GAME_GLOBAL_MSG;
			reply.body = new SC_CMD_SINGLG_GAME_GLOBAL_MSG_body { gameId = Id, subMsgId = DetailCmd, subMsg = Json.Write(Detail(roomId, periode, record)) };
			session.Send(reply);
			return true;
		}
	}
}
