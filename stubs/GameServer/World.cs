// A stand-in for the game's server: its in-memory state (accounts, balances, bank, mail, jackpot, who sits in which room).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public sealed class Account
	{
		public string Id;
		public string Name;
		public string Password;
		public string NickName;
		public string Icon = "1";
		public long Balance;
		public string Token;
		public readonly List<ClientProto.bankInfo> Banks = new List<ClientProto.bankInfo>();
		/// <summary>Balance changes, newest last: what the bank records and the win/lose log list.</summary>
		public readonly List<Record> Records = new List<Record>();
		/// <summary>History entries of the rounds played, by gameid.</summary>
		public readonly Dictionary<string, List<string>> History = new Dictionary<string, List<string>>();
	}

	public sealed class Record
	{
		public DateTime Time;
		public string Kind;
		public string GameId;
		public long Amount;
		public long Balance;
		/// <summary>The reference of what the change was for (a lottery ticket's), shown in the records.</summary>
		public string Ref;
	}

	public sealed class Mail
	{
		public string Id;
		public string From;
		public string To;
		public string Title;
		public string Message;
		public DateTime Time;
		public bool Read;
	}

	public sealed class World
	{
		/// <summary>The balance a new account starts with.</summary>
		public long StartBalance = 100000;
		/// <summary>Player mail goes to this account (customer service); it is an ordinary account that can log in.</summary>
		public string ServiceAccount = "service";
		public long Jackpot = 500000;
		public string JackpotWinner = "";
		/// <summary>The rules and news shown after logging in (CMD_QUERY_RULES_NEWS).</summary>
		public string Announcement = "";
		/// <summary>The notice the room pages ask for (CMD_LOBBY_WORD_*); empty shows none.</summary>
		public string Notice = "";
		/// <summary>Bank rules text sent with CMD_QUERY_BANK_RULES, and the deposit limits.</summary>
		public string BankRule = "Deposit and withdraw between 10000 and 100000000.";
		public long BankMin = 10000;
		public long BankMax = 100000000;
		/// <summary>Where the client downloads the games' bundles from (the login's gameDownloadUrlBase); a setting points it at this machine.</summary>
		public string DownloadUrl = "";

		public readonly Dictionary<string, Account> Accounts = new Dictionary<string, Account>(StringComparer.OrdinalIgnoreCase);
		public readonly List<Mail> Mails = new List<Mail>();
		/// <summary>Every connected client.</summary>
		public readonly List<Session> Sessions = new List<Session>();
		/// <summary>Sessions inside a game room (GameId and RoomId set).</summary>
		public readonly List<Session> InRooms = new List<Session>();
		public readonly Games.Registry Games = new Games.Registry();
		int nextId = 10000;

		public World()
		{
			Register(ServiceAccount, Guid.NewGuid().ToString("N"));
		}

		public string NextId()
		{
			nextId++;
			return nextId.ToString();
		}

		/// <summary>Creates an account; null when the name is taken.</summary>
		public Account Register(string name, string password)
		{
			if (string.IsNullOrEmpty(name) || Accounts.ContainsKey(name))
			{
				return null;
			}
			Account account = new Account { Id = NextId(), Name = name, Password = password, NickName = name, Balance = StartBalance };
			Accounts[name] = account;
			return account;
		}

		public Account FindById(string id)
		{
			return Accounts.Values.FirstOrDefault(a => a.Id == id);
		}

		/// <summary>Moves money in or out of the account's balance and records it; false if the balance would go below zero.</summary>
		public bool Change(Account account, long amount, string kind, string gameId = "")
		{
			if (account.Balance + amount < 0)
			{
				return false;
			}
			account.Balance += amount;
			account.Records.Add(new Record { Time = DateTime.Now, Kind = kind, GameId = gameId, Amount = amount, Balance = account.Balance });
			return true;
		}

		public Mail SendMail(string from, string to, string title, string message)
		{
			Mail mail = new Mail { Id = NextId(), From = from, To = to, Title = title, Message = message, Time = DateTime.Now };
			Mails.Add(mail);
			return mail;
		}

		public IEnumerable<Session> InRoom(string gameId, string roomId)
		{
			return InRooms.Where(s => s.GameId == gameId && s.RoomId == roomId);
		}

		public void Leave(Session session)
		{
			InRooms.Remove(session);
			session.GameId = null;
			session.RoomId = null;
			session.Chair = -1;
		}
	}
}
