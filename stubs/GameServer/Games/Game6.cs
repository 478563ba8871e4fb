// A stand-in for the game's server: Seven Poker (game "6"), played alone against the machine. It keeps the player's credit, deals three cards and one more for each of four bets, then settles; it pays no hand.
using System.Collections.Generic;
using System.Linq;
using Poker7Proto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 coin in, 2 coin out, 3 set full, 4 bet (5 answers a fold), 6 cards, 7
	/// result, 8 save, 9 start, 15 balance; 14 (stop win) needs no answer.
	/// </summary>
	public sealed class Game6 : Game
	{
		const int Blind = 10;
		/// <summary>The credit one coin of a coin in or out is worth.</summary>
		const int CoinCredit = 100;
		/// <summary>The jackpot of each hand from 1 to 10 (index 0 unused), for one bet: the table the client shows.</summary>
		static readonly int[] JackpotValues = { 0, 1, 2, 3, 5, 10, 20, 50, 100, 200, 500 };

		sealed class Seat
		{
			public long Credit;
			public int Full = 1;
			public List<int> Bets = new List<int>();
			public List<int> Cards = new List<int>();
			public List<int> Deck = new List<int>();
			public int UniqueId;
		}

		readonly Dictionary<Session, Seat> seats = new Dictionary<Session, Seat>();
		int nextUniqueId = 1;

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
				Deal(seat);
			}
			return seat;
		}

		void Deal(Seat seat)
		{
			seat.UniqueId = nextUniqueId++;
			seat.Bets.Clear();
			seat.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).OrderBy(c => Random.Next()).ToList();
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

		void Start(Session session, Seat seat)
		{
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
					Reply(session, subcmd, new SC_SUBS_CALL_IN { nowCoin = seat.Credit, allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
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
							Settle(session, seat, 7);
						}
					}
					else if (bet.betType == 1)
					{
						Reply(session, 5, new SC_SUBS_SEND_BET { betType = 1, betLists = seat.Bets.ToArray(), totalJetton = seat.Credit, allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
						Settle(session, seat, 7);
					}
					return true;
				case 8:
					Settle(session, seat, 8);
					return true;
				case 15:
					Reply(session, 15, new SC_SUBS_REFRESH_BALANCE { allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
					return true;
				case 14:
					return true;
			}
			return false;
		}

		/// <summary>Ends the round with the cards as they are (nothing won), keeps its history and starts the next one.</summary>
		void Settle(Session session, Seat seat, int subcmd)
		{
			Reply(session, subcmd, new SC_SUBS_COMP_CARDS_RES { nowPlayer = Player(session, seat), cardList = seat.Cards.ToArray(), ShowKeyCard = new int[0], logicSeq = session.NextLogicSeq() });
			AddHistory(session, new GameHistory
			{
				uniqueId = seat.UniqueId, roomId = int.Parse(session.RoomId), time = (int)System.DateTimeOffset.UtcNow.ToUnixTimeSeconds(), name = session.Account.NickName,
				tipe = string.Empty, bet = seat.Bets.Count * Blind, cardList = seat.Cards.ToArray(), ShowKeyCard = new int[0],
			});
			Deal(seat);
			Start(session, seat);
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
