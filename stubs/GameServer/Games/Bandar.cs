// A stand-in for the game's server: the part the Bandar games (DaDu 8, BandarQ 9, AduQ 10, SaKong 11) share. Each room plays rounds on the server's clock against a banker: betting, stop bet and dealing, the hands, and the result of cards (or dice) drawn at random, each player's hand against the banker's.
using System;
using System.Collections.Generic;
using System.Linq;
using AduQProto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands the four answer alike, their messages having one shape in DaduProto,
	/// BandarQProto, AduQProto and SAKONGProto (written here with AduQProto's classes): 2 bet, 3
	/// same game, 4 back to the lobby, 5 stand up, 11 add chips, 12 is online. Pushed: 7 start, 9
	/// stop bet, 10 dealing, 1 hand cards, 6 result. The banker is the seated player with the most
	/// chips on the table, if they reach the banker's buy-in; else the house banks from a free
	/// chair. A game file draws the hands, ranks them, says who sees which hand when, and writes
	/// its room state in its own protocol.
	/// </summary>
	public abstract class Bandar : Game
	{
		/// <summary>The phases, as enGameState numbers them.</summary>
		protected const int NoStart = 0, Betting = 1, WaitDealing = 2, Dealing = 3, Result = 4;
		protected const int HandCard = 1, SendBet = 2, SameGame = 3, BackLobby = 4, StandUpCmd = 5, CompCards = 6, GameStart = 7, StopBet = 9, DealingCmd = 10, AddChips = 11, IsOnline = 12;

		/// <summary>The seconds each phase lasts; a test may shorten them.</summary>
		public int BetSeconds = 10, DealSeconds = 4, ShowSeconds = 2, ResultSeconds = 4;
		/// <summary>The least chips on the table that make a player the banker.</summary>
		public int BandarBuyIn = 50000;
		/// <summary>Where a room's live stream is played from, followed by the room id.</summary>
		public string StreamAddress = "rtmp://localhost/live/bandar";

		protected sealed class Seat
		{
			public Session Session;
			public long Jetton;
			public int Bet;
			public int LastBet;
			public bool Playing;
			public bool WillSameGame;
			public bool WillStandUp;
			public bool WillLobby;
			/// <summary>The hand is shown to the room (dice stopped, cards hit).</summary>
			public bool Shown;
			public int[] Cards = new int[0];
		}

		protected sealed class Table
		{
			public int State = NoStart;
			public int Left;
			public int Total;
			public int UniqueId;
			public int Button = -1;
			public Seat[] Seats;
			public CmpPlayer[] LastResult = new CmpPlayer[0];
			public readonly List<int> History = new List<int>();
		}

		readonly Dictionary<string, Table> tables = new Dictionary<string, Table>();
		int nextUniqueId = 1;

		protected Bandar(string id, int seats) : base(id)
		{
			MaxMembers = seats;
			MinGold = 1000;
			MaxGold = 100000;
		}

		/// <summary>
		/// The rooms as the room list pages read them: A (odd) or B (even), the game's letter (DaDu
		/// D, BandarQ Q, AduQ A, SaKong S), the number in two digits.
		/// </summary>
		public override string[] RoomIds
		{
			get { return Enumerable.Range(1, RoomCount).Select(i => (i % 2 == 0 ? "B" : "A") + "DQAS"[int.Parse(Id) - 8] + i.ToString("D2")).ToArray(); }
		}

		/// <summary>Each chair's hand of a round; the house banker's chair too.</summary>
		protected abstract int[][] Deal(int seats);
		/// <summary>A hand's strength: the higher beats the lower, the banker wins a tie.</summary>
		protected abstract int Rank(int[] cards);
		/// <summary>This game's room state (FixRoomTexasInfo of its protocol) from the shared one.</summary>
		protected abstract object RoomInfo(SC_SUBS_GAME_STATUS status, Table table);

		/// <summary>Sends the hands when the dealing starts; DaDu throws its dice later (ShowHands).</summary>
		protected virtual void DealHands(World world, string roomId, Table table)
		{
		}

		/// <summary>Shows the hands not shown yet when the dealing time is up.</summary>
		protected virtual void ShowHands(World world, string roomId, Table table)
		{
		}

		protected Table TableOf(string roomId)
		{
			Table table;
			if (!tables.TryGetValue(roomId, out table))
			{
				table = new Table { Seats = Enumerable.Range(0, MaxMembers).Select(c => new Seat()).ToArray() };
				tables[roomId] = table;
			}
			return table;
		}

		/// <summary>Sends a message built for each member, with the member's next logic sequence.</summary>
		protected void ToRoomInStep(World world, string roomId, int subcmd, Func<Session, object> message)
		{
			foreach (Session member in world.InRoom(Id, roomId).ToArray())
			{
				member.SendGame(Id, subcmd, message(member));
			}
		}

		/// <summary>Sits at the first free chair with takeIn chips on the table, to every member of the room.</summary>
		public override void SitDown(World world, Session session, long takeIn, int asked = -1)
		{
			Table table = TableOf(session.RoomId);
			ClientProto.SC_CMD_ROOM_SITDOWN reply = new ClientProto.SC_CMD_ROOM_SITDOWN();
			reply.cmd = (int)ClientProto.command.CMD_ROOM_SITDOWN;
			reply.body = new ClientProto.SC_CMD_ROOM_SITDOWN_body();
			int chair = Enumerable.Range(0, MaxMembers).Where(c => table.Seats[c].Session == null && (table.State == NoStart || c != table.Button)).DefaultIfEmpty(-1).First();
			long jetton = Math.Min(takeIn, session.Account.Balance);
			if (session.Chair >= 0 || chair < 0 || jetton < MinGold)
			{
				reply.body.result = false;
				reply.body.chair = -1;
				session.Send(reply);
				return;
			}
			session.Chair = chair;
			table.Seats[chair] = new Seat { Session = session, Jetton = jetton };
			reply.body.result = true;
			reply.body.chair = chair;
			reply.body.member = Member(session);
			reply.body.member.jetton = jetton;
			foreach (Session member in world.InRoom(Id, session.RoomId))
			{
				reply.body.logicSeq = member.NextLogicSeq();
				member.Send(reply);
			}
		}

		public override void StandUp(World world, Session session)
		{
			if (session.Chair >= 0)
			{
				TableOf(session.RoomId).Seats[session.Chair] = new Seat();
			}
			base.StandUp(world, session);
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (session.RoomId == null)
			{
				return false;
			}
			Table table = TableOf(session.RoomId);
			Seat seat = session.Chair >= 0 ? table.Seats[session.Chair] : new Seat();
			bool inRound = seat.Playing && table.State != NoStart;
			switch (subcmd)
			{
				case SendBet:
					PlaceBet(world, session, table, seat, Read<CS_SUBS_SEND_BET>(payload).betCount);
					return true;
				case SameGame:
					seat.WillSameGame = !seat.WillSameGame;
					Reply(session, SameGame, new SC_SUBS_WILL_SAME_GAME { iCharId = session.Chair, willSameGame = seat.WillSameGame, logicSeq = session.NextLogicSeq() });
					return true;
				case StandUpCmd:
					seat.WillStandUp = inRound && !seat.WillStandUp;
					seat.WillLobby = false;
					Reply(session, StandUpCmd, new SC_SUBS_WILL_STANDUP { iCharId = session.Chair, willStandUp = seat.WillStandUp, logicSeq = session.NextLogicSeq() });
					if (!inRound && session.Chair >= 0)
					{
						StandUp(world, session);
					}
					return true;
				case BackLobby:
					seat.WillLobby = inRound && !seat.WillLobby;
					seat.WillStandUp = false;
					Reply(session, BackLobby, new SC_SUBS_WILL_LOBBY { iCharId = session.Chair, willLobby = seat.WillLobby, logicSeq = session.NextLogicSeq() });
					if (!inRound)
					{
						Leave(world, session);
					}
					return true;
				case AddChips:
					if (session.Chair >= 0)
					{
						seat.Jetton = Math.Max(seat.Bet, Math.Min(Read<CS_SUBS_ADD_CHIPS>(payload).addToJetton, session.Account.Balance));
						Reply(session, AddChips, new SC_SUBS_ADD_CHIPS { iCharId = session.Chair, addToJetton = seat.Jetton, bet = seat.Bet, allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
					}
					return true;
				case IsOnline:
					return true;
			}
			return false;
		}

		/// <summary>A bet of a playing seat but the banker's, while the bets are open, within the room's limits and the seat's chips; to every member, or refused (a bet of 0) to the player.</summary>
		void PlaceBet(World world, Session session, Table table, Seat seat, long count)
		{
			bool ok = table.State == Betting && seat.Playing && session.Chair != table.Button && seat.Bet == 0
				&& count >= MinGold && count <= MaxGold && count <= seat.Jetton;
			if (!ok)
			{
				Reply(session, SendBet, new SC_SUBS_SEND_BET { iCharId = session.Chair, betCount = 0, totalJetton = seat.Jetton, allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
				return;
			}
			seat.Bet = (int)count;
			seat.LastBet = seat.Bet;
			ToRoomInStep(world, session.RoomId, SendBet, m => new SC_SUBS_SEND_BET { iCharId = session.Chair, betCount = count, totalJetton = seat.Jetton, allPacketJetton = session.Account.Balance, logicSeq = m.NextLogicSeq() });
		}

		/// <summary>Moves each room with seated players on to its next phase when the phase's time is up.</summary>
		public override void Tick(World world)
		{
			foreach (string roomId in RoomIds)
			{
				Table table = TableOf(roomId);
				if (table.State == NoStart)
				{
					if (table.Seats.Any(s => s.Session != null))
					{
						Start(world, roomId, table);
					}
					continue;
				}
				if (--table.Left > 0)
				{
					continue;
				}
				switch (table.State)
				{
					case Betting:
						Stop(world, roomId, table);
						break;
					case WaitDealing:
						Phase(table, Dealing, ShowSeconds);
						ShowHands(world, roomId, table);
						break;
					case Dealing:
						Settle(world, roomId, table);
						break;
					default:
						End(world, roomId, table);
						break;
				}
			}
		}

		static void Phase(Table table, int state, int seconds)
		{
			table.State = state;
			table.Left = seconds;
			table.Total = seconds;
		}

		/// <summary>The banker is chosen, each seated player joins, a same-game seat bets its last bet again.</summary>
		void Start(World world, string roomId, Table table)
		{
			Seat[] seated = table.Seats.Where(s => s.Session != null).ToArray();
			Seat richest = seated.OrderByDescending(s => s.Jetton).First();
			table.Button = richest.Jetton >= BandarBuyIn ? richest.Session.Chair : Array.FindLastIndex(table.Seats, s => s.Session == null);
			if (table.Button < 0)
			{
				return;
			}
			table.UniqueId = nextUniqueId++;
			foreach (Seat seat in table.Seats)
			{
				seat.Playing = seat.Session != null;
				seat.Shown = false;
				seat.Cards = new int[0];
				seat.Bet = seat.Playing && seat.WillSameGame && seat.Session.Chair != table.Button && seat.LastBet <= seat.Jetton ? seat.LastBet : 0;
			}
			Phase(table, Betting, BetSeconds);
			ChairStatus[] chairs = Chairs(table);
			int[] history = table.History.ToArray();
			ToRoomInStep(world, roomId, GameStart, m => new SC_SUBS_GAME_START { playerIdList = chairs, button = table.Button, gameUniqueId = table.UniqueId, waitTime = BetSeconds * 1000, shortHistory = history, logicSeq = m.NextLogicSeq() });
		}

		/// <summary>The bets close; the hands are drawn and the dealing starts.</summary>
		void Stop(World world, string roomId, Table table)
		{
			Phase(table, WaitDealing, DealSeconds);
			betSure[] bets = table.Seats.Where(s => s.Playing && s.Bet > 0).Select(s => new betSure { charId = s.Session.Chair, bet = s.Bet, totalJetton = s.Jetton, allPacketJetton = s.Session.Account.Balance }).ToArray();
			ToRoomInStep(world, roomId, StopBet, m => new SC_SUBS_GAME_STOP_BET { gameStatus = (enGameState)WaitDealing, chairBetSure = bets, logicSeq = m.NextLogicSeq() });
			int[][] hands = Deal(MaxMembers);
			for (int chair = 0; chair < MaxMembers; chair++)
			{
				table.Seats[chair].Cards = hands[chair];
			}
			ToRoomInStep(world, roomId, DealingCmd, m => new SC_SUBS_GAME_DEALING { waitTime = DealSeconds * 1000, logicSeq = m.NextLogicSeq() });
			DealHands(world, roomId, table);
		}

		/// <summary>Each player with a bet against the banker: the higher hand takes the bet from the other, the banker wins a tie.</summary>
		void Settle(World world, string roomId, Table table)
		{
			Phase(table, Result, ResultSeconds);
			Seat banker = table.Seats[table.Button];
			int bankerRank = Rank(banker.Cards);
			List<CmpPlayer> results = new List<CmpPlayer>();
			foreach (Seat seat in table.Seats.Where(s => s.Playing && s.Bet > 0 && s != banker))
			{
				results.Add(Settled(world, seat, Rank(seat.Cards) > bankerRank ? seat.Bet : -seat.Bet));
			}
			if (banker.Session != null)
			{
				results.Insert(0, Settled(world, banker, -results.Sum(r => r.winJetton)));
			}
			table.LastResult = results.ToArray();
			int players = results.Count(r => r.CharId != table.Button);
			int won = results.Count(r => r.CharId != table.Button && r.winJetton > 0);
			table.History.Add(players == 0 ? (int)enHistoryWinShortType.enWinShort_notPlay : won == 0 ? (int)enHistoryWinShortType.enWinShort_bandarWin
				: won == players ? (int)enHistoryWinShortType.enWinShort_PlayerWin : (int)enHistoryWinShortType.enWinShort_bandarPlayerWin);
			ToRoomInStep(world, roomId, CompCards, m => new SC_SUBS_COMP_CARDS_RES { AllPlayerCmpRes = table.LastResult, logicSeq = m.NextLogicSeq() });
			GameHistory history = new GameHistory
			{
				uniqueId = table.UniqueId, Button = table.Button, dice = table.Seats.SelectMany(s => s.Cards).ToArray(),
				memList = results.Select(r => new TexaspokerProto.hisMemberInfo { iChairId = r.CharId, name = table.Seats[r.CharId].Session.Account.NickName, winJetton = r.winJetton }).ToArray(),
			};
			foreach (Seat seat in table.Seats.Where(s => s.Playing))
			{
				AddHistory(seat.Session, history);
			}
		}

		CmpPlayer Settled(World world, Seat seat, long win)
		{
			Session session = seat.Session;
			long paid = Math.Max(win, -seat.Jetton);
			if (paid > 0)
			{
				Win(world, session, paid);
			}
			else
			{
				Bet(world, session, -paid);
			}
			seat.Jetton += paid;
			return new CmpPlayer { CharId = session.Chair, playerid = session.Account.Id, bet = seat.Bet, winJetton = paid, totalJetton = seat.Jetton, allPacketJetton = session.Account.Balance, holeCards = seat.Cards };
		}

		/// <summary>The round is over: seats that asked stand up or leave, and the room waits for its next round.</summary>
		void End(World world, string roomId, Table table)
		{
			Phase(table, NoStart, 0);
			foreach (Seat seat in table.Seats.Where(s => s.Playing).ToArray())
			{
				seat.Playing = false;
				if (seat.WillLobby)
				{
					Leave(world, seat.Session);
				}
				else if (seat.WillStandUp)
				{
					StandUp(world, seat.Session);
				}
			}
		}

		/// <summary>Every chair of the table, as ChairStatus in each protocol.</summary>
		protected ChairStatus[] Chairs(Table table)
		{
			return table.Seats.Select((s, chair) => new ChairStatus
			{
				charId = chair, playerid = s.Session == null ? "" : s.Session.Account.Id, bIsSet = s.Session != null, isPlaying = s.Playing,
				jetton = s.Jetton, bet = s.Bet, allPacketJetton = s.Session == null ? 0 : s.Session.Account.Balance,
				cardList = s.Shown || table.State == Result ? s.Cards : new int[0], isShowCard = s.Shown,
				willSameGame = s.WillSameGame, willStandUp = s.WillStandUp, willLobby = s.WillLobby,
			}).ToArray();
		}

		/// <summary>The table part of the room state, as SC_SUBS_GAME_STATUS in each protocol; the game file writes it in its own.</summary>
		protected override object RoomPrivate(World world, Session session)
		{
			Table table = TableOf(session.RoomId);
			SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS
			{
				gameStatus = table.State, button = table.Button, gameUniqueId = table.UniqueId, curOpAllSce = table.Total * 1000, curOpRemainSec = table.Left * 1000,
				chairStatusList = Chairs(table), lastResult = new SC_SUBS_COMP_CARDS_RES { AllPlayerCmpRes = table.LastResult }, shortHistory = table.History.ToArray(),
				vedioAddress = StreamAddress + "/" + session.RoomId, logicSeq = session.LogicSeq,
			};
			return RoomInfo(status, table);
		}

		/// <summary>A message of one protocol read as the same-shaped class of another.</summary>
		protected static T As<T>(object message)
		{
			return Json.Read<T>(Json.Write(message));
		}

		/// <summary>The cards of a shuffled deck, hand after hand.</summary>
		protected static int[][] Hands(IEnumerable<int> deck, int seats, int each)
		{
			int[] shuffled = deck.OrderBy(c => Random.Next()).ToArray();
			return Enumerable.Range(0, seats).Select(s => shuffled.Skip(s * each).Take(each).ToArray()).ToArray();
		}
	}
}
