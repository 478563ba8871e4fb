/*
 * Choice states 1 to 3: agree, refuse, or still waiting.
 */
namespace ClientProto
{
	public enum enChoose
	{
		enChoose_Agree = 1,
		enChoose_Refuse,
		enChoose_Wait
	}
}
