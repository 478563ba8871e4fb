/*
 * Room entry messages. The CS_ body sends gameid, roomid and a long takeInJetton. The SC_ body
 * returns result, errmsg, the room's FixRoomInfo, a RoomMember array and countdown state.
 */
using System;

namespace ClientProto
{
	[Serializable]
	public class CS_CMD_ROOM_ENTER
	{
		public int cmd;
		public CS_CMD_ROOM_ENTER_body body;
	}

	[Serializable]
	public class CS_CMD_ROOM_ENTER_body
	{
		public string gameid;
		public string roomid;
		public long takeInJetton;
	}

	[Serializable]
	public class SC_CMD_ROOM_ENTER
	{
		public int cmd;
		public SC_CMD_ROOM_ENTER_body body;
	}

	[Serializable]
	public class SC_CMD_ROOM_ENTER_body
	{
		public bool result;
		public string errmsg;
		public string gameid;
		public string roomid;
		public FixRoomInfo roomInfo;
		/// <summary>
		/// May be null or empty; each RoomMember carries its own chair number, apart from its place
		/// in the array.
		/// </summary>
		public RoomMember[] memberlist;
		public bool isReconnect;
		public bool isCountDownStart;
		public int countDownTime;
	}
}
