/// <summary>
/// Defines shared numeric vocabularies for the client: event identifiers, slot reel and symbol
/// keys, sound cues, chip actions, connection states and page functions, plus small delegate and
/// interface contracts. Only one member here has an explicit value. Every other member's integer is
/// its position counted from zero, so inserting or reordering a member renumbers every member after
/// it. GlobalEventDef places its command events between EVENT_GLOBAL_BEGIN (0) and
/// EVENT_GLOBAL_END, and enFunc places its slot entries between SlotMachineStart and
/// SlotMachineEnd, so any range check against those bounds depends on that order. Two types carry
/// xLua attributes so they can cross into Lua scripts.
/// </summary>
public enum GlobalEventDef
{
	EVENT_GLOBAL_BEGIN,
	EVENT_CMD_QUERY_ROOMLIST,
	EVENT_CMD_CHANGE_PASSWD,
	EVENT_CMD_CHANGE_HEAD,
	EVENT_CMD_JACKPOT_PUSH,
	EVENT_CMD_LANGUAGE_CHANGE,
	EVENT_CMD_UPDATE_ROOM_DATA,
	EVENT_CMD_ROOM_STANDUP,
	EVENT_CMD_ROOM_SITDOWN,
	EVENT_CMD_GAME_MSG,
	EVENT_CMD_ROOM_COUNTDOWN,
	EVENT_CMD_QUERY_HISTORY,
	EVENT_CMD_UPDATE_SITDOWN,
	EVENT_CMD_UPDATE_STANDUP,
	EVENT_CMD_ROOM_ENTER,
	EVENT_CMD_QUERY_JACKPOT_WINLIST,
	EVENT_CMD_BUY_JACKPOT_FALSE,
	EVENT_CMD_PLAYERCOUNT_AND_JACKPOT,
	EVENT_CMD_CHANGE_HEAD_CHIPS,
	EVENT_CMD_QUERY_QUICKSEAT_INFO,
	EVENT_CMD_QUEYR_BANK_MSG,
	EVENT_CMD_DOING_BANK_MSG,
	EVENT_CMD_QUERY_TRANS_MSG,
	EVENT_CMD_QUERY_TRANS_MSG_Game7,
	EVENT_CMD_QUERY_ROOMLIST_GAME6,
	EVENT_CMD_QUERY_MAIL_ISREAD,
	EVENT_CMD_QUERY_LOBBY_WORD_7POKER,
	EVENT_CMD_STORE_ADD_CHIPS,
	EVENT_CMD_QUERY_BANK_RULES,
	EVENT_CMD_QUERY_ROOMLIST_GAME7,
	EVENT_CMD_LEAVE_ROULETTE_GAME7,
	EVENT_CMD_QUERY_ROOMLIST_GAME12,
	EVENT_CMD_QUERY_ROOMLIST_GAME13,
	EVENT_CMD_QUICK_ROOMLIST_GAME14,
	EVENT_CMD_QUERY_ROOMLIST_GAME14,
	EVENT_CMD_QUERY_GAMELIST_SLOT,
	EVENT_CMD_QUERY_DETAIL_GAME17,
	EVENT_CMD_QUERY_ROOMLIST_GAME17,
	EVENT_CMD_QUERY_ROOMLIST_GAME18,
	EVENT_CMD_QUERY_ROOMLIST_GAME19,
	EVENT_CMD_QUERY_ROOMLIST_GAME20,
	EVENT_CMD_QUERY_ROOMLIST_GAME25,
	EVENT_CMD_QUERY_ROOMLIST_GAME30,
	EVENT_CMD_LOTTERY_WINNER_GAME40,
	EVENT_CMD_LOTTERY_WINNERPEOP_GAME40,
	EVENT_CMD_QUERY_ROOMLIST_FINISH,
	EVENT_GLOBAL_END
}
/// <summary>
/// Receives an enBoxType value, which is OK (0) or CANCEL (1).
/// </summary>
public delegate void HandleMessageBoxDelegate(enBoxType eType);
public interface IAllGameItem
{
	void WriteAllData(LotteryProto.oneBet bet, string wl);
	void WriteTransData(ClientProto.oneBetHistory_Lottery data, int roomType, bool isBetList, bool isGameFinish);
}
public interface IGame16ItemManager
{
	void WirteItemId(int num);
	void ResertItemData();
	void WriteItemOdd(LotteryProto.oneRoom roomData);
	int GetBetType();
	float GetOddsNum();
}
/// <summary>
/// xLua's PackAsTable option lets this struct pass between C# and Lua as a plain table with fields
/// x and y rather than a boxed object, avoiding a heap allocation each time it crosses.
/// </summary>
[XLua.GCOptimize(XLua.OptimizeFlag.PackAsTable)]
public struct PushAsTableStruct
{
	public int x;
	public int y;
}
internal enum SoundType
{
	S16N
}
/// <summary>
/// Marked for xLua so a Lua function can be bound to this signature; under xLua's convention the
/// Lua function returns the int result followed by the values for b and c, and it also receives c
/// as an input.
/// </summary>
[XLua.CSharpCallLua]
public delegate int TestOutDelegate(HotfixCalc calc, int a, out double b, ref string c);
public enum enBoxType
{
	OK,
	CANCEL
}
public enum enCashCove_ReelProbability
{
	KEY_REEL1,
	KEY_REEL2,
	KEY_REEL3,
	KEY_REEL4,
	KEY_REEL5
}
public enum enCashCove_SymbolPool
{
	KEY_P1,
	KEY_P2,
	KEY_P3,
	KEY_P4,
	/// <summary>
	/// The explicit 5 leaves value 4 unused, so KEY_K is 6, KEY_WILD is 10 and KEY_SCATTER is 11;
	/// casting a dense pool index straight to this enum would shift every symbol from KEY_A onward.
	/// </summary>
	KEY_A = 5,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_WILD,
	KEY_SCATTER
}
public enum enCashcove_Symbol
{
	KEY_GOLDENFISH,
	KEY_GREENFISH,
	KEY_BLUEFISH,
	KEY_PURPLEFISH,
	KEY_SCATTER,
	KEY_A,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_WIND
}
public enum enChipType
{
	MIN_BLIND,
	BIG_BLIND,
	CALL,
	FOLD,
	CHECK,
	RIASE,
	ALLIN,
	/// <summary>
	/// NONE is 7 and comes after every real action, so it is not the zero default; a
	/// default-initialized enChipType holds MIN_BLIND.
	/// </summary>
	NONE
}
public enum enConnectStatus
{
	enConnectStatus_Connecting,
	enConnectStatus_Connected,
	/// <summary>
	/// A default-initialized field of this type holds enConnectStatus_Connecting, which is 0.
	/// </summary>
	enConnectStatus_DisConnected
}
public enum enDominoSound
{
	/// <summary>
	/// DOMINO_NONE is 0, so an unset enDominoSound field holds it.
	/// </summary>
	DOMINO_NONE,
	DOMINO_SHUFFLE_CARD,
	DOMINO_SEND_CARD,
	DOMINO_TRUN_ON,
	DOMINO_ADD_CHIPS,
	DOMINO_CHECK,
	DOMINO_CLOSE,
	DOMINO_CLICK,
	DOMINO_DRAGE_CHIPS,
	DOMINO_ALL_IN,
	DOMINO_PEEP_CARD,
	DOMINO_THROW_CARD,
	DOMINO_FOLD,
	DOMINO_WIN,
	DOMINO_BIG_WIN,
	DOMINO_GET_CHIPS,
	DOMINO_FLIPPING_CARDS,
	DOMINO_PLAYER_SIT,
	DOMINO_SMALL_SERIES,
	DOMINO_BI_SERIES,
	DOMINO_TWIN_SERIES,
	DOMINO_SIX_GOD,
	DOMINO_JACKPOT,
	DOMINO_GAME_IN,
	DOMINO_GAME_OUT,
	DOMINO_GAME_START,
	DOMINO_TIME_OUT,
	DOMINO_BACKGROUND
}
public enum enDragon_ReelProbability
{
	KEY_REEL1,
	KEY_REEL2,
	KEY_REEL3,
	KEY_REEL4,
	KEY_REEL5
}
public enum enDragon_ReelProbabilityNew
{
	KEY_REEL1,
	KEY_REEL2,
	KEY_REEL3,
	KEY_REEL4,
	KEY_REEL5
}
public enum enDragon_Symbol
{
	KEY_Phoenix,
	KEY_Kirin,
	KEY_Fish,
	KEY_Turtle,
	KEY_RedEnvelope,
	KEY_A,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_9,
	KEY_Scatter,
	KEY_Wild
}
/// <summary>
/// The New symbol enums list the same members in the same order as their counterparts, so each
/// value has the same integer in both.
/// </summary>
public enum enDragon_SymbolNew
{
	KEY_Phoenix,
	KEY_Kirin,
	KEY_Fish,
	KEY_Turtle,
	KEY_RedEnvelope,
	KEY_A,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_9,
	KEY_Scatter,
	KEY_Wild
}
public enum enDragon_SymbolPool
{
	KEY_P1,
	KEY_P2,
	KEY_P3,
	KEY_P4,
	KEY_RE,
	KEY_A,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_9,
	KEY_W
}
public enum enDragon_SymbolPoolNew
{
	KEY_P1,
	KEY_P2,
	KEY_P3,
	KEY_P4,
	KEY_RE,
	KEY_A,
	KEY_K,
	KEY_Q,
	KEY_J,
	KEY_10,
	KEY_9,
	KEY_W
}
public enum enFunc
{
	enFunc_Default,
	enFunc_RoomPage,
	enFunc_DominoPage,
	enFunc_SevenPage,
	enFunc_NumbergamePage,
	enFunc_BanderDaDu,
	enFunc_BanderQ,
	enFunc_BanderADuQ,
	enFunc_WelmeTor,
	enFunc_Big2,
	enFunc_5Joker,
	enFunc_Lottery,
	enFunc_SlotMachineStart,
	enFunc_SlotMachine,
	enFunc_FiveDragon,
	enFunc_CashCove,
	enFunc_SDDeluxe,
	enFunc_SuperDragon,
	enFunc_NostrumGems,
	enFunc_BirdParty,
	enFunc_FiveDragonNew,
	enFunc_CashCoveNew,
	/// <summary>
	/// SlotMachineEnd (22) closes the range that SlotMachineStart (12) opens; the nine slot
	/// entries, 13 through 21, fall strictly between the two bounds.
	/// </summary>
	enFunc_SlotMachineEnd
}
