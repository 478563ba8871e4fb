/*
 * Bet states numbered 1 to 11, then alias names reusing those values.
 */
namespace DominoProto
{
	public enum enTPBetState
	{
		enTPBetState_FOLD = 1,
		enTPBetState_CHECK,
		enTPBetState_ALLIN,
		enTPBetState_CALL,
		enTPBetState_BET,
		enTPBetState_BIGBLIND,
		enTPBetState_SMALLBLIND,
		enTPBetState_RAISE,
		enTPBetState_BIGBLIND_NEWPLAYER,
		enTPBetState_PLAY,
		enTPBetState_BACK_CARD,
		// Other names the tables use for the states above.
		enTPBetState_ALL_IN = enTPBetState_ALLIN,
		enTPBetState_MAXIMUM = enTPBetState_ALLIN,
		enTPBetState_BACKIN_CHIP = enTPBetState_CALL,
		enTPBetState_MONEY_BACK_INTERIOR = enTPBetState_RAISE,
		enTPBetState_BLIND = enTPBetState_SMALLBLIND,
		enTPBetState_BET_BB = enTPBetState_BIGBLIND
	}
}
