// A stand-in for the game's server: the part the dice tables, OGLOK (12) and SICBO (13), share: three dice thrown at random each round, shown by their sum, each bet kind paying its odds from the game's pay table.
using System.Linq;

namespace GameServer.Games
{
	public abstract class DiceGame : NumberGame
	{
		/// <summary>The odds by bet kind (the game's enOddsType).</summary>
		protected readonly float[] Pays;

		protected DiceGame(string id, float[] pays) : base(id)
		{
			Pays = pays;
		}

		protected override int[] Draw(string roomId)
		{
			return Enumerable.Range(0, 3).Select(i => Random.Next(1, 7)).ToArray();
		}

		protected override float Odds(string roomId, int betType)
		{
			return betType >= 0 && betType < Pays.Length ? Pays[betType] : 0;
		}

		protected override int Shown(int[] ball)
		{
			return ball.Sum();
		}
	}
}
