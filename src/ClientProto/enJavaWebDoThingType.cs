/*
 * Action kinds numbered 1 to 8; robotBuyJackpotChance is 7 and downLoadUrl is 8.
 */
namespace ClientProto
{
	public enum enJavaWebDoThingType
	{
		enAnnouncement = 1,
		enNumberOfAi,
		enCloseMainTenance,
		enSendCard,
		enTableSet,
		enChangePng,
		robotBuyJackpotChance,
		downLoadUrl
	}
}
