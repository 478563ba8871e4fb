/*
 * Login channels from zero: WeChat is 0, the default, and Facebook is 1.
 */
namespace ClientProto
{
	public enum enLoginChanel
	{
		enLoginChanel_WeChat = 0,
		enLoginChanel_Facebook
	}
}
