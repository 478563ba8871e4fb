/*
 * Carries the slot game list as an array of SoltUnitInfo entries.
 */
using ClientProto;

public struct EventArgs_QueryGameList_Slot
{
    public SoltUnitInfo[] mSlotGameList;
}
