/*
 * Chat message kinds 1 to 4, beginning with a default kind at 1.
 */
namespace ClientProto
{
	public enum enChatType
	{
		enChatType_default = 1,
		enChatType_Text,
		enChatType_Image,
		enChatType_Voice
	}
}
