/*
 * Two values, Boy 1 and Girl 2; the default zero matches neither.
 */
namespace ClientProto
{
	public enum enSex
	{
		enSex_Boy = 1,
		enSex_Girl
	}
}
