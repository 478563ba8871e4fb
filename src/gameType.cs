/// <summary>
/// The lottery's room types, as the server numbers them (oneRoom.roomType, oneBet.roomType). 1 and
/// 2 are the 4D/3D/2D room in play mode A and B; each other type is the index of its bet panel.
/// </summary>
public enum gameType
{
    comMontuh = 0,
    zOnePlay = 1,
    TwoPlay = 2,
    colokJitu = 3,
    colokFree = 4,
    colok2DFree = 5,
    colokNaga = 6,
    animalBook = 7,
    tailMiddle = 8,
    tailSide = 9,
    lookLow = 10,
    homoSilang = 11,
    tailUpdown = 12,
    mix2D = 13,
    quickBet = 14
}
