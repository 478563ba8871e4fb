// A stand-in for the game's server: the Domino table (game "5"), three tiles, a round of bets, the fourth tile and the last round.
using System.Collections.Generic;
using System.Linq;
using TexaspokerProto;

namespace GameServer.Games
{
	public sealed class Game5 : PokerTable
	{
		static readonly Step[] steps =
		{
			new Step { HandCards = 3 },
			new Step { HandCards = 1 },
		};

		public Game5() : base("5")
		{
			MaxMembers = 7;
			// The client first slides its PK sign in (0.5 s, then 2 s and a 1 s pause) and only then shows the result's two steps.
			ResultSeconds += 3.5;
		}

		protected override Step[] Steps
		{
			get { return steps; }
		}

		/// <summary>The 28 tiles, each the two pip counts as tens and units (e.g. 36).</summary>
		protected override int[] NewDeck()
		{
			return Enumerable.Range(0, 7).SelectMany(a => Enumerable.Range(a, 7 - a).Select(b => a * 10 + b)).ToArray();
		}

		/// <summary>Every hand shows as a plain points hand (CT_SINGLE); the stand-in ranks none.</summary>
		protected override int CardType(List<int> hand)
		{
			return (int)DominoProto.enTPCardType.CT_SINGLE;
		}

		protected override SC_SUBS_SEND_HAND_CARD HandCardMessage(List<int> cards, int step)
		{
			return new SC_SUBS_SEND_HAND_CARD { cardList = cards.ToArray(), isFirstTurn = step == 0 };
		}

		/// <summary>Show last card (16): the player turns its fourth tile up for the table.</summary>
		public override bool Message(World world, Session session, int subcmd, string payload)
		{
			if (subcmd == 16)
			{
				ToRoom(world, session, 16, new DominoProto.SC_SUBS_SHOW_LAST_CARD { iCharId = session.Chair, card = LastCard(session) });
				return true;
			}
			return base.Message(world, session, subcmd, payload);
		}
	}
}
