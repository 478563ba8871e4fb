using UnityEngine;

/* 多语言专用，查找说明UILanguage.cs
 * 后续追加从 KEY_GAME12_RULES_10_2 开始追加即可
 */
public enum enLanguage_OGLOK
{
    /// <summary>
    /// Keys are looked up by numeric value, so existing numbers must stay fixed and new keys go
    /// after KEY_GAME12_RULES_10_2 with the next free number.
    /// </summary>
    KEY_GAME12_NONE = 0,                    // 无用
    KEY_GAME12_TITLE = 1,
    KEY_GAME12_BET_UNDO = 2,                //撤销(Spanish)
    KEY_GAME12_BET_CLEAR = 3,               //清除(Spanish)
    KEY_GAME12_BET_SAME = 4,                //重复(Spanish)
    KEY_GAME12_BET_2X = 5,                  //两倍(Spanish)
    KEY_GAME12_BET_CONFIRM = 6,             //下注
    KEY_GAME12_TEXT_SYMBOL = 7,             //Op.(Spanish)
    KEY_GAME12_TEXT_TOTALBET = 8,           //下注总额
    KEY_GAME12_TEXT_LIMIT = 9,              //限注(Spanish)
    KEY_GAME12_TEXT_PERIODE = 10,           //期数(Spanish)
    KEY_GAME12_TEXT_WINLOS = 11,            //盈亏
    KEY_GAME12_TIME_START = 12,             //开始
    KEY_GAME12_TIME_STOP = 13,              //停止
    KEY_GAME12_HISTORY_TITLE = 14,          //下注历史(Spanish)
    KEY_GAME12_HISTORY_KET = 15,            //详情(Spanish)
    KEY_GAME12_HISTORY_MIN = 16,            //红
    KEY_GAME12_HISTORY_MAX = 17,            //黑
    KEY_GAME12_HISTORY_MIN_FIFTY = 18,      //最近10局红
    KEY_GAME12_HISTORY_MAX_FIFTY = 19,      //最近10局黑
    KEY_GAME12_INPUTCHIPS_TITLE = 20,       //下注金额(Spanish)
    KEY_GAME12_INPUTCHIPS_BUTTON_DELETE = 21,   //删除
    KEY_GAME12_INPUTCHIPS_BUTTON_OK = 22,   //确定
    KEY_GAME12_RESULT_IDR = 23,             //欧格洛克松翻牌结果(Spanish)
	KEY_GAME12_RESULT_RESULT = 24,			//结果(Spanish)
	KEY_GAME12_LIVE_OFF = 25,				//请等待主机放置
	KEY_GAME12_TYPE_UDANG = 26,				//大虾
	KEY_GAME12_TYPE_AYAM = 27,				//鸡翅
	KEY_GAME12_TYPE_KENDI = 28,				//扎壶
	KEY_GAME12_TYPE_KOIN = 29,				//金币
	KEY_GAME12_TYPE_KEPITING = 30,			//螃蟹
	KEY_GAME12_TYPE_IKAN = 31,				//鱼(Spanish)
	KEY_GAME12_BOX_TITLE_LEAVE = 32,		//离开(Spanish)
	KEY_GAME12_BOX_CONTENT_LEAVE = 33,		//确定要离开?(Spanish)
	KEY_GAME12_PROMPT_CONFIRM_ERROR = 34,	//请输入要下注的筹码(Spanish)
	KEY_GAME12_PROMPT_INPUT_ERROR = 35,		//请输入正确的筹码(Spanish)
	KEY_GAME12_PROMPT_CHIPS_NOTENOUGT = 36,	//筹码不足(Spanish)
	KEY_GAME12_PROMPT_BET_2XBET = 37,		//请选择要翻倍的下注(Spanish)
	KEY_GAME12_PROMPT_BET_SAME = 38,		//请指定下注区(Spanish)
	KEY_GAME12_PROMPT_BET_CLEAR = 39,		//没有要清除的下注区(Spanish)
	KEY_GAME12_PROMPT_BET_UNDO = 40,		//无法撤销,余额不足(Spanish)
	/// <summary>
	/// Rule lines are numbered 41 to 60 for rules 1 to 20, so rule n has value n + 40. For example,
	/// rule 7 is 47.
	/// </summary>
	KEY_GAME12_RULES_1 = 41,				//游戏规则1(Spanish)
	KEY_GAME12_RULES_2 = 42,				//游戏规则2(Spanish)
	KEY_GAME12_RULES_3 = 43,				//游戏规则3(Spanish)
	KEY_GAME12_RULES_4 = 44,				//游戏规则4(Spanish)
	KEY_GAME12_RULES_5 = 45,				//游戏规则5(Spanish)
	KEY_GAME12_RULES_6 = 46,				//游戏规则6(Spanish)
	KEY_GAME12_RULES_7 = 47,				//游戏规则7(Spanish)
	KEY_GAME12_RULES_8 = 48,				//游戏规则8(Spanish)
	KEY_GAME12_RULES_9 = 49,				//游戏规则9(Spanish)
	KEY_GAME12_RULES_10 = 50,				//游戏规则10(Spanish)
	KEY_GAME12_RULES_11 = 51,				//游戏规则11(Spanish)
	KEY_GAME12_RULES_12 = 52,				//游戏规则12(Spanish)
	KEY_GAME12_RULES_13 = 53,				//游戏规则13(Spanish)
	KEY_GAME12_RULES_14 = 54,				//游戏规则14(Spanish)
	KEY_GAME12_RULES_15 = 55,				//游戏规则15(Spanish)
	KEY_GAME12_RULES_16 = 56,				//游戏规则16(Spanish)
	KEY_GAME12_RULES_17 = 57,				//游戏规则17(Spanish)
	KEY_GAME12_RULES_18 = 58,				//游戏规则18(Spanish)
	KEY_GAME12_RULES_19 = 59,				//游戏规则19(Spanish)
	KEY_GAME12_RULES_20 = 60,				//游戏规则20(Spanish)
	KEY_GAME12_HISTORY_DETAIL_BETTITLE = 61,//下注历史
	KEY_GAME12_HISTORY_DETAIL_WINTITLE = 62,//派彩历史(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_TIME = 63,//时间(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_PERIODE = 64,//期数(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_BET = 65,//下注类型(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_ODDS = 66,//赔率(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_AMOUNT = 67,//投注额(Spanish)
	KEY_GAME12_HISTORY_DETAIL_TITLE_WIN = 68,//派彩(Spanish)
	KEY_GAME12_HISTORY_PERIODE = 69,//期號(Spanish)
	KEY_GAME12_HISTORY_TYPE = 70,//下注类别(Spanish)
	KEY_GAME12_HISTORY_AMOUNT = 71,//下注金额(Spanish)
	KEY_GAME12_HISTORY_BALANCE = 72,//可用投注额(Spanish)
	KEY_GAME12_HISTORY_STR_WIN = 73,//胜(Spanish)
	KEY_GAME12_HISTORY_STR_LOSE = 74,//负 和(Spanish)
	KEY_GAME12_HISTORY_TYPE_6TO1 = 75,//欧格洛克翻牌下注历史详细资料(Spanish)
	KEY_GAME12_HISTORY_TYPE_3SAME = 76,//EMPAT SELERTI(Spanish)
	KEY_GAME12_HISTORY_TYPE_3SAMETO1 = 77,//EMPAT SELERTI 1小赔(Spanish)
	KEY_GAME12_HISTORY_TYPE_2SAMETO1 = 78,//TIGA SELERTI 1小赔(Spanish)
	KEY_GAME12_HISTORY_TYPE_4TO3 = 78,//SELERTI 4赔1设置(Spanish)
	KEY_GAME12_HISTORY_TYPE_3TO2 = 79,//SELERTI 3赔1设置(Spanish)
	/// <summary>
	/// Values continue upward from the history type keys without gaps, so a new key after 82 takes
	/// 83.
	/// </summary>
	KEY_GAME12_PAYMENT_TITLE = 80,//欧格洛克松结果WIN(Spanish)
	KEY_GAME12_HISTORY_GAME = 81,//欧格洛克松游戏历史记录(Spanish)
	/// <summary>
	/// Shown with rule 10 as an extra line. It is placed last in the enum, not next to
	/// KEY_GAME12_RULES_10, because the numbers must keep climbing.
	/// </summary>
	KEY_GAME12_RULES_10_2 = 82,//Keterangan : (Spanish)

}
