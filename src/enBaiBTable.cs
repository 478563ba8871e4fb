/// <summary>
/// The two row backgrounds of the DaDu history page (bgList), as the other Bandar history pages
/// alternate them: the dark one first, the plain one second.
/// </summary>
public enum enBaiBTable
{
	bshen = 0,
	bputong = 1
}
