// A stand-in for the game's server: the Big Two table (game "14"). It deals thirteen cards to each seat, passes the turn round the seats and ends the round when a hand is empty; it judges no play. A player alone at a table gets the house as second seat, which plays singles.
using System;
using System.Collections.Generic;
using System.Linq;
using Big2Proto;

namespace GameServer.Games
{
	/// <summary>
	/// Sub-commands: 1 hand cards, 2 notice bet, 3 play or pass, 4 result, 5 start, 7 back to the
	/// lobby, 8 stand up (both at once between rounds, else at the round's end), 9 room list,
	/// 11 cancel autoplay. A round starts when a player sits at an idle table.
	/// The house leads its lowest single, beats a single with its lowest higher one, else passes.
	/// </summary>
	public sealed class Game14 : Game
	{
		const int Stake = 100;

		sealed class Round
		{
			public List<Session> Seats;
			public Dictionary<Session, List<int>> Hands = new Dictionary<Session, List<int>>();
			public int Acting;
			public int[] LastPlay = new int[0];
			public enTPCardType LastType = enTPCardType.CT_INVALID;
			public Session LastPlayer;
			public int UniqueId;
			/// <summary>The lowest card dealt: the first play of the round must hold it; -1 after.</summary>
			public int MustHave;
		}

		readonly Dictionary<string, Round> rounds = new Dictionary<string, Round>();
		readonly HashSet<Session> house = new HashSet<Session>();
		/// <summary>The seats that asked, during a round, to go back to the lobby or to stand up at its end.</summary>
		readonly HashSet<Session> willLobby = new HashSet<Session>(), willStandUp = new HashSet<Session>();
		int nextUniqueId = 1;

		public Game14() : base("14")
		{
			MaxMembers = 4;
		}

		public override void SitDown(World world, Session session, long takeIn, int asked = -1)
		{
			int chair = session.Chair;
			base.SitDown(world, session, takeIn, asked);
			if (chair < 0 && session.Chair >= 0)
			{
				if (!house.Contains(session) && !world.InRoom(Id, session.RoomId).Any(s => s != session && s.Chair >= 0))
				{
					Session seat = new Session(null) { Account = new Account { Id = "house" + session.RoomId, NickName = "house", Balance = MaxGold }, GameId = Id, RoomId = session.RoomId };
					house.Add(seat);
					world.InRooms.Add(seat);
					base.SitDown(world, seat, 0);
				}
				StartRound(world, session.RoomId);
			}
		}

		/// <summary>The room list (game message 9): each room's stake and, chair by chair, the icon and name of who sits there (icon -1 when empty).</summary>
		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_ROOMLIST list = new SC_SUBS_QUERY_ROOMLIST { roomType = roomType, willShowMessage = "" };
			list.roomList = RoomIds.Select(r =>
			{
				Session[] chairs = Enumerable.Range(0, MaxMembers).Select(c => world.InRoom(Id, r).FirstOrDefault(s => s.Chair == c)).ToArray();
				return new RoomUnit
				{
					roomId = int.Parse(r), blind = Stake, playerCount = chairs.Count(s => s != null),
					playerIcon = chairs.Select(s => s == null ? -1 : int.Parse(s.Account.Icon)).ToArray(), playerName = chairs.Select(s => s == null ? "" : s.Account.NickName).ToArray(),
				};
			}).ToArray();
			Reply(session, (int)command.SUBS_QUERY_ROOMLISTS, list);
		}

		/// <summary>Orders cards as the client does: rank 3 lowest up to A and 2 (server rank 1 and 2), then suit (server suits 0, 2, 1, 3).</summary>
		static int Value(int card)
		{
			int rank = card % 16, suit = card / 16;
			return (rank <= 2 ? rank + 13 : rank) * 10 + (suit == 1 ? 3 : suit == 2 ? 2 : suit + 1);
		}

		public override void Tick(World world)
		{
			foreach (string roomId in world.InRooms.Where(s => s.GameId == Id && s.Chair >= 0 && !house.Contains(s)).Select(s => s.RoomId).Distinct().ToArray())
			{
				StartRound(world, roomId);
			}
		}

		void ToRoomInStep(World world, string roomId, int subcmd, Func<Session, object> message)
		{
			foreach (Session member in world.InRoom(Id, roomId).ToArray())
			{
				member.SendGame(Id, subcmd, message(member));
			}
		}

		void StartRound(World world, string roomId)
		{
			if (rounds.ContainsKey(roomId))
			{
				return;
			}
			List<Session> seats = world.InRoom(Id, roomId).Where(s => s.Chair >= 0).OrderBy(s => s.Chair).ToList();
			if (seats.Count == 0)
			{
				return;
			}
			Round round = new Round { Seats = seats, UniqueId = nextUniqueId++ };
			List<int> deck = Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).OrderBy(c => Random.Next()).ToList();
			for (int i = 0; i < seats.Count; i++)
			{
				round.Hands[seats[i]] = deck.Skip(i * 13).Take(13).ToList();
			}
			round.MustHave = round.Hands.Values.SelectMany(h => h).OrderBy(Value).First();
			round.Acting = seats.FindIndex(s => round.Hands[s].Contains(round.MustHave));
			rounds[roomId] = round;
			ChairStatus[] chairs = seats.Select(s => new ChairStatus { charId = s.Chair, playerid = s.Account.Id, totalJetton = s.Account.Balance, isPlaying = true, cardCount = 13 }).ToArray();
			ToRoomInStep(world, roomId, 5, m => new SC_SUBS_GAME_START { playerIdList = chairs, gameUniqueId = round.UniqueId, logicSeq = m.NextLogicSeq() });
			ToRoomInStep(world, roomId, 1, m => new SC_SUBS_SEND_HAND_CARD { cardList = round.Hands.ContainsKey(m) ? round.Hands[m].ToArray() : new int[0], logicSeq = m.NextLogicSeq() });
			NoticeBet(world, roomId, round);
		}

		/// <summary>Gives the turn to the acting seat: to lead (the first time with the lowest card), or to beat the last play.</summary>
		void NoticeBet(World world, string roomId, Round round)
		{
			Session seat = round.Seats[round.Acting];
			bool lead = round.LastPlayer == null || round.LastPlayer == seat;
			ToRoomInStep(world, roomId, 2, m => new SC_SUBS_NOTICE_BET
			{
				iCharId = seat.Chair, turnSec = 15, selfTurnSec = 15,
				buttonState = lead ? enButtonState.enButtonState_justPlay : enButtonState.enButtonState_passAndPlay,
				playCardType = lead ? enTPCardType.CT_INVALID : round.LastType, bigThancardList = lead ? new int[0] : round.LastPlay, mustHaveCard = round.MustHave,
				logicSeq = m.NextLogicSeq(),
			});
			if (house.Contains(seat))
			{
				int[] single = round.Hands[seat].Where(c => lead || round.LastType == enTPCardType.CT_SINGLE && Value(c) > Value(round.LastPlay[0])).OrderBy(Value).Take(1).ToArray();
				Play(world, round, seat, new CS_SUBS_SEND_BET { betType = single.Length > 0 ? enTPBetState.enTPBetState_PLAY : enTPBetState.enTPBetState_PASS, playCardType = single.Length > 0 ? enTPCardType.CT_SINGLE : enTPCardType.CT_INVALID, cardList = single });
			}
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			Round round;
			rounds.TryGetValue(session.RoomId ?? string.Empty, out round);
			switch (subcmd)
			{
				case 3:
					if (round != null && round.Seats[round.Acting] == session)
					{
						Play(world, round, session, Read<CS_SUBS_SEND_BET>(payload));
					}
					return true;
				case 7:
					Reply(session, 7, new SC_SUBS_WILL_LOBBY { logicSeq = session.NextLogicSeq() });
					if (round != null && round.Seats.Contains(session))
					{
						willStandUp.Remove(session);
						willLobby.Add(session);
					}
					else
					{
						Leave(world, session);
					}
					return true;
				case 8:
					bool inRound = round != null && round.Seats.Contains(session);
					Reply(session, 8, new SC_SUBS_WILL_STANDUP { iCharId = session.Chair, willStandUp = inRound, logicSeq = session.NextLogicSeq() });
					if (inRound)
					{
						willLobby.Remove(session);
						willStandUp.Add(session);
					}
					else if (session.Chair >= 0)
					{
						StandUp(world, session);
					}
					return true;
				case 11:
					Reply(session, 11, new SC_SUBS_CANCEL_AUTOPLAY { chairId = session.Chair, logicSeq = session.NextLogicSeq() });
					return true;
				case 15:
					return true;
			}
			return false;
		}

		/// <summary>A play takes its cards out of the hand; a pass leaves the hand to beat as it is.</summary>
		void Play(World world, Round round, Session seat, CS_SUBS_SEND_BET bet)
		{
			string roomId = seat.RoomId;
			int[] cards = bet.cardList ?? new int[0];
			bool play = bet.betType == enTPBetState.enTPBetState_PLAY && cards.Length > 0;
			bool isNewPlay = round.LastPlayer == null || round.LastPlayer == seat;
			if (round.MustHave >= 0 && !(play && cards.Contains(round.MustHave)))
			{
				seat.SendGame(Id, 3, new SC_SUBS_SEND_BET { iCharId = seat.Chair, isOk = false, error = "the first play must hold the lowest card", logicSeq = seat.NextLogicSeq() });
				NoticeBet(world, roomId, round);
				return;
			}
			round.MustHave = -1;
			if (play)
			{
				round.Hands[seat].RemoveAll(c => cards.Contains(c));
				round.LastPlay = cards;
				round.LastType = bet.playCardType;
				round.LastPlayer = seat;
			}
			int left = round.Hands[seat].Count;
			ToRoomInStep(world, roomId, 3, m => new SC_SUBS_SEND_BET
			{
				iCharId = seat.Chair, isOk = true, betType = play ? enTPBetState.enTPBetState_PLAY : enTPBetState.enTPBetState_PASS,
				playCardType = play ? bet.playCardType : enTPCardType.CT_INVALID, cardList = play ? cards : new int[0],
				leftCardCount = left, isNewPlay = play && isNewPlay, logicSeq = m.NextLogicSeq(),
			});
			if (left == 0)
			{
				Result(world, roomId, round, seat);
				return;
			}
			round.Acting = (round.Acting + 1) % round.Seats.Count;
			NoticeBet(world, roomId, round);
		}

		/// <summary>Each other seat pays the stake for every card it still holds to the seat that went out.</summary>
		void Result(World world, string roomId, Round round, Session winner)
		{
			long won = 0;
			List<CmpPlayer> players = new List<CmpPlayer>();
			foreach (Session seat in round.Seats.Where(s => s != winner))
			{
				long lost = Math.Min(seat.Account.Balance, round.Hands[seat].Count * Stake);
				Bet(world, seat, lost);
				won += lost;
				players.Add(new CmpPlayer { CharId = seat.Chair, playerid = seat.Account.Id, nickName = seat.Account.NickName, winJetton = -lost, finalJetton = seat.Account.Balance });
			}
			Win(world, winner, won);
			players.Insert(0, new CmpPlayer { CharId = winner.Chair, playerid = winner.Account.Id, nickName = winner.Account.NickName, winJetton = won, finalJetton = winner.Account.Balance });
			ToRoomInStep(world, roomId, 4, m => new SC_SUBS_COMP_CARDS_RES { AllPlayerCmpRes = players.ToArray(), logicSeq = m.NextLogicSeq() });
			foreach (Session seat in round.Seats)
			{
				AddHistory(seat, new GameHistory
				{
					uniqueId = round.UniqueId, roomId = int.Parse(roomId), time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), blind = Stake, chair = seat.Chair,
					handLeftCard = round.Hands[seat].ToArray(),
					memList = round.Seats.Select(s => new hisMemberInfo { iChairId = s.Chair, name = s.Account.NickName, icon = int.Parse(s.Account.Icon), winJetton = players.First(p => p.CharId == s.Chair).winJetton, totalJetton = s.Account.Balance, cardCount = round.Hands[s].Count }).ToArray(),
				});
			}
			rounds.Remove(roomId);
			foreach (Session seat in round.Seats)
			{
				if (willLobby.Remove(seat))
				{
					Leave(world, seat);
				}
				else if (willStandUp.Remove(seat))
				{
					StandUp(world, seat);
				}
			}
		}

		/// <summary>The room's state: the stake and, chair by chair, who sits and plays.</summary>
		protected override object RoomPrivate(World world, Session session)
		{
			Round round;
			rounds.TryGetValue(session.RoomId, out round);
			SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS { logicSeq = session.LogicSeq, myAllPackageMoney = session.Account.Balance, curOpChair = -1 };
			status.gameStatus = round == null ? (int)enGameState.enGameState_normal : (int)enGameState.enGameState_playing;
			status.chairStatusList = Enumerable.Range(0, MaxMembers).Select(chair =>
			{
				Session s = world.InRoom(Id, session.RoomId).FirstOrDefault(m => m.Chair == chair);
				bool playing = s != null && round != null && round.Hands.ContainsKey(s);
				return new ChairStatus
				{
					charId = chair, playerid = s == null ? null : s.Account.Id, totalJetton = s == null ? 0 : s.Account.Balance, isPlaying = playing,
					cardCount = playing ? round.Hands[s].Count : 0, holeCards = playing && s == session ? round.Hands[s].ToArray() : new int[0], playCardList = new int[0],
				};
			}).ToArray();
			if (round != null)
			{
				status.gameUniqueId = round.UniqueId;
				status.curOpChair = round.Seats[round.Acting].Chair;
			}
			return new FixRoomBig2Info { smallStake = Stake, gameStatus = status };
		}
	}
}
