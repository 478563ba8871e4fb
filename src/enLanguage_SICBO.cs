using UnityEngine;

/* 多语言专用，查找说明UILanguage.cs
 * 后续追加从 KEY_GAME13_RULES_20 开始追加即可
 */
public enum enLanguage_SICBO
{
    /// <summary>
    /// Value 0 is unused, so a default-initialised field never resolves to real text.
    /// </summary>
    KEY_GAME13_NONE = 0,                    // 无用
    KEY_GAME13_TITLE = 1,
    KEY_GAME13_BET_UNDO = 2,                //撤销
    KEY_GAME13_BET_CLEAR = 3,               //清除
    KEY_GAME13_BET_SAME = 4,                //重复
    KEY_GAME13_BET_2X = 5,                  //两倍
    KEY_GAME13_BET_CONFIRM = 6,             //下注
    KEY_GAME13_TEXT_SYMBOL = 7,             //运算符
    KEY_GAME13_TEXT_TOTALBET = 8,           //下注总额
    KEY_GAME13_TEXT_LIMIT = 9,              //限注
    KEY_GAME13_TEXT_PERIODE = 10,           //期数
    KEY_GAME13_TEXT_WINLOS = 11,            //盈亏
    KEY_GAME13_TIME_START = 12,             //开始
    KEY_GAME13_TIME_STOP = 13,              //停止
    KEY_GAME13_HISTORY_TITLE = 14,          //下注历史
    KEY_GAME13_HISTORY_KET = 15,            //详情
    KEY_GAME13_HISTORY_MIN = 16,            //红
    KEY_GAME13_HISTORY_MAX = 17,            //黑
    KEY_GAME13_HISTORY_MIN_FIFTY = 18,      //最近10局红
    KEY_GAME13_HISTORY_MAX_FIFTY = 19,      //最近10局黑
    KEY_GAME13_INPUTCHIPS_TITLE = 20,       //下注金额
    KEY_GAME13_INPUTCHIPS_BUTTON_DELETE = 21,   //删除
    KEY_GAME13_INPUTCHIPS_BUTTON_OK = 22,   //确定
    KEY_GAME13_RESULT_IDR = 23,             //骰宝翻牌结果
    KEY_GAME13_RESULT_RESULT = 24,          //结果
    KEY_GAME13_LIVE_OFF = 25,               //请等待主机放置
    KEY_GAME13_TYPE_UDANG = 26,             //大虾
    KEY_GAME13_TYPE_AYAM = 27,              //鸡翅
    KEY_GAME13_TYPE_KENDI = 28,             //扎壶
    KEY_GAME13_TYPE_KOIN = 29,              //金币
    KEY_GAME13_TYPE_KEPITING = 30,          //螃蟹
    KEY_GAME13_TYPE_IKAN = 31,              //鱼
    KEY_GAME13_BOX_TITLE_LEAVE = 32,        //离开
    KEY_GAME13_BOX_CONTENT_LEAVE = 33,      //确定要离开?
    KEY_GAME13_PROMPT_CONFIRM_ERROR = 34,   //请输入要下注的筹码
    KEY_GAME13_PROMPT_INPUT_ERROR = 35,     //请输入正确的筹码
    KEY_GAME13_PROMPT_CHIPS_NOTENOUGT = 36, //筹码不足
    KEY_GAME13_PROMPT_BET_2XBET = 37,       //请选择要翻倍的下注
    KEY_GAME13_PROMPT_BET_SAME = 38,        //请指定下注区
    KEY_GAME13_PROMPT_BET_CLEAR = 39,       //没有要清除的下注区
    KEY_GAME13_PROMPT_BET_UNDO = 40,        //无法撤销,余额不足
    /// <summary>
    /// Rule n maps to value n + 40, for example rule 20 is 60. New keys are appended after
    /// KEY_GAME13_RULES_20 with 61 and up.
    /// </summary>
    KEY_GAME13_RULES_1 = 41,                //游戏规则1
    KEY_GAME13_RULES_2 = 42,                //游戏规则2
    KEY_GAME13_RULES_3 = 43,                //游戏规则3
    KEY_GAME13_RULES_4 = 44,                //游戏规则4
    KEY_GAME13_RULES_5 = 45,                //游戏规则5
    KEY_GAME13_RULES_6 = 46,                //游戏规则6
    KEY_GAME13_RULES_7 = 47,                //游戏规则7
    KEY_GAME13_RULES_8 = 48,                //游戏规则8
    KEY_GAME13_RULES_9 = 49,                //游戏规则9
    KEY_GAME13_RULES_10 = 50,               //游戏规则10
    KEY_GAME13_RULES_11 = 51,               //游戏规则11
    KEY_GAME13_RULES_12 = 52,               //游戏规则12
    KEY_GAME13_RULES_13 = 53,               //游戏规则13
    KEY_GAME13_RULES_14 = 54,               //游戏规则14
    KEY_GAME13_RULES_15 = 55,               //游戏规则15
    KEY_GAME13_RULES_16 = 56,               //游戏规则16
    KEY_GAME13_RULES_17 = 57,               //游戏规则17
    KEY_GAME13_RULES_18 = 58,               //游戏规则18
    KEY_GAME13_RULES_19 = 59,               //游戏规则19
    KEY_GAME13_RULES_20 = 60,               //游戏规则20
}
