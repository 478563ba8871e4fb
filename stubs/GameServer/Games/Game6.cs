// A stand-in for the game's server: Seven Poker (game "6"), played alone against the machine. It keeps the player's credit, deals three cards and one more for each of four bets, then pays the best five of the seven cards by the hand types and pay table that the client shows, once the player saves the win.
using System.Collections.Generic;
using System.Linq;
using Poker7Proto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 coin in, 2 coin out, 3 set full, 4 bet (5 answers a fold), 6 cards, 7
	/// result, 8 save, 9 start, 12 room list, 15 balance; 14 (stop win) starts the round after a save.
	/// </summary>
	public sealed class Game6 : Game
	{
		const int Blind = 10;
		/// <summary>The credit one coin of a coin in or out is worth.</summary>
		const int CoinCredit = 100;
		/// <summary>The jackpot of each hand from 1 to 10 (index 0 unused), for one bet: the table the client shows.</summary>
		static readonly int[] JackpotValues = { 0, 1, 2, 3, 5, 10, 20, 50, 100, 200, 500 };
		/// <summary>The short name of each hand (the history's tipe), by its type: 1 pair of aces, 2 two pair, 3 three of a kind, 4 straight, 5 flush, 6 full house, 7 four of a kind, 8 straight flush, 9 five of a kind, 10 royal flush.</summary>
		static readonly string[] HandNames = { "", "AA", "2P", "3K", "ST", "FL", "FUL", "4K", "STR", "5K", "ROYAL" };

		sealed class Seat
		{
			public long Credit;
			public int Full = 1;
			public List<int> Bets = new List<int>();
			public List<int> Cards = new List<int>();
			public List<int> Deck = new List<int>();
			public int UniqueId;
			/// <summary>The result's hand (its type, 0 for none, and its cards) and win, paid on save.</summary>
			public int Type;
			public int[] Keys = new int[0];
			public long Win;
		}

		readonly Dictionary<Session, Seat> seats = new Dictionary<Session, Seat>();
		int nextUniqueId = 1;
		/// <summary>The shuffle; a test may seed it.</summary>
		public System.Random Cards = new System.Random();

		public Game6() : base("6")
		{
			MaxMembers = 1;
		}

		Seat Of(Session session)
		{
			Seat seat;
			if (!seats.TryGetValue(session, out seat))
			{
				seat = new Seat();
				seats[session] = seat;
			}
			return seat;
		}

		void Deal(Seat seat)
		{
			seat.UniqueId = nextUniqueId++;
			seat.Bets.Clear();
			seat.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).OrderBy(c => Cards.Next()).ToList();
			seat.Cards = seat.Deck.Take(3).ToList();
			seat.Deck.RemoveRange(0, 3);
		}

		ChairStatus Player(Session session, Seat seat)
		{
			return new ChairStatus
			{
				playerid = session.Account.Id, playerNickName = session.Account.NickName, totalJetton = seat.Credit, allPacketJetton = session.Account.Balance,
				fullSet = seat.Full, holeCards = seat.Cards.ToArray(), betLists = seat.Bets.ToArray(),
			};
		}

		enGameState State(Seat seat)
		{
			return seat.Credit < Blind && seat.Bets.Count == 0 ? enGameState.enGameState_waitStart : enGameState.enGameState_waitBet_1 + 2 * seat.Bets.Count;
		}

		/// <summary>Sends the round's start, dealing a new round first when none is dealt and the credit pays a bet.</summary>
		void Start(Session session, Seat seat)
		{
			if (seat.Cards.Count == 0 && seat.Credit >= Blind)
			{
				Deal(seat);
			}
			Reply(session, 9, new SC_SUBS_GAME_START { nowPlayer = Player(session, seat), gameUniqueId = seat.UniqueId, gameStatus = State(seat), murniWinGet = new int[4], logicSeq = session.NextLogicSeq() });
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			Seat seat = Of(session);
			switch (subcmd)
			{
				case 1:
				case 2:
					CS_SUBS_CALL_IN call = Read<CS_SUBS_CALL_IN>(payload);
					long amount = (long)call.callCoinCount * CoinCredit;
					if (subcmd == 1 && amount > 0 && Bet(world, session, amount))
					{
						seat.Credit += amount;
					}
					else if (subcmd == 2 && amount > 0 && amount <= seat.Credit)
					{
						seat.Credit -= amount;
						Win(world, session, amount);
					}
					Reply(session, subcmd, new SC_SUBS_CALL_IN { nowCoin = seat.Credit, allPacketJetton = session.Account.Balance, logicSeq = subcmd == 2 ? session.LogicSeq : session.NextLogicSeq() });
					if (subcmd == 1 && seat.Bets.Count == 0)
					{
						Start(session, seat);
					}
					return true;
				case 3:
					seat.Full = Read<CS_SUBS_SET_FULL>(payload).card;
					Reply(session, 3, new SC_SUBS_SET_FULL { card = seat.Full, logicSeq = session.NextLogicSeq() });
					return true;
				case 4:
					CS_SUBS_SEND_BET bet = Read<CS_SUBS_SEND_BET>(payload);
					if (bet.betType == 5 && seat.Credit >= Blind && seat.Bets.Count < 4)
					{
						seat.Credit -= Blind;
						seat.Bets.Add(1);
						Reply(session, 4, new SC_SUBS_SEND_BET { betType = 5, betLists = seat.Bets.ToArray(), totalJetton = seat.Credit, allPacketJetton = session.Account.Balance, mGameState = (int)enGameState.enGameState_sendCard_1 + 2 * (seat.Bets.Count - 1), murniWinGet = new int[4], logicSeq = session.NextLogicSeq() });
						seat.Cards.Add(seat.Deck[0]);
						seat.Deck.RemoveAt(0);
						Reply(session, 6, new SC_SUBS_SEND_HAND_CARD { cardList = seat.Cards.ToArray(), logicSeq = session.NextLogicSeq() });
						if (seat.Bets.Count == 4)
						{
							Settle(session, seat, true);
						}
					}
					else if (bet.betType == 1)
					{
						Reply(session, 5, new SC_SUBS_SEND_BET { betType = 1, betLists = seat.Bets.ToArray(), totalJetton = seat.Credit, allPacketJetton = session.Account.Balance, logicSeq = session.LogicSeq });
						Settle(session, seat, false);
					}
					return true;
				case 8:
					if (seat.Win > 0)
					{
						seat.Credit += seat.Win;
						Reply(session, 8, Result(session, seat));
						End(session, seat);
					}
					return true;
				case 15:
					Reply(session, 15, new SC_SUBS_REFRESH_BALANCE { allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
					return true;
				case 14:
					if (seat.Cards.Count == 0)
					{
						Start(session, seat);
					}
					return true;
			}
			return false;
		}

		/// <summary>The round's result: the cards, the hand they make and its win.</summary>
		SC_SUBS_COMP_CARDS_RES Result(Session session, Seat seat)
		{
			ChairStatus player = Player(session, seat);
			player.winJetton = seat.Win;
			return new SC_SUBS_COMP_CARDS_RES { nowPlayer = player, cardList = seat.Cards.ToArray(), ShowKeyCard = seat.Keys, cardType = seat.Type, logicSeq = session.NextLogicSeq() };
		}

		/// <summary>
		/// Ends the betting: after the fourth bet the hand pays its row of the pay table (the value
		/// for one bet times the bets, as the client shows it); a fold pays nothing. A win waits for
		/// the player's save; any other round is kept and the next one starts.
		/// </summary>
		void Settle(Session session, Seat seat, bool paid)
		{
			int[] keys;
			int type = Hand(seat.Cards, out keys);
			seat.Type = paid ? type : 0;
			seat.Keys = paid ? keys : new int[0];
			seat.Win = (long)JackpotValues[seat.Type] * seat.Bets.Count * seat.Bets.LastOrDefault();
			Reply(session, 7, Result(session, seat));
			if (seat.Win == 0)
			{
				End(session, seat);
				Start(session, seat);
			}
		}

		/// <summary>Keeps the round in the history and clears it; the next one is dealt at its start.</summary>
		void End(Session session, Seat seat)
		{
			AddHistory(session, new GameHistory
			{
				uniqueId = seat.UniqueId, roomId = int.Parse(session.RoomId), time = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(), name = session.Account.NickName,
				tipe = HandNames[seat.Type], bet = seat.Bets.Count * Blind, score = seat.Win, cardList = seat.Cards.ToArray(), ShowKeyCard = seat.Keys,
			});
			seat.Bets.Clear();
			seat.Cards.Clear();
			seat.Win = 0;
		}

		/// <summary>The type of the best hand of five among the cards (0 when none pays) and the cards that make it.</summary>
		static int Hand(List<int> cards, out int[] keys)
		{
			// The cards of each rank, the most first, then the highest; an empty group after them stands for no second rank.
			List<int[]> ranks = cards.GroupBy(c => c % 16).Select(g => g.ToArray()).OrderByDescending(g => g.Length).ThenByDescending(g => High(g[0])).ToList();
			ranks.Add(new int[0]);
			int[] flush = cards.GroupBy(c => c / 16).Select(g => g.OrderByDescending(High).ToArray()).FirstOrDefault(g => g.Length >= 5);
			int[] straightFlush = flush == null ? null : Straight(flush);
			int[] straight = Straight(cards);
			if (straightFlush != null)
			{
				keys = straightFlush;
				return High(straightFlush[0]) == 14 ? 10 : 8;
			}
			if (ranks[0].Length == 4)
			{
				keys = ranks[0];
				return 7;
			}
			if (ranks[0].Length == 3 && ranks[1].Length >= 2)
			{
				keys = ranks[0].Concat(ranks[1].Take(2)).ToArray();
				return 6;
			}
			if (flush != null)
			{
				keys = flush.Take(5).ToArray();
				return 5;
			}
			if (straight != null)
			{
				keys = straight;
				return 4;
			}
			if (ranks[0].Length == 3)
			{
				keys = ranks[0];
				return 3;
			}
			if (ranks[0].Length == 2 && ranks[1].Length == 2)
			{
				keys = ranks[0].Concat(ranks[1]).ToArray();
				return 2;
			}
			if (ranks[0].Length == 2 && High(ranks[0][0]) == 14)
			{
				keys = ranks[0];
				return 1;
			}
			keys = new int[0];
			return 0;
		}

		/// <summary>A card's rank (1 to 13, a suit's cards 16 apart), the ace counted high (14).</summary>
		static int High(int card)
		{
			return card % 16 == 1 ? 14 : card % 16;
		}

		/// <summary>The highest five ranks in a row among the cards (the ace high or low), highest first; null when there is none.</summary>
		static int[] Straight(IEnumerable<int> cards)
		{
			for (int high = 14; high >= 5; high--)
			{
				int[] run = Enumerable.Range(high - 4, 5).Reverse().Select(r => cards.FirstOrDefault(c => c % 16 == (r == 14 ? 1 : r))).ToArray();
				if (!run.Contains(0))
				{
					return run;
				}
			}
			return null;
		}

		/// <summary>Answers the room list (cmd 28) with game message 12: each room with who plays there and the jackpots of the four best hands, all under the first room type.</summary>
		public override void QueryRoomList(World world, Session session, int roomType)
		{
			int type = (int)ClientProto.enRoomType.enRoomType_Smallest;
			Reply(session, 12, new SC_SUBS_QUERY_ROOMLIST
			{
				roomType = type, roomTypeList = new[] { type }, willShowMessage = "",
				roomList = RoomIds.Select(r => new RoomUnit
				{
					roomId = int.Parse(r), nowName = world.InRoom(Id, r).Select(s => s.Account.NickName).FirstOrDefault() ?? "",
					royal = JackpotValues[10], k5 = JackpotValues[9], str = JackpotValues[8], k4 = JackpotValues[7], hisToday = new int[0], hisYesterday = new int[0],
				}).ToArray(),
			});
		}

		public override void Leave(World world, Session session)
		{
			Seat seat;
			if (seats.TryGetValue(session, out seat))
			{
				Win(world, session, seat.Credit);
				seats.Remove(session);
			}
			base.Leave(world, session);
		}

		/// <summary>The room's state: the blind, what a coin is worth and the player's round.</summary>
		protected override object RoomPrivate(World world, Session session)
		{
			Seat seat = Of(session);
			SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS
			{
				logicSeq = session.LogicSeq, gameUniqueId = seat.UniqueId, gameStatus = State(seat), nowPlayer = Player(session, seat),
				fullSet = seat.Full, mWinGet = JackpotValues, bBet = new int[4],
			};
			return new PveRoomPoker7Info { blind = Blind, coinToCash = CoinCredit, callInCoin = CoinCredit, gameStatus = status };
		}
	}
}
