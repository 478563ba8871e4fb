using ClientProto;

/// <summary>
/// The roulette room types as the roulette lobby page names them.
/// </summary>
public enum RoomTypes
{
	Roulette24 = enRoomType.enRoomType_24ball,
	Roulette36 = enRoomType.enRoomType_36ball,
	Roulette50 = enRoomType.enRoomType_50ball
}
