/*
 * Mail record: mailid, an isReaded flag, and title, date and information strings.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class MailItem
	{
		public string mailid;
		public bool isReaded;
		public string title;
		public string date;
		public string information;
	}
}
