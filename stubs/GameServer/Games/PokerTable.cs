// A stand-in for the game's server: the table of the Texas (4) and Domino (5) games, which share their messages (TexaspokerProto). It deals, takes the seats' bets in turn and pays the pot; it judges no hand.
using System;
using System.Collections.Generic;
using System.Linq;
using TexaspokerProto;

namespace GameServer.Games
{
	/// <summary>
	/// A round starts when a player sits at an idle table (and again each second while players
	/// sit and no round runs, once the client has shown the last result). Each step deals cards
	/// (to the hand or to the table), then every seat still in bets in chair order until the bets
	/// are level; after the last step the pot goes to the first seat still in. A fold that leaves
	/// one seat ends the round at once.
	/// Sub-commands: 1 hand cards, 2 public cards, 3 notice bet, 4 bet, 5 result, 7 start,
	/// 12 pot list, 14 add chips; the client sends 4 (bet), 6 (buy jackpot), 14 (add chips).
	/// </summary>
	public abstract class PokerTable : Game
	{
		protected const int SmallBlind = 50;
		/// <summary>The client shows a result's hands, then each pot, then its end, each step this many seconds after the last.</summary>
		const int ResultStepSeconds = 4;
		/// <summary>How long the client shows a result before the next round may be dealt: the hands now, the one pot a step later, the end a step after that.</summary>
		protected double ResultSeconds = ResultStepSeconds * 2;

		/// <summary>One step of a round: cards dealt to each hand and to the table, then a betting round.</summary>
		protected struct Step
		{
			public int HandCards;
			public int PublicCards;
		}

		protected sealed class Round
		{
			public List<Session> Seats = new List<Session>();
			public HashSet<Session> Folded = new HashSet<Session>();
			public HashSet<Session> Acted = new HashSet<Session>();
			public Dictionary<Session, List<int>> Hands = new Dictionary<Session, List<int>>();
			public Dictionary<Session, long> TurnBet = new Dictionary<Session, long>();
			public List<int> Board = new List<int>();
			public List<int> Deck;
			public int Step;
			public int Acting;
			public long Pot;
			public int UniqueId;
		}

		/// <summary>The chips each seated player brought to the table.</summary>
		protected readonly Dictionary<Session, long> Stacks = new Dictionary<Session, long>();
		readonly Dictionary<string, Round> rounds = new Dictionary<string, Round>();
		/// <summary>When the client has shown each room's last result, and the next round may be dealt.</summary>
		readonly Dictionary<string, DateTime> resultShown = new Dictionary<string, DateTime>();
		int nextUniqueId = 1;

		protected PokerTable(string id) : base(id)
		{
		}

		protected abstract Step[] Steps { get; }

		/// <summary>The server ids of a full deck.</summary>
		protected abstract int[] NewDeck();

		/// <summary>The card type the result shows for a hand (CmpPlayer.cardType).</summary>
		protected virtual int CardType(List<int> hand)
		{
			return 0;
		}

		/// <summary>The hand cards message of a step, with the whole hand dealt so far; Domino marks its first one.</summary>
		protected virtual SC_SUBS_SEND_HAND_CARD HandCardMessage(List<int> cards, int step)
		{
			return new SC_SUBS_SEND_HAND_CARD { cardList = cards.ToArray() };
		}

		public override void SitDown(World world, Session session, long takeIn, int asked = -1)
		{
			int chair = session.Chair;
			base.SitDown(world, session, takeIn, asked);
			if (chair >= 0 || session.Chair < 0)
			{
				return;
			}
			long stack = Math.Max(MinGold, Math.Min(takeIn, Math.Min(MaxGold, session.Account.Balance)));
			Bet(world, session, stack);
			Stacks[session] = stack;
			StartRound(world, session.RoomId);
		}

		public override void StandUp(World world, Session session)
		{
			Round round;
			if (rounds.TryGetValue(session.RoomId, out round) && round.Seats.Contains(session) && !round.Folded.Contains(session))
			{
				Act(world, round, session, (int)DominoProto.enTPBetState.enTPBetState_FOLD, 0);
			}
			long stack;
			if (Stacks.TryGetValue(session, out stack))
			{
				Win(world, session, stack);
				Stacks.Remove(session);
			}
			base.StandUp(world, session);
		}

		public override void Tick(World world)
		{
			foreach (string roomId in world.InRooms.Where(s => s.GameId == Id && s.Chair >= 0).Select(s => s.RoomId).Distinct().ToArray())
			{
				StartRound(world, roomId);
			}
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			Round round;
			rounds.TryGetValue(session.RoomId ?? string.Empty, out round);
			switch (subcmd)
			{
				case 4:
					if (round != null && round.Seats[round.Acting] == session)
					{
						CS_SUBS_SEND_BET bet = Read<CS_SUBS_SEND_BET>(payload);
						Act(world, round, session, bet.betType, bet.betCount);
					}
					return true;
				case 6:
					CS_SUBS_BUY_JACKPOT buy = Read<CS_SUBS_BUY_JACKPOT>(payload);
					Reply(session, 6, new SC_SUBS_BUY_JACKPOT { result = true, jackpotVal = buy.jackpotVal });
					return true;
				case 14:
					if (Stacks.ContainsKey(session))
					{
						CS_SUBS_ADD_CHIPS add = Read<CS_SUBS_ADD_CHIPS>(payload);
						long amount = Math.Min(add.addToJetton, MaxGold - Stacks[session]);
						if (amount > 0 && Bet(world, session, amount))
						{
							Stacks[session] += amount;
						}
						ToRoomInStep(world, session.RoomId, 14, m => new SC_SUBS_ADD_CHIPS { iCharId = session.Chair, addToJetton = Stacks[session], allPacketJetton = session.Account.Balance, logicSeq = m.NextLogicSeq() });
					}
					return true;
				case 11:
				case 15:
					return true;
			}
			return false;
		}

		/// <summary>The last card dealt to the seat's hand this round; -1 when it has none.</summary>
		protected int LastCard(Session seat)
		{
			Round round;
			if (seat.RoomId != null && rounds.TryGetValue(seat.RoomId, out round) && round.Hands.ContainsKey(seat) && round.Hands[seat].Count > 0)
			{
				return round.Hands[seat].Last();
			}
			return -1;
		}

		/// <summary>Sends each member of the room its own copy, built with its next logic sequence.</summary>
		protected void ToRoomInStep(World world, string roomId, int subcmd, Func<Session, object> message)
		{
			foreach (Session member in world.InRoom(Id, roomId).ToArray())
			{
				member.SendGame(Id, subcmd, message(member));
			}
		}

		void StartRound(World world, string roomId)
		{
			DateTime shown;
			if (rounds.ContainsKey(roomId) || resultShown.TryGetValue(roomId, out shown) && DateTime.UtcNow < shown)
			{
				return;
			}
			Round round = new Round();
			round.Seats = world.InRoom(Id, roomId).Where(s => s.Chair >= 0 && Stacks.ContainsKey(s) && Stacks[s] > 0).OrderBy(s => s.Chair).ToList();
			if (round.Seats.Count == 0)
			{
				return;
			}
			round.UniqueId = nextUniqueId++;
			round.Deck = NewDeck().OrderBy(c => Random.Next()).ToList();
			rounds[roomId] = round;
			foreach (Session seat in round.Seats)
			{
				round.Hands[seat] = new List<int>();
				round.TurnBet[seat] = 0;
			}
			// The first seat is the button and posts the small blind, the next one the big blind.
			for (int i = 0; i < Math.Min(2, round.Seats.Count); i++)
			{
				Take(round, round.Seats[i], SmallBlind * (i + 1));
			}
			ChairStatus[] chairs = round.Seats.Select((s, i) => new ChairStatus
			{
				charId = s.Chair, playerid = s.Account.Id, playerNickName = s.Account.NickName, bIsSet = true, isPlaying = true,
				iTurnJetton = round.TurnBet[s], totalJetton = Stacks[s], allPacketJetton = s.Account.Balance,
				betType = i == 0 ? (int)DominoProto.enTPBetState.enTPBetState_SMALLBLIND : i == 1 ? (int)DominoProto.enTPBetState.enTPBetState_BIGBLIND : 0,
			}).ToArray();
			ToRoomInStep(world, roomId, 7, m => new SC_SUBS_GAME_START { playerIdList = chairs, button = round.Seats[0].Chair, gameUniqueId = round.UniqueId, smallBlind = SmallBlind, logicSeq = m.NextLogicSeq() });
			BeginStep(world, roomId, round);
		}

		void BeginStep(World world, string roomId, Round round)
		{
			Step step = Steps[round.Step];
			if (step.HandCards > 0)
			{
				foreach (Session member in world.InRoom(Id, roomId).ToArray())
				{
					List<int> dealt = new List<int>();
					if (round.Hands.ContainsKey(member))
					{
						for (int i = 0; i < step.HandCards; i++)
						{
							dealt.Add(Draw(round));
						}
						round.Hands[member].AddRange(dealt);
					}
					SC_SUBS_SEND_HAND_CARD cards = HandCardMessage(round.Hands.ContainsKey(member) ? round.Hands[member] : dealt, round.Step);
					cards.logicSeq = member.NextLogicSeq();
					member.SendGame(Id, 1, cards);
				}
			}
			if (step.PublicCards > 0)
			{
				int[] board = Enumerable.Range(0, step.PublicCards).Select(i => Draw(round)).ToArray();
				round.Board.AddRange(board);
				ToRoomInStep(world, roomId, 2, m => new SC_SUBS_SEND_PUBLIC_CARDS { publicCardList = board, logicSeq = m.NextLogicSeq() });
			}
			round.Acted.Clear();
			round.Acting = round.Seats.FindIndex(s => !round.Folded.Contains(s));
			NoticeBet(world, roomId, round);
		}

		int Draw(Round round)
		{
			int card = round.Deck[0];
			round.Deck.RemoveAt(0);
			return card;
		}

		void Take(Round round, Session seat, long amount)
		{
			amount = Math.Max(0, Math.Min(amount, Stacks[seat]));
			Stacks[seat] -= amount;
			round.TurnBet[seat] += amount;
		}

		void NoticeBet(World world, string roomId, Round round)
		{
			Session seat = round.Seats[round.Acting];
			long max = round.TurnBet.Values.Max();
			long call = Math.Min(max - round.TurnBet[seat], Stacks[seat]);
			ToRoomInStep(world, roomId, 3, m => new SC_SUBS_NOTICE_BET
			{
				iCharId = seat.Chair, remaindSec = 15, bShowCheck = call == 0, bShowBet = max == 0, callValue = call,
				iAllInVal = call >= Stacks[seat] ? Stacks[seat] : 0, iCurTurnMaxJetton = max, iRaiseLeast = SmallBlind * 2,
				iTurnJetton = round.TurnBet[seat], iAllInMost = Stacks[seat], iMyJetton = Stacks[seat],
				iPot = round.Pot, bCanPot1 = round.Pot <= Stacks[seat], bCanPot3 = round.Pot * 3 <= Stacks[seat], bCanPot5 = round.Pot * 5 <= Stacks[seat],
				logicSeq = m.NextLogicSeq(),
			});
		}

		/// <summary>
		/// A seat's action: 1 fold, 2 check, 3 all in, 4 call (betCount the call), 5 bet and 8 raise
		/// (betCount the chips added).
		/// </summary>
		void Act(World world, Round round, Session seat, int betType, long betCount)
		{
			string roomId = seat.RoomId;
			long max = round.TurnBet.Values.Max();
			long before = round.TurnBet[seat];
			switch ((DominoProto.enTPBetState)betType)
			{
				case DominoProto.enTPBetState.enTPBetState_FOLD:
					round.Folded.Add(seat);
					break;
				case DominoProto.enTPBetState.enTPBetState_ALLIN:
					Take(round, seat, Stacks[seat]);
					break;
				case DominoProto.enTPBetState.enTPBetState_CALL:
					Take(round, seat, max - before);
					break;
				case DominoProto.enTPBetState.enTPBetState_BET:
				case DominoProto.enTPBetState.enTPBetState_RAISE:
					Take(round, seat, Math.Max(betCount, max - before));
					break;
			}
			round.Acted.Add(seat);
			long put = round.TurnBet[seat] - before;
			ToRoomInStep(world, roomId, 4, m => new SC_SUBS_SEND_BET { iCharId = seat.Chair, betType = betType, betCount = put, totalJetton = Stacks[seat], allPacketJetton = seat.Account.Balance, logicSeq = m.NextLogicSeq() });

			List<Session> live = round.Seats.Where(s => !round.Folded.Contains(s)).ToList();
			if (live.Count == 0 || (live.Count <= 1 && round.Seats.Count > 1))
			{
				CollectPot(world, roomId, round);
				Result(world, roomId, round, true);
				return;
			}
			long level = live.Max(s => round.TurnBet[s]);
			Session next = live.FirstOrDefault(s => Stacks[s] > 0 && (!round.Acted.Contains(s) || round.TurnBet[s] < level));
			if (next != null)
			{
				round.Acting = round.Seats.IndexOf(next);
				NoticeBet(world, roomId, round);
				return;
			}
			CollectPot(world, roomId, round);
			if (live.Count == 0 || round.Step + 1 >= Steps.Length)
			{
				Result(world, roomId, round, false);
				return;
			}
			round.Step++;
			BeginStep(world, roomId, round);
		}

		void CollectPot(World world, string roomId, Round round)
		{
			foreach (Session seat in round.Seats)
			{
				round.Pot += round.TurnBet[seat];
				round.TurnBet[seat] = 0;
			}
			ToRoomInStep(world, roomId, 12, m => new SC_SUBS_UPDATE_POTLIST { potList = new[] { round.Pot }, potShow = new[] { round.Pot }, logicSeq = m.NextLogicSeq() });
		}

		/// <summary>The pot goes to the first seat still in (the only one after the others folded).</summary>
		void Result(World world, string roomId, Round round, bool directOver)
		{
			Session winner = round.Seats.FirstOrDefault(s => !round.Folded.Contains(s)) ?? round.Seats[0];
			Stacks[winner] += round.Pot;
			CmpPlayer[] players = round.Seats.Select(s => new CmpPlayer
			{
				CharId = s.Chair, playerid = s.Account.Id, nickName = s.Account.NickName, directOver = directOver && s == winner,
				winJetton = s == winner ? round.Pot : 0, cardType = CardType(round.Hands[s]), holeCards = round.Hands[s].ToArray(),
				cardList = round.Hands[s].Concat(round.Board).Take(5).ToArray(), totalJetton = Stacks.ContainsKey(s) ? Stacks[s] : 0, allPacketJetton = s.Account.Balance,
			}).ToArray();
			PotCmpRes pot = new PotCmpRes { CmpPlayerList = players.Where(p => p.CharId == winner.Chair).ToArray(), WinnerList = new[] { winner.Chair }, ShowKeyCard = new int[0], winNoticeType = 1 };
			ToRoomInStep(world, roomId, 5, m => new SC_SUBS_COMP_CARDS_RES { GameResult = new[] { pot }, AllPlayerCmpRes = players, AllJackpotWinRes = new JackpotRes[0], logicSeq = m.NextLogicSeq() });
			resultShown[roomId] = DateTime.UtcNow.AddSeconds(ResultSeconds);
			foreach (Session seat in round.Seats)
			{
				AddHistory(seat, new GameHistory
				{
					uniqueId = round.UniqueId, roomType = RoomType(roomId), roomId = int.Parse(roomId), mxPlayer = MaxMembers, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(),
					selfChair = seat.Chair, Button = round.Seats[0].Chair, publicCardList = round.Board.ToArray(), smallBlindCount = SmallBlind, bigBlindCount = SmallBlind * 2,
					memList = Enumerable.Range(0, MaxMembers).Select(c => round.Seats.FirstOrDefault(s => s.Chair == c)).Select((s, c) => s == null ? new hisMemberInfo { iChairId = c } : new hisMemberInfo { bIsSet = true, bIsPlay = true, name = s.Account.NickName, iChairId = s.Chair, icon = s.Account.Icon, winJetton = s == winner ? round.Pot : 0, totalJetton = Stacks.ContainsKey(s) ? Stacks[s] : 0, handCards = round.Hands[s].ToArray() }).ToArray(),
				});
			}
			rounds.Remove(roomId);
		}

		/// <summary>The room's state for fixRoomPrivate: limits, blinds and the round in progress.</summary>
		protected override object RoomPrivate(World world, Session session)
		{
			Round round;
			rounds.TryGetValue(session.RoomId, out round);
			SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS { logicSeq = session.LogicSeq, myAllPackageMoney = session.Account.Balance, curOpChair = -1, button = 0 };
			status.chairStatusList = world.InRoom(Id, session.RoomId).Where(s => s.Chair >= 0).Select(s => new ChairStatus
			{
				charId = s.Chair, playerid = s.Account.Id, playerNickName = s.Account.NickName, bIsSet = true,
				totalJetton = Stacks.ContainsKey(s) ? Stacks[s] : 0, allPacketJetton = s.Account.Balance, throughCardShow = -1,
				isPlaying = round != null && round.Seats.Contains(s) && !round.Folded.Contains(s),
				iTurnJetton = round != null && round.TurnBet.ContainsKey(s) ? round.TurnBet[s] : 0,
				holeCards = round != null && s == session && round.Hands.ContainsKey(s) ? round.Hands[s].ToArray() : null,
			}).ToArray();
			if (round != null)
			{
				status.gameUniqueId = round.UniqueId;
				status.gameStatus = (int)DominoProto.enGameState.enGameState_playing;
				status.button = round.Seats[0].Chair;
				status.potList = new[] { round.Pot };
				status.potShow = status.potList;
				status.publicCardList = round.Board.ToArray();
				status.curOpChair = round.Seats[round.Acting].Chair;
			}
			return new DominoProto.FixRoomTexasInfo
			{
				minGold = MinGold, maxGold = MaxGold, smallStake = SmallBlind, buyjackpot1 = 10, buyjackpot2 = 20, buyjackpot3 = 50,
				royalFlushTimes = 100, straightFlushTimes = 50, fourKindTimes = 20, fullHouseTimes = 5, gameStatus = status,
			};
		}
	}
}
