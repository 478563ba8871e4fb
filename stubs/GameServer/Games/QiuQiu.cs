// A stand-in for the game's server: the part the two domino games (BandarQ 9, AduQ 10) share. Each chair gets two dominoes of a double-six set; the last digit of their pips is the hand. A player sees his own when they are dealt and shows them to the room by hitting them.
using System.Linq;

namespace GameServer.Games
{
	/// <summary>Sub-commands beside the shared ones (Bandar): 13 hit card, answered with show card to the room.</summary>
	public abstract class QiuQiu : Bandar
	{
		const int HitCard = 13;

		protected QiuQiu(string id) : base(id, 9)
		{
		}

		/// <summary>A domino is its two halves' pips, the larger in the tens: 0 (blank) to 66.</summary>
		protected override int[][] Deal(int seats)
		{
			return Hands(Enumerable.Range(0, 7).SelectMany(high => Enumerable.Range(0, high + 1).Select(low => high * 10 + low)), seats, 2);
		}

		protected override int Rank(int[] cards)
		{
			return cards.Sum(c => c / 10 + c % 10) % 10;
		}

		/// <summary>Each player gets his own dominoes.</summary>
		protected override void DealHands(World world, string roomId, Table table)
		{
			foreach (Seat seat in table.Seats.Where(s => s.Playing))
			{
				Reply(seat.Session, HandCard, new AduQProto.SC_SUBS_SEND_HAND_CARD { charId = seat.Session.Chair, cardList = seat.Cards, logicSeq = seat.Session.NextLogicSeq() });
			}
		}

		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (subcmd != HitCard)
			{
				return base.Message(world, session, subcmd, payload);
			}
			Table table = session.RoomId == null ? null : TableOf(session.RoomId);
			Seat seat = table == null || session.Chair < 0 ? null : table.Seats[session.Chair];
			if (seat != null && seat.Playing && !seat.Shown && (table.State == WaitDealing || table.State == Dealing))
			{
				seat.Shown = true;
				ToRoom(world, session, HitCard, new AduQProto.SC_SUBS_SHOW_CARD { charId = session.Chair, cardList = seat.Cards });
			}
			return true;
		}
	}
}
