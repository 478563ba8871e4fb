namespace ClientProto
{
	/// <summary>
	/// any is -1. The sizes start at 2 (Smallest) and end at 6 (VIP), so 0 and 1 are not members.
	/// </summary>
	public enum enRoomType
	{
		enRoomType_any = -1,
		enRoomType_Smallest = 2,
		enRoomType_Small,
		enRoomType_Medium,
		enRoomType_Large,
		enRoomType_VIP,
		//the roulette tables, numbered as the payment history reads them (2, 3, 4)
		enRoomType_24ball = 2,
		enRoomType_36ball,
		enRoomType_50ball
	}
}
