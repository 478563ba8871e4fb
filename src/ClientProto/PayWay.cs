/*
 * Payment modes counting from zero, so Pay_RoomOwner is the default value.
 */
namespace ClientProto
{
	public enum PayWay
	{
		Pay_RoomOwner,
		Pay_AA
	}
}
