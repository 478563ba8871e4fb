/*
 * Mail query: the reply holds isHaveUnreadMail and unreadMailCount as two separate fields.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_SUBS_QUERY_MAIL_ISREAD
	{
		public int cmd;
	}

	[Serializable]
	public class SC_SUBS_QUERY_MAIL_ISREAD
	{
		public int cmd;
		public bool isHaveUnreadMail;
		public int unreadMailCount;
	}
}
