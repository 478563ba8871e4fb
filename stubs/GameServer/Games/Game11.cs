// A stand-in for the game's server: SaKong (game "11"). Each chair gets three cards of a deck; three cards of ten or more beat three aces, which beat the rest, ranked by the last digit of their sum with a whole ten the best of them. The table's cards are dealt to the room together.
using System;
using System.Linq;

namespace GameServer.Games
{
	public sealed class Game11 : Bandar
	{
		public Game11() : base("11", 6)
		{
		}

		/// <summary>A card is its suit times 16 plus its rank, ace 1 to king 13.</summary>
		protected override int[][] Deal(int seats)
		{
			return Hands(Enumerable.Range(0, 4).SelectMany(suit => Enumerable.Range(1, 13).Select(rank => suit * 16 + rank)), seats, 3);
		}

		protected override int Rank(int[] cards)
		{
			int[] points = cards.Select(c => Math.Min(c % 16, 10)).ToArray();
			if (points.All(p => p == 10))
			{
				return 12;
			}
			if (points.All(p => p == 1))
			{
				return 11;
			}
			int sum = points.Sum();
			return sum % 10 == 0 ? 10 : sum % 10;
		}

		/// <summary>The cards of every chair, three a chair, to the room.</summary>
		protected override void DealHands(World world, string roomId, Table table)
		{
			int[] cards = table.Seats.SelectMany(s => s.Cards).ToArray();
			ToRoomInStep(world, roomId, HandCard, m => new AduQProto.SC_SUBS_SEND_HAND_CARD { cardList = cards, logicSeq = m.NextLogicSeq() });
		}

		protected override object RoomInfo(AduQProto.SC_SUBS_GAME_STATUS status, Table table)
		{
			return new SAKONGProto.FixRoomTexasInfo { minGold = MinGold, maxGold = MaxGold, bandarBuyIn = BandarBuyIn, gameStatus = As<SAKONGProto.SC_SUBS_GAME_STATUS>(status) };
		}
	}
}
