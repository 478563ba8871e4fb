/*
 * Screen orientation: HorizontalScreen is 0, the default; VerticalScreen is 1.
 */
namespace Game7
{
	public enum enSceneStatus
	{
		HorizontalScreen,
		VerticalScreen
	}
}
