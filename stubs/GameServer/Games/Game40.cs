// A stand-in for the game's server: the lottery (game 40), its countries and rooms, bets, balance, leaving, and its lobby queries (bet history, winning numbers, winners, a bet's detail).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ClientProto;
using LotteryProto;

namespace GameServer.Games
{
	/// <summary>
	/// A room of the lottery is a country (its draw); the room type the player picks inside it is
	/// the kind of bet. Bets are taken for the country's open periode; when its betting closes the
	/// periode is drawn and its 4D, 3D and 2D bets are settled, the other kinds stay pending.
	/// </summary>
	public sealed class Game40 : Game
	{
		/// <summary>The room types each country offers; 1 and 2 are the 4D/3D/2D room in play mode A and B.</summary>
		public readonly Dictionary<int, int[]> Countries = new Dictionary<int, int[]>
		{
			{ 1, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
			{ 2, new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
			{ 3, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
			{ 4, new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
			{ 5, new[] { 1, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
			{ 6, new[] { 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13 } },
		};

		/// <summary>The country names, and the time of day each country's betting closes for its draw.</summary>
		static readonly string[] Names = { "", "INDOLOTERE 11.30", "KOREA", "CHINA4D", "SINGAPORE", "SINGAPORE49", "INDOLOTERE 17.30" };
		static readonly TimeSpan[] Closes = { TimeSpan.Zero, new TimeSpan(11, 30, 0), new TimeSpan(18, 0, 0), new TimeSpan(19, 0, 0), new TimeSpan(17, 45, 0), new TimeSpan(18, 30, 0), new TimeSpan(17, 30, 0) };

		/// <summary>A stake is typed in thousands.</summary>
		public int Multiple = 1000;
		public int MinBet = 1000;
		public int MaxBet = 10000000;

		/// <summary>The play mode (A is true) each player chose when entering.</summary>
		readonly Dictionary<Session, bool> modeA = new Dictionary<Session, bool>();
		/// <summary>The bets each account placed, newest last.</summary>
		readonly Dictionary<string, List<oneMoveListHistory_Lottery>> bets = new Dictionary<string, List<oneMoveListHistory_Lottery>>();
		/// <summary>The numbers of each periode drawn, oldest first.</summary>
		readonly List<winNumber_Lottery> draws = new List<winNumber_Lottery>();

		public Game40() : base("40")
		{
			RoomCount = Countries.Count;
			// The periode closed last is drawn at start; it has no bets to settle.
			foreach (int country in Countries.Keys)
			{
				Draw(null, country, Periode(country) - 1);
			}
		}

		/// <summary>Each second: a country whose betting has closed since its last draw draws the periode closed.</summary>
		public override void Tick(World world)
		{
			foreach (int country in Countries.Keys.ToArray())
			{
				if (int.Parse(draws.Last(d => d.countryType == country).periode) < Periode(country) - 1)
				{
					Draw(world, country, Periode(country) - 1);
				}
			}
		}

		/// <summary>
		/// Draws a country's periode (its first prize is the one given, where a test gives one) and settles the
		/// periode's pending 4D, 3D and 2D bets against the first prize: a bet whose number is the
		/// prize's digits of its kind wins its stake times its odds into the balance, the others lose.
		/// </summary>
		public void Draw(World world, int country, int periode, string first = null)
		{
			int[] types = Countries[country];
			winNumber_Lottery draw = new winNumber_Lottery();
			draw.countryType = country;
			draw.periode = periode.ToString();
			draw.time = new DateTime(2000, 1, 1).AddDays(periode).ToString("yyyy/MM/dd", CultureInfo.InvariantCulture);
			draw.number1st = first ?? Random.Next(10000).ToString("0000");
			draw.number2st = Random.Next(10000).ToString("0000");
			draw.number3st = Random.Next(10000).ToString("0000");
			draw.d4d3d2 = types.Contains(1);
			draw.d3d3d2Specail = types.Contains(2);
			draw.jitu = types.Contains(3);
			draw.bebas = types.Contains(4);
			draw.bebas2d = types.Contains(5);
			draw.naga = types.Contains(6);
			draw.shio = types.Contains(7);
			draw.tepi = types.Contains(8);
			draw.dasar = types.Contains(9);
			draw.s5050 = types.Contains(10);
			draw.silangHomo = types.Contains(11);
			draw.kembangKempis = types.Contains(12);
			draw.kombinasi = types.Contains(13);
			draws.Add(draw);
			foreach (KeyValuePair<string, List<oneMoveListHistory_Lottery>> mine in bets)
			{
				foreach (oneMoveListHistory_Lottery ticket in mine.Value.Where(t => t.countryType == country && t.periode == draw.periode))
				{
					ticket.resultNumber_1 = draw.number1st;
					ticket.resultNumber_2 = draw.number2st;
					ticket.resultNumber_3 = draw.number3st;
					foreach (oneBetHistory_Lottery line in ticket.betDetail.Where(l => l.roomType <= 2 && l.wlShow == "Pending"))
					{
						// The history shows an empty status by the win: LOSE, or the win (scaled by 10000).
						line.wlShow = "";
						if (line.betNumber == Prize(draw.number1st, line.betType))
						{
							Account account = world.FindById(mine.Key);
							world.Change(account, line.betJetton * line.odds / 10000, "win", Id);
							account.Records[account.Records.Count - 1].Ref = ticket.strRef;
							line.win = line.betJetton * line.odds;
						}
					}
				}
			}
		}

		/// <summary>The digits of a first prize that a bet type of the 4D room plays: all four, the last three, or the front, middle or rear two.</summary>
		static string Prize(string first, int betType)
		{
			switch (betType % 20)
			{
				case 1: return first;
				case 2: return first.Substring(1);
				case 3: return first.Substring(0, 2);
				case 4: return first.Substring(1, 2);
				default: return first.Substring(2);
			}
		}

		/// <summary>The digits a bet's number holds: by its bet type in the 4D room, one in Colok jitu and bebas, two in bebas 2D, three in naga; 0 for the kinds that bet no number.</summary>
		static int Digits(int roomType, int betType)
		{
			switch (roomType)
			{
				case 1:
				case 2: return Prize("0000", betType).Length;
				case 3:
				case 4: return 1;
				case 5: return 2;
				case 6: return 3;
			}
			return 0;
		}

		/// <summary>The players whose bets of a kind (bet types 3, 4 and 5 are 2D front, middle and rear) won in a country's periode.</summary>
		IEnumerable<string> Winners(World world, int country, string periode, int kind)
		{
			return bets.Where(b => b.Value.Any(t => t.countryType == country && t.periode == periode && t.betDetail.Any(l => l.roomType <= 2 && l.betType % 20 == kind && l.win > 0)))
				.Select(b => world.FindById(b.Key).NickName);
		}

		/// <summary>The periode open for bets: the days since 2000, moving on once the day's betting has closed.</summary>
		public static int Periode(int country)
		{
			DateTime now = DateTime.Now;
			int days = (int)(now.Date - new DateTime(2000, 1, 1)).TotalDays;
			return now.TimeOfDay < Closes[country] ? days : days + 1;
		}

		static int SecondsToClose(int country)
		{
			TimeSpan left = Closes[country] - DateTime.Now.TimeOfDay;
			return (int)Math.Ceiling((left <= TimeSpan.Zero ? left + TimeSpan.FromDays(1) : left).TotalSeconds);
		}

		/// <summary>The odds (scaled by 10000) of each bet type of a room type; types 21 to 25 of mode B also pay the 3D and 2D odds.</summary>
		static roomOdds[] Odds(int roomType)
		{
			switch (roomType)
			{
				case 1:
				case 2:
					int shift = roomType == 1 ? 0 : 20;
					return new[] { 30000000, 4000000, 700000, 700000, 700000 }.Select((odds, i) => new roomOdds
					{
						betType = shift + i + 1,
						odds = odds,
						odds_1 = shift > 0 && i < 2 ? 4000000 : 0,
						odds_2 = shift > 0 && i < 2 ? 700000 : 0,
					}).ToArray();
				case 3: return Types(101, 4, 80000);
				case 4: return Types(201, 1, 15000);
				case 5: return Types(301, 3, 70000);
				case 6: return Types(401, 2, 230000);
				case 7: return Types(501, 12, 100000);
				case 8: return Types(601, 2, 19500);
				case 9: return Types(701, 4, 19500);
				case 10: return Types(801, 16, 19500);
				case 11: return Types(901, 6, 19500);
				case 12: return Types(1001, 9, 19500);
				case 13: return Types(2001, 16, 35000);
			}
			return new roomOdds[0];
		}

		static roomOdds[] Types(int first, int count, int odds)
		{
			return Enumerable.Range(first, count).Select(t => new roomOdds { betType = t, odds = odds }).ToArray();
		}

		oneRoom Room(int roomType)
		{
			oneRoom room = new oneRoom();
			room.roomType = roomType;
			room.multiple = Multiple;
			room.minBet = MinBet;
			room.maxBet = MaxBet;
			room.disc = new roomDisc { disc_4d = 6600, disc_3d = 5900, disc_2d = 2900, disc_normal = roomType >= 3 ? 1000 : 0 };
			room.odds = Odds(roomType);
			// The Shio room lists its twelve animals (bet types 501 to 512), each with the numbers it holds: the n-th holds n, n + 12, ...
			room.specailOdds = roomType != 7 ? new specalNumRoomOdds[0] : Enumerable.Range(0, 12).Select(i => new specalNumRoomOdds
			{
				betType = 501 + i,
				detail = new[] { new specalNumOdds { specalNum = string.Join(",", Enumerable.Range(0, 9).Select(k => i + 1 + 12 * k).Where(n => n < 100)), odds = 100000 } },
			}).ToArray();
			room.blockNum = new specalNumRoomOdds[0];
			return room;
		}

		/// <summary>The discount (scaled by 10000) of a bet: by its digits in the 4D room, the room's own elsewhere.</summary>
		static int Disc(oneRoom room, int betType)
		{
			if (room.roomType >= 3)
			{
				return room.disc.disc_normal;
			}
			switch (betType % 20)
			{
				case 1: return room.disc.disc_4d;
				case 2: return room.disc.disc_3d;
				default: return room.disc.disc_2d;
			}
		}

		/// <summary>The room types of the country a player is in, with the 4D room of the mode chosen.</summary>
		int[] RoomTypes(Session session)
		{
			int country = int.Parse(session.RoomId);
			bool a;
			modeA.TryGetValue(session, out a);
			return Countries[country].Where(t => t > 2 || t == (a ? 1 : 2)).ToArray();
		}

		/// <summary>The room list of the lottery is its country list, sent as the game's message SUBS_QUERY_COUNTRYLISTS.</summary>
		public override void QueryRoomList(World world, Session session, int roomType)
		{
			SC_SUBS_QUERY_COUNTRYLIST list = new SC_SUBS_QUERY_COUNTRYLIST();
			list.result = true;
			list.haveCountryTypes = Countries.Keys.ToArray();
			list.countryList = Countries.Select(c => new oneCountry
			{
				countryType = c.Key,
				showName = Names[c.Key],
				roomTypeList = c.Value,
				betIsOpen = true,
				openLeftSecond = SecondsToClose(c.Key),
				openShowStr = "PERIODE " + Periode(c.Key),
			}).ToArray();
			list.vidioShow = Countries.Keys.Select(c => new oneVeido
			{
				countryType = c,
				countryName = Names[c],
				videoStatus = enVedioButtonType.haveImage,
				timeVedioTime = new[] { DateTime.Today.Add(Closes[c]).ToString("HH:mm", CultureInfo.InvariantCulture) },
			}).ToArray();
			Reply(session, (int)LotteryProto.command.SUBS_QUERY_COUNTRYLISTS, list);
		}

		/// <summary>The room is the country (roomid); the take-in is the play mode, 0 for A and 1 for B.</summary>
		public override void Enter(World world, Session session, string roomId, long takeIn)
		{
			int country;
			if (!int.TryParse(roomId, out country) || !Countries.ContainsKey(country))
			{
				base.Enter(world, session, "", takeIn);
				return;
			}
			if (session.GameId != null)
			{
				world.Leave(session);
			}
			modeA[session] = takeIn == 0;
			session.GameId = Id;
			session.RoomId = roomId;
			session.Chair = 0;
			world.InRooms.Add(session);
			SendRoom(session, false);
		}

		public override void Revert(World world, Session session)
		{
			SendRoom(session, true);
		}

		/// <summary>The room enter reply: each player is alone in a country, and the room state is the country's rooms.</summary>
		void SendRoom(Session session, bool reconnect)
		{
			int country = int.Parse(session.RoomId);
			SC_SUBS_GAME_STATUS status = new SC_SUBS_GAME_STATUS();
			status.logicSeq = session.LogicSeq;
			status.countryType = country;
			status.isPlayModeA = modeA[session];
			status.gameUniqueId = Periode(country).ToString();
			status.dateStr = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
			status.roomLists = RoomTypes(session).Select(Room).ToArray();
			SC_CMD_ROOM_ENTER reply = new SC_CMD_ROOM_ENTER();
			reply.cmd = (int)ClientProto.command.CMD_ROOM_ENTER;
			reply.body = new SC_CMD_ROOM_ENTER_body();
			reply.body.result = true;
			reply.body.isReconnect = reconnect;
			reply.body.gameid = Id;
			reply.body.roomid = session.RoomId;
			reply.body.roomInfo = new FixRoomInfo();
			reply.body.roomInfo.roomId = session.RoomId;
			reply.body.roomInfo.maxmember = 1;
			reply.body.roomInfo.fixRoomPrivate = Json.Write(status);
			reply.body.memberlist = new[] { Member(session) };
			session.Send(reply);
		}

		/// <summary>Leaving: the game's own leave message, then the lobby's.</summary>
		public override void Leave(World world, Session session)
		{
			SC_SUBS_ROOM_BACKLOBBY back = new SC_SUBS_ROOM_BACKLOBBY();
			back.result = true;
			back.levelPlayerId = session.Account.Id;
			back.jetton = session.Account.Balance;
			back.reason = "0";
			Reply(session, (int)LotteryProto.command.SUBS_LEAVE, back);
			modeA.Remove(session);
			base.Leave(world, session);
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (session.GameId != Id)
			{
				return false;
			}
			switch (subcmd)
			{
				case (int)LotteryProto.command.SUBS_BET:
					Reply(session, subcmd, TakeBets(world, session, Read<CS_SUBS_SEND_BET>(payload)));
					return true;
				case (int)LotteryProto.command.SUBS_REFRESH_BALANCE:
					SC_SUBS_REFRESH_BALANCE balance = new SC_SUBS_REFRESH_BALANCE();
					balance.logicSeq = session.NextLogicSeq();
					balance.allPacketJetton = session.Account.Balance;
					Reply(session, subcmd, balance);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Takes the bets when each is a bet type of a room the player has, with a stake inside the
		/// room's limits, and the balance covers their stakes less the discount.
		/// </summary>
		SC_SUBS_SEND_BET TakeBets(World world, Session session, CS_SUBS_SEND_BET request)
		{
			SC_SUBS_SEND_BET reply = new SC_SUBS_SEND_BET();
			reply.playerid = session.Account.Id;
			int country = int.Parse(session.RoomId);
			int[] types = RoomTypes(session);
			oneBet[] lines = request.betLists ?? new oneBet[0];
			string periode = Periode(country).ToString();
			string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			foreach (oneBet line in lines)
			{
				oneRoom room = types.Contains(line.roomType) ? Room(line.roomType) : null;
				roomOdds odds = room == null ? null : room.odds.FirstOrDefault(o => o.betType == line.betType);
				if (odds == null || line.countryType != country)
				{
					reply.error = "Bet type " + line.betType + " is not open in this room";
					break;
				}
				if (line.betJetton < room.minBet || line.betJetton > room.maxBet)
				{
					reply.error = "The bet Number must be >= " + room.minBet + " and <= " + room.maxBet;
					break;
				}
				int digits = Digits(line.roomType, line.betType);
				if (digits > 0 && (line.betNumber == null || line.betNumber.Length != digits || !line.betNumber.All(char.IsDigit)))
				{
					reply.error = "The bet number must have " + digits + " digits";
					break;
				}
				line.odds = odds.odds;
				line.odds_1 = odds.odds_1;
				line.odds_2 = odds.odds_2;
				line.disc = Disc(room, line.betType);
				line.betActualJetton = line.betJetton - line.betJetton * line.disc / 10000;
				line.periode = periode;
				line.bet_time = now;
			}
			if (lines.Length == 0)
			{
				reply.error = "No bet";
			}
			if (reply.error == null && !Bet(world, session, lines.Sum(l => l.betActualJetton)))
			{
				reply.error = "The balance is not enough";
			}
			reply.logicSeq = session.NextLogicSeq();
			reply.totalJetton = session.Account.Balance;
			if (reply.error != null)
			{
				return reply;
			}
			reply.isOk = true;
			// A ticket's reference starts GL, as the bank records tell the lottery's rows by it.
			reply.strRef = "GL" + world.NextId();
			session.Account.Records[session.Account.Records.Count - 1].Ref = reply.strRef;
			reply.statusWord = "Pending";
			reply.betLists = lines;
			List<oneMoveListHistory_Lottery> list;
			if (!bets.TryGetValue(session.Account.Id, out list))
			{
				list = new List<oneMoveListHistory_Lottery>();
				bets[session.Account.Id] = list;
			}
			list.Add(new oneMoveListHistory_Lottery
			{
				strRef = reply.strRef,
				date = now,
				periode = periode,
				countryType = country,
				roomType = lines[0].roomType,
				balance = (int)reply.totalJetton,
				betDetail = lines.Select(l => new oneBetHistory_Lottery
				{
					roomType = l.roomType,
					betType = l.betType,
					betNumber = l.betNumber,
					betJetton = l.betJetton,
					actualBetJetton = l.betActualJetton,
					odds = l.odds,
					odds_1 = l.odds_1,
					odds_2 = l.odds_2,
					disc = l.disc,
					wlShow = reply.statusWord,
				}).ToArray(),
			});
			return reply;
		}

		/// <summary>The lottery's lobby queries: bet history (106), winning numbers (107), their winners (108) and one bet's detail (111).</summary>
		public override bool Command(World world, Session session, int cmd, Newtonsoft.Json.Linq.JObject msg)
		{
			List<oneMoveListHistory_Lottery> mine;
			if (session.Account == null)
			{
				return false;
			}
			if (!bets.TryGetValue(session.Account.Id, out mine))
			{
				mine = new List<oneMoveListHistory_Lottery>();
			}
			int country = (int?)msg["countryType"] ?? 0;
			switch (cmd)
			{
				case (int)ClientProto.command.CMD_QUERY_GAMEHISTORY_LOTTERY:
					SC_SUBS_QUERY_LOTTERY_HISTORY history = new SC_SUBS_QUERY_LOTTERY_HISTORY();
					history.cmd = cmd;
					history.isOK = true;
					history.countryType = country;
					history.isBetList = (bool?)msg["isBetList"] ?? false;
					history.betList = mine.Where(h => country == 0 || h.countryType == country).Reverse().ToArray();
					session.Send(history);
					return true;
				case (int)ClientProto.command.CMD_QUERY_WINNUMBER_LOTTERY:
					SC_WIN_NUMBER_LOTTERY numbers = new SC_WIN_NUMBER_LOTTERY();
					numbers.cmd = cmd;
					numbers.lists = draws.Where(d => country == 0 || d.countryType == country).ToArray();
					session.Send(numbers);
					return true;
				case (int)ClientProto.command.CMD_QUERY_WINNUMBER_WINNER_LOTTERY:
					// The winners of a periode are the players of its won 2D front, middle and rear bets, by kind.
					SC_WIN_WINNER_LOTTERY winners = new SC_WIN_WINNER_LOTTERY();
					winners.cmd = cmd;
					winners.periode = (string)msg["periode"];
					winners.countryType = country;
					winners.detail = new[] { "2D_FRONT", "2D_MIDDLE", "2D_REAR" }.Select((show, i) => new winnerDetail_Lottery
					{
						gameShow = show,
						winner = string.Join(", ", Winners(world, country, winners.periode, 3 + i)),
					}).Where(w => w.winner != "").ToArray();
					session.Send(winners);
					return true;
				case (int)ClientProto.command.CMD_QUERY_TRANSATION_DETAIL_LOTTERY:
					SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL detail = new SC_SUBS_QUERY_LOTTERY_TRANSATION_DETAIL();
					detail.cmd = cmd;
					detail.betList = mine.Where(h => h.strRef == (string)msg["refStr"]).ToArray();
					// The draw that settles a ticket's periode gives it the first prize.
					detail.isGameFinish = detail.betList.Any(t => t.resultNumber_1 != null);
					session.Send(detail);
					return true;
			}
			return false;
		}
	}
}
