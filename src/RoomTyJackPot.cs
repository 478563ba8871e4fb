/*
 * Holds one room type and its jackpot list as a serializable pair.
 */
using System;

//每种房间的奖池列表
[Serializable]
public class RoomTyJackPot
{
    public int roomType;
    public int[] jackpotList;
}
