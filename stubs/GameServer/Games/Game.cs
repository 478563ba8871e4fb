// A stand-in for the game's server: the registry of games and the part every game shares (room list, enter, sit, stand, leave, balance).
using System;
using System.Collections.Generic;
using System.Linq;
using ClientProto;

namespace GameServer.Games
{
	/// <summary>
	/// One game of the server. The generic part answers the lobby's room list, entering, sitting,
	/// standing and leaving for any gameid. A game that needs more (its own room list reply, the
	/// room state in fixRoomPrivate, the messages of a round) is a subclass in Games/GameNN.cs with
	/// a parameterless constructor: the registry (Games) finds it by reflection, nothing else is
	/// edited. Each server has its own instances, so a game may keep its rounds in fields. Handlers
	/// run one at a time (under the World lock). For example, Games/Game17.cs:
	///
	///   public sealed class Game17 : Game
	///   {
	///       public Game17() : base("17") { }
	///       public override bool Message(World world, Session session, int subcmd, string payload)
	///       {
	///           // read Read&lt;CS_...&gt;(payload), take Bet(...), Win(...), then Reply(session, subcmd, sc);
	///           return true;
	///       }
	///   }
	/// </summary>
	public class Game
	{
		protected static readonly Random Random = new Random();

		public readonly string Id;
		/// <summary>Room ids, from 1; each room has one room type (enRoomType), under which it is listed.</summary>
		public int RoomCount = 3;
		public int MaxMembers = 5;
		public long MinGold = 1000;
		public long MaxGold = 1000000;

		public Game(string id)
		{
			Id = id;
			IsSlot = Array.IndexOf(Registry.Slots, id) >= 0;
		}

		/// <summary>Listed in the slot machine lobby (CMD_LOBBY_QUERY_SOLTINFO).</summary>
		public bool IsSlot;

		/// <summary>A slot game's lobby data (its jackpots), sent as privateData of its slot list entry.</summary>
		public virtual object SlotInfo(World world)
		{
			return new object();
		}

		public virtual string[] RoomIds
		{
			get { return Enumerable.Range(1, RoomCount).Select(i => i.ToString()).ToArray(); }
		}

		/// <summary>The rooms of a room type, in the order of RoomIds; a type outside the tiers (as the Bandar room pages' first ask, -8) gives every room.</summary>
		public string[] RoomsOf(int roomType)
		{
			bool any = roomType < (int)enRoomType.enRoomType_Smallest || roomType > (int)enRoomType.enRoomType_VIP;
			return RoomIds.Where(r => any || RoomType(r) == roomType).ToArray();
		}

		/// <summary>Answers CMD_QUERY_ROOMLIST with the rooms of the type asked; the generic reply is the lobby's SC_CMD_QUERY_ROOMLIST. No room is fast.</summary>
		public virtual void QueryRoomList(World world, Session session, int roomType)
		{
			SC_CMD_QUERY_ROOMLIST reply = new SC_CMD_QUERY_ROOMLIST();
			reply.cmd = (int)command.CMD_QUERY_ROOMLIST;
			reply.body = new SC_CMD_QUERY_ROOMLIST_body();
			reply.body.gameid = Id;
			reply.body.roomType = roomType;
			reply.body.allCoin = session.Account.Balance;
			reply.body.haveJackpot = true;
			reply.body.jackpotCoin = world.Jackpot;
			reply.body.jackpotName = world.JackpotWinner;
			string rooms = string.Join(",", RoomsOf(roomType));
			reply.body.roomList = new RoomList();
			reply.body.roomList.roomId = rooms;
			reply.body.roomList.fastRoom = "";
			// The index of an entry is the seat count of the rooms it lists.
			reply.body.roomList.maxMemberRoomId = Enumerable.Range(0, MaxMembers + 1).Select(i => i == MaxMembers ? rooms : "").ToArray();
			reply.body.roomList.minMax = new[] { new RoomMinMax { room = rooms, min = MinGold, max = MaxGold } };
			reply.body.roomList.blind = new[] { new RoomBlind { room = rooms, small = (int)(MinGold / 100), big = (int)(MinGold / 50) } };
			reply.body.playerCount = PlayerCounts(world);
			session.Send(reply);
		}

		/// <summary>The players in each room: counts from the first room id on, comma-separated.</summary>
		public RoomPlayerCount PlayerCounts(World world)
		{
			RoomPlayerCount counts = new RoomPlayerCount();
			counts.startRoomId = RoomIds[0];
			counts.count = string.Join(",", RoomIds.Select(r => world.InRoom(Id, r).Count()));
			return counts;
		}

		/// <summary>The tables a quick seat can choose from: each room type that has rooms, with this game's seat count.</summary>
		public SC_CMD_QUICKSEAT_INFO_body QuickSeat(World world)
		{
			SC_CMD_QUICKSEAT_INFO_body body = new SC_CMD_QUICKSEAT_INFO_body();
			body.openThings = RoomIds.Select(RoomType).Distinct().Select(t => new QuickSeatOpenThing { roomType = t, maxPlayer = MaxMembers, isFast = false }).ToArray();
			return body;
		}

		/// <summary>
		/// Answers a lobby command that belongs to this game (its own history, lobby notice, ...);
		/// false when it is not one of this game's. Asked before the lobby's own handler.
		/// </summary>
		public virtual bool Command(World world, Session session, int cmd, Newtonsoft.Json.Linq.JObject msg)
		{
			return false;
		}

		/// <summary>Keeps a round's history entry (the JSON the client's history page reads) for CMD_QUERY_GAMEHISTORY.</summary>
		protected void AddHistory(Session session, object entry)
		{
			List<string> entries;
			if (!session.Account.History.TryGetValue(Id, out entries))
			{
				entries = new List<string>();
				session.Account.History[Id] = entries;
			}
			entries.Add(entry as string ?? Json.Write(entry));
		}

		/// <summary>Answers CMD_ROOM_ENTER: puts the player in the room and sends the room with its members.</summary>
		public virtual void Enter(World world, Session session, string roomId, long takeIn)
		{
			SC_CMD_ROOM_ENTER reply = new SC_CMD_ROOM_ENTER();
			reply.cmd = (int)command.CMD_ROOM_ENTER;
			reply.body = new SC_CMD_ROOM_ENTER_body();
			if (!RoomIds.Contains(roomId) || world.InRoom(Id, roomId).Count() >= MaxMembers)
			{
				reply.body.result = false;
				reply.body.errmsg = "room " + roomId + " of game " + Id + " cannot be entered";
				session.Send(reply);
				return;
			}
			if (session.GameId != null)
			{
				world.Leave(session);
			}
			session.GameId = Id;
			session.RoomId = roomId;
			world.InRooms.Add(session);
			SendRoom(world, session, false);
		}

		/// <summary>Answers CMD_REVERT_GAME, a client out of step with the room: the room is sent again, as on a reconnect.</summary>
		public virtual void Revert(World world, Session session)
		{
			SendRoom(world, session, true);
		}

		/// <summary>The room enter reply: the room with its members, and the game's room state.</summary>
		protected void SendRoom(World world, Session session, bool reconnect)
		{
			SC_CMD_ROOM_ENTER reply = new SC_CMD_ROOM_ENTER();
			reply.cmd = (int)command.CMD_ROOM_ENTER;
			reply.body = new SC_CMD_ROOM_ENTER_body();
			reply.body.result = true;
			reply.body.isReconnect = reconnect;
			reply.body.gameid = Id;
			reply.body.roomid = session.RoomId;
			reply.body.roomInfo = new FixRoomInfo();
			reply.body.roomInfo.roomId = session.RoomId;
			reply.body.roomInfo.roomtype = RoomType(session.RoomId);
			reply.body.roomInfo.maxmember = MaxMembers;
			reply.body.roomInfo.minGold = MinGold;
			reply.body.roomInfo.maxGold = MaxGold;
			reply.body.roomInfo.fixRoomPrivate = Json.Write(RoomPrivate(world, session));
			reply.body.memberlist = world.InRoom(Id, session.RoomId).Where(s => s.Chair >= 0).Select(Member).ToArray();
			session.Send(reply);
		}

		/// <summary>The room type (enRoomType) of a room, sent in roomInfo.roomtype: the rooms go to the five types from enRoomType_Smallest in turn.</summary>
		protected virtual int RoomType(string roomId)
		{
			return (int)enRoomType.enRoomType_Smallest + Array.IndexOf(RoomIds, roomId) % 5;
		}

		/// <summary>The game's own room state, sent in roomInfo.fixRoomPrivate; a game file overrides it with its room class.</summary>
		protected virtual object RoomPrivate(World world, Session session)
		{
			return new object();
		}

		/// <summary>Answers CMD_ROOM_SITDOWN: the chair asked for (body.chair, -1 for none) when it is free, else the first free chair, to every member of the room.</summary>
		public virtual void SitDown(World world, Session session, long takeIn, int asked = -1)
		{
			SC_CMD_ROOM_SITDOWN reply = new SC_CMD_ROOM_SITDOWN();
			reply.cmd = (int)command.CMD_ROOM_SITDOWN;
			reply.body = new SC_CMD_ROOM_SITDOWN_body();
			int[] taken = world.InRoom(Id, session.RoomId).Select(s => s.Chair).ToArray();
			int chair = Enumerable.Range(0, MaxMembers).Where(c => !taken.Contains(c)).OrderBy(c => c != asked).DefaultIfEmpty(-1).First();
			if (session.Chair >= 0 || chair < 0 || session.Account.Balance < MinGold)
			{
				reply.body.result = false;
				session.Send(reply);
				return;
			}
			session.Chair = chair;
			reply.body.result = true;
			reply.body.chair = chair;
			reply.body.member = Member(session);
			foreach (Session member in world.InRoom(Id, session.RoomId))
			{
				reply.body.logicSeq = member.NextLogicSeq();
				member.Send(reply);
			}
		}

		/// <summary>Answers CMD_ROOM_STANDUP, to every member of the room.</summary>
		public virtual void StandUp(World world, Session session)
		{
			SC_CMD_ROOM_STANDUP reply = new SC_CMD_ROOM_STANDUP();
			reply.cmd = (int)command.CMD_ROOM_STANDUP;
			reply.body = new SC_CMD_ROOM_STANDUP_body();
			reply.body.result = session.Chair >= 0;
			reply.body.chair = session.Chair;
			reply.body.isSpectator = true;
			foreach (Session member in world.InRoom(Id, session.RoomId).ToArray())
			{
				reply.body.logicSeq = member.NextLogicSeq();
				member.Send(reply);
			}
			session.Chair = -1;
		}

		/// <summary>Answers CMD_ROOM_BACKLOBBY: the player leaves the room and gets the balance back.</summary>
		public virtual void Leave(World world, Session session)
		{
			if (session.Chair >= 0)
			{
				StandUp(world, session);
			}
			world.Leave(session);
			SC_CMD_ROOM_BACKLOBBY reply = new SC_CMD_ROOM_BACKLOBBY();
			reply.cmd = (int)command.CMD_ROOM_BACKLOBBY;
			reply.body = new SC_CMD_ROOM_BACKLOBBY_body();
			reply.body.result = true;
			reply.body.jetton = session.Account.Balance;
			reply.body.reason = "0";
			session.Send(reply);
		}

		/// <summary>Called once a second: a game whose rounds run on the server's clock pushes their phases from here.</summary>
		public virtual void Tick(World world)
		{
		}

		/// <summary>
		/// Answers a game message (cmd CMD_GAME_MESSAGE) with the game's subcmd and its payload, the
		/// JSON string the client put in body.privatedata. False when this game has no answer for it.
		/// </summary>
		public virtual bool Message(World world, Session session, int subcmd, string payload)
		{
			return false;
		}

		/// <summary>Sends the game's message subcmd with payload to the player.</summary>
		protected void Reply(Session session, int subcmd, object payload)
		{
			session.SendGame(Id, subcmd, payload);
		}

		/// <summary>Sends the game's message subcmd with payload to every player in the room of session.</summary>
		protected void ToRoom(World world, Session session, int subcmd, object payload)
		{
			foreach (Session member in world.InRoom(Id, session.RoomId))
			{
				member.SendGame(Id, subcmd, payload);
			}
		}

		/// <summary>Takes a bet from the balance; false when the balance is short.</summary>
		protected bool Bet(World world, Session session, long amount)
		{
			return amount >= 0 && world.Change(session.Account, -amount, "bet", Id);
		}

		/// <summary>Pays a win into the balance.</summary>
		protected void Win(World world, Session session, long amount)
		{
			if (amount > 0)
			{
				world.Change(session.Account, amount, "win", Id);
			}
		}

		protected static T Read<T>(string payload) where T : new()
		{
			return Json.Read<T>(payload) ?? new T();
		}

		protected static RoomMember Member(Session session)
		{
			RoomMember member = new RoomMember();
			member.id = session.Account.Id;
			member.name = session.Account.NickName;
			member.icon = session.Account.Icon;
			member.jetton = session.Account.Balance;
			member.chair = session.Chair;
			return member;
		}
	}
}

namespace GameServer.Games
{
	/// <summary>The games of one server, by gameid: each game's own subclass, or the generic part.</summary>
	public sealed class Registry
	{
		/// <summary>The games the client has scenes for; each is offered in the game list.</summary>
		static readonly string[] Offered = { "4", "5", "6", "7", "8", "9", "10", "11", "12", "13", "14", "17", "18", "19", "20", "21", "25", "30", "40" };

		/// <summary>The slot games among them, listed in the slot machine lobby.</summary>
		public static readonly string[] Slots = { "17", "18", "19", "20", "21", "25" };

		static readonly Type[] Subclasses = typeof(Game).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Game)) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null).ToArray();

		readonly Dictionary<string, Game> games = new Dictionary<string, Game>();

		public Registry()
		{
			foreach (string id in Offered)
			{
				games[id] = new Game(id);
			}
			foreach (Type type in Subclasses)
			{
				Game game = (Game)Activator.CreateInstance(type);
				games[game.Id] = game;
			}
		}

		public IEnumerable<Game> All
		{
			get { return games.Values.OrderBy(g => g.Id.Length).ThenBy(g => g.Id, StringComparer.Ordinal); }
		}

		/// <summary>The game of that id; an id no game has gets the generic part.</summary>
		public Game Get(string id)
		{
			Game game = null;
			if (id != null && !games.TryGetValue(id, out game))
			{
				game = new Game(id);
				games[id] = game;
			}
			return game;
		}
	}
}
