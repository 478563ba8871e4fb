// A stand-in for the game's server: the Texas table (game "4"), two hand cards, then the flop, the turn and the river.
using System.Linq;

namespace GameServer.Games
{
	public sealed class Game4 : PokerTable
	{
		static readonly Step[] steps =
		{
			new Step { HandCards = 2 },
			new Step { PublicCards = 3 },
			new Step { PublicCards = 1 },
			new Step { PublicCards = 1 },
		};

		public Game4() : base("4")
		{
			MaxMembers = 9;
		}

		protected override Step[] Steps
		{
			get { return steps; }
		}

		/// <summary>Card ids as UIGame4Config reads them: suit * 16 + rank (1 to 13).</summary>
		protected override int[] NewDeck()
		{
			return Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)).ToArray();
		}
	}
}
