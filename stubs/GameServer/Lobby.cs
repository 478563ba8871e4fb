// A stand-in for the game's server: the lobby's commands (account, balance, bank, mail, jackpot, history, rooms), each answered with the reply class the client's handler reads.
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProto;
using GameServer.Games;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	public static class Lobby
	{
		delegate void Handler(World world, Session session, JObject msg);

		/// <summary>The oldest client version let in; an older one is refused with "329", which the client answers with its update URL.</summary>
		const int MinVersion = 219;

		/// <summary>Banks a player can register an account at, with the length of their account numbers.</summary>
		static readonly (string name, int length)[] BankNames = { ("BCA", 10), ("BNI", 10), ("BRI", 15), ("MANDIRI", 13) };

		/// <summary>Commands answered before logging in; every other one needs a logged-in session.</summary>
		static readonly HashSet<int> Open = new HashSet<int>
		{
			(int)command.CMD_LOGIN, (int)command.CMD_REGISTER, (int)command.CMD_HEARTBEAT, (int)command.CMD_RECONNECT_LOGIN,
			(int)command.CMD_QUERY_CHOOSE_LANGUAGE, (int)command.CMD_GET_URL_AD
		};

		static readonly Dictionary<int, Handler> handlers = Build();

		static Dictionary<int, Handler> Build()
		{
			Dictionary<int, Handler> map = new Dictionary<int, Handler>();
			map[(int)command.CMD_HEARTBEAT] = Heartbeat;
			map[(int)command.CMD_LOGIN] = Login;
			map[(int)command.CMD_REGISTER] = Register;
			map[(int)command.CMD_RECONNECT_LOGIN] = Reconnect;
			map[(int)command.CMD_LOGIN_OUT] = (w, s, m) => { InRoom(w, s)?.Leave(w, s); s.Account = null; };
			map[(int)command.CMD_QUERY_CHOOSE_LANGUAGE] = (w, s, m) => { };
			map[(int)command.CMD_GET_URL_AD] = UrlAd;
			map[(int)command.CMD_QUERY_RULES_NEWS] = Rules;
			map[(int)command.CMD_QUERY_CURRENTFIXROOM] = CurrentRoom;
			map[(int)command.CMD_CHANGE_NICKNAME] = ChangeNickName;
			map[(int)command.CMD_CHANGE_HEAD] = ChangeHead;
			map[(int)command.CMD_CHANGE_PASSWD] = ChangePassword;
			map[(int)command.CMD_CHECK_BALANCE] = Balance;
			map[(int)command.CMD_QUERY_JACKPOT] = Jackpot;
			map[(int)command.CMD_QUERY_JACKPOT_WINLIST] = JackpotWinList;
			map[(int)command.CMD_QUERY_ROOMPLAYERCOUNT] = PlayerCount;
			map[(int)command.CMD_QUERY_GAMEHISTORY] = History;
			map[(int)command.CMD_QUERY_GAMEHISTORY_POKER7] = History;
			map[(int)command.CMD_QUERY_GAMEHISTORY_BandarDadu] = History;
			map[(int)command.CMD_QUERY_GAMEHISTORY_BandarQ] = History;
			map[(int)command.CMD_QUERY_GAMEHISTORY_ADUQ] = History;
			map[(int)command.CMD_QUERY_GAMEHISTORY_SAKONG] = History;
			map[(int)command.CMD_CHAT] = Chat;
			map[(int)command.CMD_LOBBY_QUERY_SOLTINFO] = SlotList;
			map[(int)command.CMD_LOBBY_WORD_7POKER] = Notice;
			map[(int)command.CMD_LOBBY_WORD_BIG2] = Notice;
			map[(int)command.CMD_LOBBY_WORD_DRAGONS5] = Notice;
			map[(int)command.CMD_LOBBY_WORD_GAME] = Notice;
			map[(int)command.CMD_LEAVE_NUMBERGAME_LOBBY] = LeaveNumberGameLobby;
			// The client tells that it opened the take-in dialog of a seat; no handler of its reads a reply.
			map[(int)command.CMD_OPEN_INPUT_MONEY] = (w, s, m) => { };
			map[(int)command.CMD_ADD_CHIPS] = AddChips;
			// Rooms: the game of the request's gameid answers (Games/Game.cs).
			map[(int)command.CMD_QUERY_ROOMLIST] = (w, s, m) => w.Games.Get((string)m["body"]?["gameid"] ?? "4").QueryRoomList(w, s, (int?)m["body"]?["roomtype"] ?? 0);
			map[(int)command.CMD_ROOM_ENTER] = (w, s, m) => w.Games.Get((string)m["body"]?["gameid"]).Enter(w, s, (string)m["body"]?["roomid"], (long?)m["body"]?["takeInJetton"] ?? 0);
			map[(int)command.CMD_AUTO_SITDOWN] = AutoSitDown;
			map[(int)command.CMD_QUERY_QUICKSEAT_INFO] = QuickSeatInfo;
			map[(int)command.CMD_ROOM_SITDOWN] = (w, s, m) => InRoom(w, s)?.SitDown(w, s, (long?)m["body"]?["takeInJetton"] ?? 0, (int?)m["body"]?["chair"] ?? -1);
			map[(int)command.CMD_ROOM_STANDUP] = (w, s, m) => InRoom(w, s)?.StandUp(w, s);
			map[(int)command.CMD_REVERT_GAME] = (w, s, m) => InRoom(w, s)?.Revert(w, s);
			map[(int)command.CMD_ROOM_BACKLOBBY] = (w, s, m) => (InRoom(w, s) ?? w.Games.Get("4")).Leave(w, s);
			// Bank
			map[(int)command.CMD_QUERY_BANK_RULES] = BankRules;
			map[(int)command.CMD_QUERY_BANK] = QueryBank;
			map[(int)command.CMD_QUERY_BANK_NAME_LENGTH] = BankNameLength;
			map[(int)command.CMD_INSERT_BANK] = InsertBank;
			map[(int)command.CMD_DOING_BANK_DEPOSIT] = Deposit;
			map[(int)command.CMD_DOING_BANK_WTIHDRAW] = Withdraw;
			map[(int)command.CMD_QUERY_TRANS_ALL] = (w, s, m) => Transactions(s, command.CMD_QUERY_TRANS_ALL);
			map[(int)command.CMD_QUERY_TRANS_ALL_NUMBERGAME] = (w, s, m) => Transactions(s, command.CMD_QUERY_TRANS_ALL_NUMBERGAME);
			map[(int)command.CMD_QUERY_TRANS_WINLOSE] = (w, s, m) => WinLose(s, m, command.CMD_QUERY_TRANS_WINLOSE);
			map[(int)command.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME] = (w, s, m) => WinLose(s, m, command.CMD_QUERY_TRANS_WINLOSE_NUMBERGAME);
			// Mail
			map[(int)command.CMD_QUERY_MAILBOX] = MailBox;
			map[(int)command.CMD_READ_MAIL] = ReadMail;
			map[(int)command.CMD_SEND_MAIL] = SendMail;
			map[(int)command.CMD_LOBBY_QUERY_MAIL_ISREAD] = UnreadMail;
			return map;
		}

		/// <summary>Answers one message; false when neither the lobby nor a game has an answer for it.</summary>
		public static bool Answer(World world, Session session, int cmd, JObject msg)
		{
			if (session.Account == null && !Open.Contains(cmd))
			{
				return false;
			}
			if (cmd == (int)command.CMD_GAME_MESSAGE)
			{
				Game game = world.Games.Get((string)msg["gameid"]);
				return game != null && game.Message(world, session, (int?)msg["subcmd"] ?? 0, (string)msg["body"]?["privatedata"]);
			}
			// A lobby command of one game (its history, its lobby notice, ...) is answered by that game first.
			if (world.Games.All.Any(game => game.Command(world, session, cmd, msg)))
			{
				return true;
			}
			Handler handler;
			if (!handlers.TryGetValue(cmd, out handler))
			{
				return false;
			}
			handler(world, session, msg);
			return true;
		}

		static Game InRoom(World world, Session session)
		{
			return world.Games.Get(session.GameId);
		}

		static void Heartbeat(World world, Session session, JObject msg)
		{
			session.Send(new JObject { ["cmd"] = (int)command.CMD_HEARTBEAT }.ToString(Newtonsoft.Json.Formatting.None));
		}

		static AccountBaseInfo BaseInfo(Account account)
		{
			AccountBaseInfo info = new AccountBaseInfo();
			info.id = account.Id;
			info.name = account.NickName;
			info.icon = account.Icon;
			info.coin = account.Balance;
			info.token = account.Token;
			return info;
		}

		static void Login(World world, Session session, JObject msg)
		{
			JToken body = msg["body"];
			string name = (string)body?["account"];
			SC_CMD_LOGIN reply = new SC_CMD_LOGIN();
			reply.cmd = (int)command.CMD_LOGIN;
			reply.body = new SC_CMD_LOGIN_body();
			Account account;
			world.Accounts.TryGetValue(name ?? "", out account);
			if (((int?)body?["version"] ?? 0) < MinVersion)
			{
				reply.body.errmsg = "329";
			}
			else if (account == null)
			{
				reply.body.errmsg = "account " + name + " does not exist";
			}
			else if (account.Password != (string)body["password"])
			{
				reply.body.errmsg = "wrong password";
			}
			else
			{
				account.Token = Guid.NewGuid().ToString("N");
				// The account's other connection is sent back to its login page.
				foreach (Session other in world.Sessions.Where(o => o != session && o.Account == account).ToArray())
				{
					world.Games.Get(other.GameId)?.Leave(world, other);
					other.Account = null;
					other.Send(new SC_CMD_KICK_RELOGIN { cmd = (int)command.CMD_KICK_RELOGIN, reasonStr = "logged in elsewhere" });
				}
				session.Account = account;
				reply.body.result = true;
				reply.body.data = BaseInfo(account);
				reply.body.isShowCashier = true;
				reply.body.isShowChat = true;
				reply.body.isShowChat_game5 = true;
				reply.body.isChips = false;
				reply.body.gameDownloadUrlBase = world.DownloadUrl;
				reply.body.gameId = world.Games.All.Select(g => int.Parse(g.Id)).ToArray();
			}
			session.Send(reply);
			if (reply.body.result)
			{
				SC_CMD_GAMELIST list = new SC_CMD_GAMELIST();
				list.cmd = (int)command.CMD_GAMELIST;
				list.body = new SC_CMD_GAMELIST_body();
				list.body.gamelist = world.Games.All.Select(g => new GameDefineInfo { gameid = g.Id, name = g.Id }).ToArray();
				session.Send(list);
			}
		}

		static void Register(World world, Session session, JObject msg)
		{
			JToken body = msg["body"];
			string name = ((string)body?["account"] ?? "").Trim();
			string password = (string)body?["password"] ?? "";
			SC_CMD_REGISTER reply = new SC_CMD_REGISTER();
			reply.cmd = (int)command.CMD_REGISTER;
			reply.body = new SC_CMD_REGISTER_body();
			if (name.Length == 0 || password.Length == 0)
			{
				reply.body.errmsg = "account and password are needed";
			}
			else if (world.Register(name, password) == null)
			{
				reply.body.errmsg = "account " + name + " exists already";
			}
			else
			{
				reply.body.result = true;
			}
			session.Send(reply);
		}

		/// <summary>A reconnecting client names its player id and login token; a match binds the session to the account again.</summary>
		static void Reconnect(World world, Session session, JObject msg)
		{
			Account account = world.FindById((string)msg["body"]?["playerId"]);
			SC_CMD_RECONNECT_LOGIN reply = new SC_CMD_RECONNECT_LOGIN();
			reply.cmd = (int)command.CMD_RECONNECT_LOGIN;
			reply.body = new SC_CMD_RECONNECT_LOGIN_body();
			reply.body.result = account != null && account.Token != null && account.Token == (string)msg["body"]?["token"];
			if (reply.body.result)
			{
				session.Account = account;
			}
			reply.body.isBindServer = false;
			session.Send(reply);
		}

		static void UrlAd(World world, Session session, JObject msg)
		{
			SC_GET_URL_AD reply = new SC_GET_URL_AD();
			reply.cmd = (int)command.CMD_GET_URL_AD;
			reply.isShow = false;
			session.Send(reply);
		}

		static void Rules(World world, Session session, JObject msg)
		{
			SC_CMD_RULES_NEWS reply = new SC_CMD_RULES_NEWS();
			reply.cmd = (int)command.CMD_QUERY_RULES_NEWS;
			reply.body = new SC_CMD_RULES_NEWS_body();
			reply.body.result = true;
			reply.body.isRules = (bool?)msg["body"]?["isRules"] ?? true;
			reply.body.content = world.Announcement;
			session.Send(reply);
		}

		static void CurrentRoom(World world, Session session, JObject msg)
		{
			SC_CMD_QUERY_CURRENTFIXROOM reply = new SC_CMD_QUERY_CURRENTFIXROOM();
			reply.cmd = (int)command.CMD_QUERY_CURRENTFIXROOM;
			reply.body = new SC_CMD_QUERY_CURRENTFIXROOM_body();
			reply.body.isInRoom = session.GameId != null;
			reply.body.gameid = session.GameId;
			reply.body.roomid = session.RoomId;
			session.Send(reply);
		}

		static void ChangeNickName(World world, Session session, JObject msg)
		{
			string nickName = ((string)msg["body"]?["nickName"] ?? "").Trim();
			SC_CMD_CHANGE_NICKNAME reply = new SC_CMD_CHANGE_NICKNAME();
			reply.cmd = (int)command.CMD_CHANGE_NICKNAME;
			reply.body = new SC_CMD_CHANGE_NICKNAME_body();
			reply.body.result = nickName.Length > 0 && !world.Accounts.Values.Any(a => a != session.Account && a.NickName.Equals(nickName, StringComparison.OrdinalIgnoreCase));
			if (reply.body.result)
			{
				session.Account.NickName = nickName;
			}
			reply.body.nickName = session.Account.NickName;
			session.Send(reply);
		}

		static void ChangeHead(World world, Session session, JObject msg)
		{
			string icon = (string)msg["body"]?["headicon"];
			SC_CMD_CHANGE_HEAD reply = new SC_CMD_CHANGE_HEAD();
			reply.cmd = (int)command.CMD_CHANGE_HEAD;
			reply.body = new SC_CMD_CHANGE_HEAD_body();
			if (!string.IsNullOrEmpty(icon))
			{
				session.Account.Icon = icon;
			}
			reply.body.headicon = session.Account.Icon;
			session.Send(reply);
		}

		static void ChangePassword(World world, Session session, JObject msg)
		{
			string oldPassword = (string)msg["body"]?["oldpasswd"];
			string newPassword = (string)msg["body"]?["newpasswd"] ?? "";
			SC_CMD_CHANGE_PASSWD reply = new SC_CMD_CHANGE_PASSWD();
			reply.cmd = (int)command.CMD_CHANGE_PASSWD;
			reply.body = new SC_CMD_CHANGE_PASSWD_body();
			if (oldPassword != session.Account.Password)
			{
				reply.body.errmsg = "wrong password";
			}
			else if (newPassword.Length == 0)
			{
				reply.body.errmsg = "the new password is empty";
			}
			else
			{
				session.Account.Password = newPassword;
				reply.body.result = true;
			}
			session.Send(reply);
		}

		static void Balance(World world, Session session, JObject msg)
		{
			SC_CMD_CHECK_BALANCE reply = new SC_CMD_CHECK_BALANCE();
			reply.cmd = (int)command.CMD_CHECK_BALANCE;
			reply.body = new SC_CMD_CHECK_BALANCE_body();
			reply.body.balance = session.Account.Balance;
			session.Send(reply);
		}

		static void Jackpot(World world, Session session, JObject msg)
		{
			SC_CMD_QUERY_JACKPOT reply = new SC_CMD_QUERY_JACKPOT();
			reply.cmd = (int)command.CMD_QUERY_JACKPOT;
			reply.body = new SC_CMD_QUERY_JACKPOT_body();
			reply.body.jackpot = world.Jackpot;
			reply.body.name = world.JackpotWinner;
			session.Send(reply);
		}

		/// <summary>No game has paid a jackpot in this stand-in, so each jackpot type's list is empty.</summary>
		static void JackpotWinList(World world, Session session, JObject msg)
		{
			SC_CMD_QUERY_JACKPOT_WINLIST reply = new SC_CMD_QUERY_JACKPOT_WINLIST();
			reply.cmd = (int)command.CMD_QUERY_JACKPOT_WINLIST;
			reply.body = new SC_CMD_QUERY_JACKPOT_WINLIST_body();
			reply.body.jackpotGroupList = new JackPotGroup[0];
			session.Send(reply);
		}

		static void PlayerCount(World world, Session session, JObject msg)
		{
			Game game = world.Games.Get((string)msg["body"]?["gameid"] ?? "4");
			SC_CMD_QUERY_ROOM_PLAYER_COUNT reply = new SC_CMD_QUERY_ROOM_PLAYER_COUNT();
			reply.cmd = (int)command.CMD_QUERY_ROOMPLAYERCOUNT;
			reply.body = new SC_CMD_QUERY_ROOM_PLAYER_COUNT_body();
			reply.body.jackpotCoin = world.Jackpot;
			reply.body.jackpotName = world.JackpotWinner;
			reply.body.roomList = game.PlayerCounts(world);
			session.Send(reply);
		}

		/// <summary>The gameid a history command asks for when the request names none.</summary>
		static readonly Dictionary<int, string> HistoryGame = new Dictionary<int, string>
		{
			[(int)command.CMD_QUERY_GAMEHISTORY] = "4",
			[(int)command.CMD_QUERY_GAMEHISTORY_POKER7] = "6",
			[(int)command.CMD_QUERY_GAMEHISTORY_BandarDadu] = "8",
			[(int)command.CMD_QUERY_GAMEHISTORY_BandarQ] = "9",
			[(int)command.CMD_QUERY_GAMEHISTORY_ADUQ] = "10",
			[(int)command.CMD_QUERY_GAMEHISTORY_SAKONG] = "11",
		};

		static void History(World world, Session session, JObject msg)
		{
			int cmd = (int)msg["cmd"];
			string gameId = (string)msg["gameid"] ?? (string)msg["body"]?["gameid"] ?? HistoryGame[cmd];
			List<string> entries;
			session.Account.History.TryGetValue(gameId, out entries);
			SC_CMD_QUERY_GAMEHISTORY reply = new SC_CMD_QUERY_GAMEHISTORY();
			reply.cmd = cmd;
			reply.body = new SC_CMD_QUERY_GAMEHISTORY_body();
			reply.body.hisList = entries == null ? new string[0] : entries.ToArray();
			session.Send(reply);
		}

		/// <summary>Chat goes to everyone in the sender's room.</summary>
		static void Chat(World world, Session session, JObject msg)
		{
			SC_CMD_CHAT reply = new SC_CMD_CHAT();
			reply.cmd = (int)command.CMD_CHAT;
			reply.body = new SC_CMD_CHAT_body();
			reply.body.playerId = session.Account.Id;
			reply.body.content = Json.Read<chatContent>(msg["body"]?["content"]?.ToString(Newtonsoft.Json.Formatting.None));
			IEnumerable<Session> room = session.GameId == null ? new[] { session } : world.InRoom(session.GameId, session.RoomId);
			foreach (Session member in room)
			{
				member.Send(reply);
			}
		}

		/// <summary>The slot games with their players and the game's lobby data (jackpots).</summary>
		static void SlotList(World world, Session session, JObject msg)
		{
			SC_CMD_LOBBY_QUERY_SOLTINFO reply = new SC_CMD_LOBBY_QUERY_SOLTINFO();
			reply.cmd = (int)command.CMD_LOBBY_QUERY_SOLTINFO;
			reply.body = new SC_CMD_LOBBY_QUERY_SOLTINFO_body();
			reply.body.soltList = world.Games.All.Where(g => g.IsSlot).Select(g => new SoltUnitInfo
			{
				gameId = g.Id,
				playerCnt = world.InRooms.Count(s => s.GameId == g.Id),
				privateData = Json.Write(g.SlotInfo(world)),
			}).ToArray();
			session.Send(reply);
		}

		/// <summary>The lobby notice of a room page (World.Notice; empty shows none), in the reply class of the command asked.</summary>
		static void Notice(World world, Session session, JObject msg)
		{
			int cmd = (int)msg["cmd"];
			if (cmd == (int)command.CMD_LOBBY_WORD_GAME)
			{
				SC_CMD_LOBBY_WORD_GAME reply = new SC_CMD_LOBBY_WORD_GAME();
				reply.cmd = cmd;
				reply.body = new SC_CMD_LOBBY_WORD_GAME_body();
				reply.body.word = world.Notice;
				session.Send(reply);
			}
			else
			{
				SC_SUBS_LOBBY_WORD_7POKER reply = new SC_SUBS_LOBBY_WORD_7POKER();
				reply.cmd = cmd;
				reply.word = world.Notice;
				session.Send(reply);
			}
		}

		/// <summary>Leaving the number games' lobby page is refused while the player is still in a room.</summary>
		static void LeaveNumberGameLobby(World world, Session session, JObject msg)
		{
			SC_SUBS_LEAVE_NUMBERGAME_LOBBY reply = new SC_SUBS_LEAVE_NUMBERGAME_LOBBY();
			reply.cmd = (int)command.CMD_LEAVE_NUMBERGAME_LOBBY;
			reply.isOk = session.GameId == null;
			if (!reply.isOk)
			{
				Game game = world.Games.Get(session.GameId);
				reply.inGameId = game.Id;
				reply.inRoomId = int.Parse(session.RoomId);
				reply.blindMin = game.MinGold;
				reply.blindMax = game.MaxGold;
			}
			session.Send(reply);
		}

		/// <summary>
		/// Seats the player in the first room of the room type asked with a free chair, if its seat
		/// count is the one asked (-1: any) and a fast room is not asked (no room is fast): the seat
		/// arrives as the room's enter reply.
		/// </summary>
		static void AutoSitDown(World world, Session session, JObject msg)
		{
			Game game = world.Games.Get((string)msg["body"]?["gameid"] ?? "4");
			int seats = (int?)msg["body"]?["playerCount"] ?? -1;
			bool fits = (seats < 0 || seats == game.MaxMembers) && ((int?)msg["body"]?["isFast"] ?? -1) != 1;
			string roomId = game.RoomsOf((int?)msg["body"]?["roomType"] ?? 0).FirstOrDefault(r => fits && world.InRoom(game.Id, r).Count() < game.MaxMembers);
			SC_CMD_AUTO_SITDOWN reply = new SC_CMD_AUTO_SITDOWN();
			reply.cmd = (int)command.CMD_AUTO_SITDOWN;
			reply.body = new SC_CMD_AUTO_SITDOWN_body();
			reply.body.reason = roomId == null ? "no free seat" : session.Account.Balance < game.MinGold ? "the balance is below the room's minimum of " + game.MinGold : "0";
			reply.body.result = reply.body.reason == "0";
			session.Send(reply);
			if (reply.body.result)
			{
				game.Enter(world, session, roomId, 0);
			}
		}

		/// <summary>The chips of each store product, by the end of its id (e.g. "PF.new2.10000gold"), as the store shows them.</summary>
		static readonly Dictionary<string, long> ProductChips = new Dictionary<string, long>
		{
			["10000gold"] = 100000, ["25000gold"] = 275000, ["50000gold"] = 650000, ["100000gold"] = 1400000, ["200000gold"] = 3000000, ["500000gold"] = 8000000,
		};

		/// <summary>A store purchase adds its product's chips to the balance; the receipt is not verified by this stand-in.</summary>
		static void AddChips(World world, Session session, JObject msg)
		{
			string product = (string)msg["productId"] ?? "";
			long chips;
			if (!ProductChips.TryGetValue(product.Substring(product.LastIndexOf('.') + 1), out chips))
			{
				Console.WriteLine("no store product " + product + ": no chips added");
				return;
			}
			world.Change(session.Account, chips, "purchase");
			SC_SUBS_ADD_CHIPS reply = new SC_SUBS_ADD_CHIPS();
			reply.cmd = (int)command.CMD_ADD_CHIPS;
			reply.addMoney = chips;
			reply.balance = session.Account.Balance;
			session.Send(reply);
		}

		static void QuickSeatInfo(World world, Session session, JObject msg)
		{
			Game game = world.Games.Get((string)msg["body"]?["gameid"] ?? "4");
			SC_CMD_QUICKSEAT_INFO reply = new SC_CMD_QUICKSEAT_INFO();
			reply.cmd = (int)command.CMD_QUERY_QUICKSEAT_INFO;
			reply.body = game.QuickSeat(world);
			session.Send(reply);
		}

		static void BankRules(World world, Session session, JObject msg)
		{
			SC_CMD_BANK_RULE reply = new SC_CMD_BANK_RULE();
			reply.cmd = (int)command.CMD_QUERY_BANK_RULES;
			reply.body = new SC_CMD_BANK_RULE_body();
			reply.body.result = true;
			reply.body.content = world.BankRule;
			session.Send(reply);
		}

		static readonly bankInfo TransferTo = new bankInfo { bankName = "BCA", accNumber = "0000000001", accName = "GAME SERVER" };

		/// <summary>
		/// The bank page asks with queryType 1 (deposit), 2 (withdraw) or 3 (status). A player with
		/// no bank account is first asked to register one.
		/// </summary>
		static void QueryBank(World world, Session session, JObject msg)
		{
			Account account = session.Account;
			int queryType = (int?)msg["body"]?["queryType"] ?? 1;
			bankInfo bank = account.Banks.LastOrDefault();
			if (bank == null || queryType < 1 || queryType > 3)
			{
				SC_CMD_QUERY_BANK reply = new SC_CMD_QUERY_BANK();
				reply.cmd = (int)command.CMD_QUERY_BANK;
				reply.body = new SC_CMD_QUERY_BANK_body();
				reply.body.result = bank == null;
				reply.body.isShowInsertBank = bank == null;
				reply.body.errmsg = bank == null ? "" : "unknown query type " + queryType;
				session.Send(reply);
			}
			else if (queryType == (int)enQueryBankType.enQueryBankType_DEPOSIT)
			{
				SC_CMD_QUERY_BANK_DEPOSIT reply = new SC_CMD_QUERY_BANK_DEPOSIT();
				reply.cmd = (int)command.CMD_QUERY_BANK_DEPOSIT;
				reply.body = new SC_CMD_QUERY_BANK_DEPOSIT_body();
				reply.body.yourBank = bank;
				reply.body.transToBan = TransferTo;
				reply.body.date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
				reply.body.depositAmount = world.BankMin;
				session.Send(reply);
			}
			else if (queryType == (int)enQueryBankType.enQueryBankType_WITHDRAW)
			{
				SC_CMD_QUERY_BANK_WITHDRAW reply = new SC_CMD_QUERY_BANK_WITHDRAW();
				reply.cmd = (int)command.CMD_QUERY_BANK_WITHDRAW;
				reply.body = new SC_CMD_QUERY_BANK_WITHDRAW_body();
				reply.body.bank = bank;
				reply.body.balance = account.Balance;
				session.Send(reply);
			}
			else
			{
				SC_CMD_QUERY_BANK_STATUS reply = new SC_CMD_QUERY_BANK_STATUS();
				reply.cmd = (int)command.CMD_QUERY_BANK_STATUS;
				reply.body = new SC_CMD_QUERY_BANK_STATUS_body();
				reply.body.trans = account.Records.Where(r => r.Kind == "deposit" || r.Kind == "withdraw").Reverse()
					.Select(r => new bankStatusInfo { time = r.Time.ToString("yyyy-MM-dd HH:mm:ss"), ket = r.Kind, nominal = Math.Abs(r.Amount).ToString(), status = "done" }).ToArray();
				session.Send(reply);
			}
		}

		static void BankNameLength(World world, Session session, JObject msg)
		{
			SC_CMD_QUERY_BANK_NAME_LENGTH reply = new SC_CMD_QUERY_BANK_NAME_LENGTH();
			reply.cmd = (int)command.CMD_QUERY_BANK_NAME_LENGTH;
			reply.body = new SC_CMD_QUERY_BANK_NAME_LENGTH_body();
			reply.body.result = true;
			reply.body.bank = BankNames.Select(b => new bankNameLengthInfo { bankName = b.name, accNumberLength = b.length }).ToArray();
			session.Send(reply);
		}

		static void InsertBank(World world, Session session, JObject msg)
		{
			bankInfo bank = Json.Read<bankInfo>(msg["body"]?["bank"]?.ToString(Newtonsoft.Json.Formatting.None));
			SC_CMD_INSERT_BANK reply = new SC_CMD_INSERT_BANK();
			reply.cmd = (int)command.CMD_INSERT_BANK;
			reply.body = new SC_CMD_INSERT_BANK_body();
			int length = BankNames.Where(b => b.name == bank?.bankName).Select(b => b.length).FirstOrDefault();
			if (bank == null || length == 0)
			{
				reply.body.errmsg = "unknown bank";
			}
			else if (string.IsNullOrWhiteSpace(bank.accName) || bank.accNumber == null || bank.accNumber.Length != length || !bank.accNumber.All(char.IsDigit))
			{
				reply.body.errmsg = "the account number of " + bank.bankName + " has " + length + " digits";
			}
			else
			{
				session.Account.Banks.Add(bank);
				reply.body.result = true;
			}
			session.Send(reply);
		}

		static string BankLimits(World world, long amount)
		{
			return amount < world.BankMin || amount > world.BankMax ? "the amount must be between " + world.BankMin + " and " + world.BankMax : null;
		}

		/// <summary>A deposit request is credited at once: this stand-in has no cashier to confirm the transfer.</summary>
		static void Deposit(World world, Session session, JObject msg)
		{
			long amount = (long?)msg["body"]?["depositAmount"] ?? 0;
			SC_CMD_DOING_BANK_DEPOSIT reply = new SC_CMD_DOING_BANK_DEPOSIT();
			reply.cmd = (int)command.CMD_DOING_BANK_DEPOSIT;
			reply.body = new SC_CMD_DOING_BANK_DEPOSIT_body();
			reply.body.errmsg = session.Account.Banks.Count == 0 ? "no bank account" : BankLimits(world, amount);
			reply.body.result = reply.body.errmsg == null && world.Change(session.Account, amount, "deposit");
			session.Send(reply);
		}

		static void Withdraw(World world, Session session, JObject msg)
		{
			long amount = (long?)msg["body"]?["withdrawAmount"] ?? 0;
			SC_CMD_DOING_BANK_WITHDRAW reply = new SC_CMD_DOING_BANK_WITHDRAW();
			reply.cmd = (int)command.CMD_DOING_BANK_WTIHDRAW;
			reply.body = new SC_CMD_DOING_BANK_WITHDRAW_body();
			reply.body.errmsg = session.Account.Banks.Count == 0 ? "no bank account" : BankLimits(world, amount);
			if (reply.body.errmsg == null && !world.Change(session.Account, -amount, "withdraw"))
			{
				reply.body.errmsg = "the balance is short";
			}
			reply.body.result = reply.body.errmsg == null;
			session.Send(reply);
		}

		/// <summary>Deposits, withdrawals and win/lose summed per day, newest first.</summary>
		static void Transactions(Session session, command replyCommand)
		{
			SC_CMD_QUERY_TRANS_ALL reply = new SC_CMD_QUERY_TRANS_ALL();
			reply.cmd = (int)replyCommand;
			reply.body = new SC_CMD_QUERY_TRANS_ALL_body();
			reply.body.info = session.Account.Records.GroupBy(r => r.Time.Date).OrderByDescending(g => g.Key).Select(day => new transAllInfo
			{
				transdate = day.Key.ToString("yyyy-MM-dd"),
				dep = day.Where(r => r.Kind == "deposit").Sum(r => r.Amount).ToString(),
				wd = (-day.Where(r => r.Kind == "withdraw").Sum(r => r.Amount)).ToString(),
				wl = day.Where(r => r.Kind == "bet" || r.Kind == "win").Sum(r => r.Amount).ToString(),
			}).ToArray();
			session.Send(reply);
		}

		const int WinLosePageSize = 10;

		/// <summary>The game balance changes of one day (queryDate, yyyy-MM-dd), a page (hal) at a time.</summary>
		static void WinLose(Session session, JObject msg, command replyCommand)
		{
			string date = (string)msg["body"]?["queryDate"];
			int page = Math.Max(1, (int?)msg["body"]?["hal"] ?? 1);
			DateTime day;
			bool anyDay = !DateTime.TryParse(date, out day);
			SC_CMD_QUERY_TRANS_WINLOSE reply = new SC_CMD_QUERY_TRANS_WINLOSE();
			reply.cmd = (int)replyCommand;
			reply.body = new SC_CMD_QUERY_TRANS_WINLOSE_body();
			reply.body.hal = page;
			reply.body.queryDate = date;
			Record[] records = session.Account.Records.Where(r => (r.Kind == "bet" || r.Kind == "win") && (anyDay || r.Time.Date == day.Date)).Reverse().ToArray();
			reply.body.totalrec = records.Length;
			reply.body.info = records.Skip((page - 1) * WinLosePageSize).Take(WinLosePageSize).Select(r => new transWinloseInfo
				{
					time = r.Time.ToString("yyyy-MM-dd HH:mm:ss"),
					table = r.GameId,
					category = r.Kind,
					before = (r.Balance - r.Amount).ToString(),
					change = r.Amount.ToString(),
					after = r.Balance.ToString(),
					refStr = r.Ref,
				}).ToArray();
			session.Send(reply);
		}

		static string Date(DateTime time)
		{
			return time.ToString("yyyy-MM-dd HH:mm");
		}

		static void MailBox(World world, Session session, JObject msg)
		{
			bool inBox = (bool?)msg["body"]?["isInBox"] ?? true;
			string me = session.Account.Name;
			SC_CMD_QUERY_MAILBOX reply = new SC_CMD_QUERY_MAILBOX();
			reply.cmd = (int)command.CMD_QUERY_MAILBOX;
			reply.body = new SC_CMD_QUERY_MAILBOX_body();
			reply.body.isInBox = inBox;
			reply.body.mailList = world.Mails.Where(m => inBox ? m.To == me : m.From == me).Reverse()
				.Select(m => new MailItem { mailid = m.Id, title = m.Title, information = m.Message, date = Date(m.Time), isReaded = m.Read }).ToArray();
			session.Send(reply);
		}

		/// <summary>isRead true marks the mail read; false deletes it.</summary>
		static void ReadMail(World world, Session session, JObject msg)
		{
			string id = (string)msg["body"]?["mailId"];
			bool isRead = (bool?)msg["body"]?["isRead"] ?? true;
			string me = session.Account.Name;
			Mail mail = world.Mails.FirstOrDefault(m => m.Id == id && (m.To == me || m.From == me));
			SC_CMD_READ_MAIL reply = new SC_CMD_READ_MAIL();
			reply.cmd = (int)command.CMD_READ_MAIL;
			reply.body = new SC_CMD_READ_MAIL_body();
			reply.body.mailId = id;
			reply.body.isRead = isRead;
			reply.body.result = mail != null;
			reply.body.errmsg = mail == null ? "no such mail" : "";
			if (mail != null && isRead)
			{
				mail.Read = mail.Read || mail.To == me;
			}
			else if (mail != null)
			{
				world.Mails.Remove(mail);
			}
			session.Send(reply);
		}

		/// <summary>A player's mail goes to the service account.</summary>
		static void SendMail(World world, Session session, JObject msg)
		{
			string title = (string)msg["body"]?["title"] ?? "";
			SC_CMD_SEND_MAIL reply = new SC_CMD_SEND_MAIL();
			reply.cmd = (int)command.CMD_SEND_MAIL;
			reply.body = new SC_CMD_SEND_MAIL_body();
			reply.body.result = title.Trim().Length > 0;
			if (reply.body.result)
			{
				world.SendMail(session.Account.Name, world.ServiceAccount, title, (string)msg["body"]?["message"] ?? "");
			}
			else
			{
				reply.body.errmsg = "the title is empty";
			}
			session.Send(reply);
		}

		static void UnreadMail(World world, Session session, JObject msg)
		{
			int unread = world.Mails.Count(m => m.To == session.Account.Name && !m.Read);
			SC_SUBS_QUERY_MAIL_ISREAD reply = new SC_SUBS_QUERY_MAIL_ISREAD();
			reply.cmd = (int)command.CMD_LOBBY_QUERY_MAIL_ISREAD;
			reply.isHaveUnreadMail = unread > 0;
			reply.unreadMailCount = unread;
			session.Send(reply);
		}
	}
}
