/*
 * Consume modes 0 to 2; enComsumeMode_VIP is zero and therefore the default.
 */
namespace ClientProto
{
	public enum enGameMode
	{
		enComsumeMode_VIP = 0,
		enComsumeMode_Card,
		enComsumeMode_GOLD
	}
}
