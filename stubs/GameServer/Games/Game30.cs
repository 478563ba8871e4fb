// A stand-in for the game's server: Five Joker video poker (game "30"). It deals five cards from a shuffled deck (no jokers) and replaces the ones not held; the hand then drawn pays its pay-table odds times the bet, which the player saves or gambles. The gamble draws a card: high (8 to K) or low (A to 7) as guessed doubles the stake.
using System;
using System.Collections.Generic;
using System.Linq;
using JokerPokerProto;
using Newtonsoft.Json.Linq;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 deal, 2 hold, 12 gamble start, 13 gamble guess, 14 gamble end, 17 save,
	/// 18 balance, 19 jackpot; lobby command 302 answers the history (15) and the round log (20).
	/// </summary>
	public sealed class Game30 : Game
	{
		/// <summary>A room type travels as type * 1000 + jackpot.</summary>
		const int RoomTypeKey = 1000;
		static readonly int[] BetSteps = { 1, 2, 5, 10 };
		/// <summary>What each hand pays, in bets, by its type (enTPCardType 1 to 12); the table lists all twelve.</summary>
		static readonly int[] Pays = { 1, 1, 3, 5, 7, 10, 10, 60, 120, 200, 500, 500 };

		sealed class Seat
		{
			public int Bet = BetSteps[0];
			public long Periode;
			public List<int> Deck = new List<int>();
			public int[] Cards = new int[0];
			public long Gamble;
			public readonly List<int> CardHistory = new List<int>();
		}

		readonly Dictionary<Session, Seat> seats = new Dictionary<Session, Seat>();
		/// <summary>Each round's log (the steps the record page lists) by its periode.</summary>
		readonly Dictionary<long, JArray> logs = new Dictionary<long, JArray>();
		/// <summary>The winning hands that the room history lists: those of a full house (enTPCardType 6) or better, which its page names.</summary>
		readonly List<HistoryDetail> history = new List<HistoryDetail>();
		long nextPeriode = 1000;
		long local = 10000, online = 100000;
		/// <summary>The shuffle and the gamble's draw; a test may seed it.</summary>
		public Random Cards = new Random();

		public Game30() : base("30")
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

		static long Now()
		{
			return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
		}

		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_ROOMLIST list = new SC_SUBS_QUERY_ROOMLIST();
			list.roomType = roomType == 0 ? RoomTypeKey + 1 : roomType;
			list.roomTypeList = new[] { 1 };
			list.jackpotRoomType = new[] { new RoomTyJackPot { roomType = 1, jackpotList = new[] { 1 } } };
			list.roomList = RoomIds.Select(r => new RoomUnit { roomId = int.Parse(r), playerName = world.InRoom(Id, r).Select(s => s.Account.NickName).FirstOrDefault() ?? "", localJackPotScore = local, history = new HistorySnapshotNew[0] }).ToArray();
			list.OnlineJackPotScore = online;
			list.willShowMessage = "";
			Reply(session, (int)command.SUBS_QUERY_ROOMLIST, list);
		}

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

		public override void Leave(World world, Session session)
		{
			session.Chair = -1;
			base.Leave(world, session);
		}

		protected override object RoomPrivate(World world, Session session)
		{
			return new TableInfo
			{
				gameUniqueId = Of(session).Periode, gameStatus = enGameState.enGameState_Init, logicSeq = session.LogicSeq, roomType = 1,
				betCnt = Of(session).Bet, betArry = BetSteps, localJackpotScore = local, onlineJackpotScore = online,
				gameOddsList = Pays.Select((odds, i) => new SuperDragonProto.GameOddsUnit { type = i + 1, odds = odds }).ToArray(), sceneInfo = "", lastSubMessage = "", mLastHoldMsg = "",
			};
		}

		void Log(Session session, Seat seat, string type, int winScore)
		{
			JArray log;
			if (!logs.TryGetValue(seat.Periode, out log))
			{
				log = new JArray();
				logs[seat.Periode] = log;
			}
			string cards = string.Join(",", seat.Cards);
			log.Add(new JObject { ["type"] = type, ["name"] = session.Account.NickName, ["savetime"] = (int)Now(), ["bet"] = -seat.Bet, ["winscore"] = winScore, ["dealcardlist"] = cards, ["holdcardlist"] = cards });
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			Seat seat = Of(session);
			switch ((command)subcmd)
			{
				case command.SUBS_GAME_START:
					{
						int bet = Read<SuperDragonProto.CS_SUBS_GAME_START>(payload).iBet;
						if (!BetSteps.Contains(bet) || !Bet(world, session, bet))
						{
							return false;
						}
						// A win left unsaved is saved when the next hand is dealt.
						Win(world, session, seat.Gamble);
						seat.Gamble = 0;
						seat.Bet = bet;
						seat.Periode = ++nextPeriode;
						// Cards are suit * 16 + rank, rank 1 (A) to 13 (K).
						seat.Deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).OrderBy(c => Cards.Next()).ToList();
						seat.Cards = Take(seat, 5);
						Log(session, seat, "deal", 0);
						Reply(session, subcmd, new SC_SUBS_GAME_START { cardList = seat.Cards, iBet = bet, allPacketJetton = session.Account.Balance, periode = seat.Periode, localJackpotScore = local, onlineJackpotScore = online, logicSeq = session.NextLogicSeq() });
						return true;
					}
				case command.SUBS_HOLD_CARD:
					{
						int[] hold = Read<CS_SUBS_HOLD_CARD>(payload).holdCardIndexList ?? new int[0];
						if (seat.Cards.Length != 5)
						{
							return false;
						}
						for (int i = 0; i < 5; i++)
						{
							if (!hold.Contains(i))
							{
								seat.Cards[i] = Take(seat, 1)[0];
							}
						}
						int[] winning;
						int type = Rank(seat.Cards, out winning);
						seat.Gamble = type == 0 ? 0 : (long)seat.Bet * Pays[type - 1];
						Log(session, seat, "hold", (int)seat.Gamble);
						if (type >= (int)enTPCardType.CT_3T_1DOUBLE)
						{
							history.Add(new HistoryDetail { roomId = int.Parse(session.RoomId), periode = (int)seat.Periode, nickName = session.Account.NickName, cardType = type, Bet = seat.Bet, score = seat.Gamble, cardList = seat.Cards.ToArray(), WinCardList = winning, timeStamp = (int)Now() });
						}
						// A win may be gambled at the normal stake (enGambleBetType 1).
						Reply(session, subcmd, new SC_SUBS_HOLD_CARD { cardList = seat.Cards, clientHoldSeq = hold, winCardList = winning, winCardType = type, iWinScore = seat.Gamble, gambleButton = type == 0 ? new int[0] : new[] { 1 }, iBet = seat.Bet, allPacketJetton = session.Account.Balance, periode = seat.Periode, localJackpotScore = local, onlineJackpotScore = online, logicSeq = session.NextLogicSeq() });
						seat.Cards = new int[0];
						return true;
					}
				case command.SUBS_GAMBLE_SELECT_START:
					Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT_START { GambleAmount = seat.Gamble, cardHistory = seat.CardHistory.ToArray(), logicSeq = session.NextLogicSeq() });
					return true;
				case command.SUBS_GAMBLE_SELECT:
					{
						int card = Cards.Next(4) * 16 + Cards.Next(1, 14);
						bool big = card % 16 >= 8;
						seat.Gamble = big == Read<CS_SUBS_GAMBLE_SELECT>(payload).IsBig ? seat.Gamble * 2 : 0;
						seat.CardHistory.Add(card);
						Reply(session, subcmd, new SC_SUBS_GAMBLE_SELECT { cardValue = card, cardHistory = seat.CardHistory.ToArray(), GambleAmount = seat.Gamble, curWin = seat.Gamble, gambolWin = seat.Gamble, allPacketJetton = session.Account.Balance, bPlayNext = seat.Gamble > 0, gambleButton = new int[0], logicSeq = session.NextLogicSeq() });
						return true;
					}
				case command.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
				case command.SUBS_QUERY_SAVE_SCORE:
					Win(world, session, seat.Gamble);
					seat.Gamble = 0;
					Reply(session, subcmd, new object());
					return true;
				case command.SUBS_REFRESH_BALANCE:
					Reply(session, subcmd, new SuperDragonProto.SC_SUBS_REFRESH_BALANCE { allPacketJetton = session.Account.Balance, logicSeq = session.NextLogicSeq() });
					return true;
				case command.SUBS_QUERY_JACKPOT:
					Reply(session, subcmd, new SC_SUBS_QUERY_JACKPOT { localJackpotScore = local, onlineJackpotScore = online });
					return true;
			}
			return false;
		}

		/// <summary>
		/// The hand's type (enTPCardType; 0 pays nothing) and the cards that make it. A card is
		/// suit * 16 + rank, the ace 1; a straight runs A to 5 up to 10 to A.
		/// </summary>
		static int Rank(int[] cards, out int[] winning)
		{
			int[] ranks = cards.Select(c => c % 16).OrderBy(r => r).ToArray();
			bool flush = cards.All(c => c / 16 == cards[0] / 16);
			bool royal = ranks.SequenceEqual(new[] { 1, 10, 11, 12, 13 });
			bool straight = royal || (ranks.Distinct().Count() == 5 && ranks[4] - ranks[0] == 4);
			IGrouping<int, int>[] sets = cards.GroupBy(c => c % 16).Where(g => g.Count() > 1).OrderByDescending(g => g.Count()).ToArray();
			int largest = sets.Length > 0 ? sets[0].Count() : 1;
			// A hand of five cards pays with all five; a set pays with the cards of its sets.
			winning = cards;
			if (straight && flush)
			{
				return (int)(royal ? enTPCardType.CT_5STRAIGHT_FLUSH_RROYAL : enTPCardType.CT_5STRAIGHT_FLUSH);
			}
			if (largest == 3 && sets.Length == 2)
			{
				return (int)enTPCardType.CT_FULL_HOUSE;
			}
			if (flush || straight)
			{
				return (int)(flush ? enTPCardType.CT_5FLUSH : enTPCardType.CT_5STRAIGHT);
			}
			winning = sets.SelectMany(g => g).ToArray();
			enTPCardType type = largest == 4 ? enTPCardType.CT_4T_SINGLE
				: largest == 3 ? enTPCardType.CT_3T
				: sets.Length == 2 ? enTPCardType.CT_TWO_PAIR
				: sets.Length == 1 && sets[0].Key == 1 ? enTPCardType.CT_ACE_PAIR
				: enTPCardType.CT_NORMAL;
			if (type == enTPCardType.CT_NORMAL)
			{
				winning = new int[0];
			}
			return (int)type;
		}

		static int[] Take(Seat seat, int count)
		{
			int[] cards = seat.Deck.Take(count).ToArray();
			seat.Deck.RemoveRange(0, cards.Length);
			return cards;
		}

		public override bool Command(World world, Session session, int cmd, JObject msg)
		{
			if (cmd != (int)ClientProto.command.CMD_SINGLG_GAME_GLOBAL_MSG || (string)msg["body"]?["gameId"] != Id)
			{
				return false;
			}
			int subMsgId = (int?)msg["body"]?["subMsgId"] ?? 0;
			object answer;
			if (subMsgId == (int)command.SUBS_QUERY_ROOM_GAME_LOG)
			{
				CS_SUBS_QUERY_ROOM_GAME_LOG req = Read<CS_SUBS_QUERY_ROOM_GAME_LOG>((string)msg["body"]?["subMsg"]);
				JArray log;
				logs.TryGetValue(req.periode, out log);
				answer = new SC_SUBS_QUERY_ROOM_GAME_LOG { room_id = req.room_id, periode = req.periode, detail = (log ?? new JArray()).ToString(Newtonsoft.Json.Formatting.None) };
			}
			else
			{
				// The room history lists the big winning hands dealt in that room.
				int roomId = Read<CS_SUBS_QUERY_ROOM_HISTROY_DETAIL>((string)msg["body"]?["subMsg"]).roomId;
				answer = new SC_SUBS_QUERY_ROOM_HISTROY_DETAIL { roomId = roomId, histroyList = history.Where(h => h.roomId == roomId).ToArray() };
			}
			ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG reply = new ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG();
			reply.cmd = cmd;
			reply.body = new ClientProto.SC_CMD_SINGLG_GAME_GLOBAL_MSG_body { gameId = Id, subMsgId = subMsgId, subMsg = Json.Write(answer) };
			session.Send(reply);
			return true;
		}
	}
}
