/*
 * Coordinates a column of Game15Item rows, forwarding keypad keys to the row at ItemId and keeping
 * running totals. Room data from WriteOddsDisc sets the bet limits and each row's multiple.
 * InitItemID then numbers the rows and subscribes WrietCurOdds to their writeOdds callback, so
 * type changes push odds and discount into the current row and refresh the totals.
 * SendBitJudgeCorrect checks every row against the type and limit rules, collects valid bets and
 * asks for confirmation. After that, SendBet serializes the collected list to JSON and sends it.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Game15Kombinasi : GameIDManager
{
	[SerializeField] GameObject[] objItem;
	[SerializeField] Button mask;
	[SerializeField] GameObject conbet, contentAll;
	[SerializeField] Text txtMultiple;
	[SerializeField] Transform objAllMoney;
	private int minCoin, maxCoin;
	private int ItemId;
	/// <summary>
	/// Row indices reported through IllegalItem; each index is held at most once.
	/// </summary>
	List<int> illegalItem = new List<int>();
	Dictionary<int, int[]> curBetList = new Dictionary<int, int[]>();
	/// <summary>
	/// Last room data from WriteOddsDisc. WrietCurOdds reads its disc, its first odds entry and its
	/// special odds.
	/// </summary>
	private LotteryProto.oneRoom curRoomList = new LotteryProto.oneRoom();
	/// <summary>
	/// Filled by SendBitJudgeCorrect and read by SendBet when the confirmation is accepted.
	/// </summary>
	private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();

	private void Start()
	{

	}
	private void Update()
	{
	}
	private void OnEnable()
	{
		mask.onClick.AddListener(OnClickMask);
	}

	private void OnDisable()
	{
		mask.onClick.RemoveListener(OnClickMask);
	}

	private void InitItemID()
	{
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].GetComponent<Game15Item>().WirteItemId(i);
			// Runs each time room data arrives; each item keeps WrietCurOdds subscribed only once.
			objItem[i].GetComponent<Game15Item>().writeOdds -= WrietCurOdds;
			objItem[i].GetComponent<Game15Item>().writeOdds += WrietCurOdds;
		}
		// Totals show dashes until a row has an amount.
		objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}
	/// <summary>
	/// Acts on the row at ItemId. Discount, odds and special odds are pushed only when that row has
	/// two types, but the totals are refreshed in every case. curRoomList.odds needs at least one
	/// entry.
	/// </summary>
	private void WrietCurOdds()
	{
		if (objItem[ItemId].GetComponent<Game15Item>().CurNumType() == 2)
		{
			objItem[ItemId].GetComponent<Game15Item>().WriteDisc(curRoomList.disc);
			objItem[ItemId].GetComponent<Game15Item>().WriteOdds(curRoomList.odds[0].odds);
			objItem[ItemId].GetComponent<Game15Item>().WriteSpecialOdds(curRoomList.specailOdds);
			
		}
		WriteDownAllMoney();
	}

	public override void WriteGameType(int type)
	{
		curRoomType =type;
	}
	public override void ReciveNum(int num)
	{
		objItem[ItemId].GetComponent<Game15Item>().WirteNumData(num);
  
	}
	/// <summary>
	/// Each bet key updates the current row first, then the totals.
	/// </summary>
	public override void ReciveBet(int bet)
	{   
		objItem[ItemId].GetComponent<Game15Item>().WriteBetData(bet);
		WriteDownAllMoney();
		
	}
	public override void ReciveItemId(int item)
	{
        // For rows from index 6 on, with the Screen preference at 1, the content scrolls to y 435
        // after a 0.1 second delay.
        if (item >= 6)
        {
            if (PlayerPrefs.GetInt("Screen") == 1)
            {
                StartCoroutine("InsSrollBar");
            }
        }
        else
        {

        }
		// When the selection moves to another row, the old row is deselected first; its typed
		// amount stays.
		if (ItemId!=item)
		{
			objItem[ItemId].GetComponent<Game15Item>().ClearNumData();
			ItemId = item;
		}
		Debug.Log("当前点击的item为" + item);
	}

    private IEnumerator InsSrollBar()
    {
        yield return new WaitForSeconds(0.1f);
        Debug.Log("111111111111111");
        contentAll.GetComponent<RectTransform>().DOAnchorPosY(435, 0.2f);
    }

    /// <summary>
    /// true removes the current row from illegalItem and false adds it; the Contains check keeps
    /// the list free of duplicates.
    /// </summary>
    public override void IllegalItem(bool ille)
	{
		if (illegalItem.Contains(ItemId))
		{
			if (ille)
				illegalItem.Remove(ItemId);
		}
		else
		{
			if (!ille)
				illegalItem.Add(ItemId);
		}
	}

	public override void SendBitJudgeCorrect()
	{
		// Validation stops at the first bad row, shows a tip and returns without a dialog. Rows
		// with no amount and no types are skipped.
		bets.Clear();
		for (int i = 0; i < objItem.Length; i++)
		{
			if (objItem[i].GetComponent<Game15Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game15Item>().CurNumType() != 2)
			{

				string tipsWrited = "Line " + (i + 1) + " has the wrong type";
				UIGame40Root.GetInstance().ShowMessageTips(tipsWrited);
                return;

			}
			else if (objItem[i].GetComponent<Game15Item>().CurBetNum() == 0 && objItem[i].GetComponent<Game15Item>().CurNumType() == 2)
			{
				string tipsWrited = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i+1);
				UIGame40Root.GetInstance().ShowMessageTips(tipsWrited);
                return;
			}
			else if (objItem[i].GetComponent<Game15Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game15Item>().CurNumType() == 2)
			{

				// Limits are compared with the amount including the multiple. With minCoin 1000, a
				// typed 5 with multiple 100 gives 500 and is rejected.
				if (objItem[i].GetComponent<Game15Item>().CurBetNum() >= minCoin && objItem[i].GetComponent<Game15Item>().CurBetNum() <= maxCoin)
				{
					bets.Add(objItem[i].GetComponent<Game15Item>().CurBetData());
				}
				else
				{
					string tipsWrited = "Line " + (i + 1) + " The bet must be >=" + minCoin + "and less than <=" + maxCoin + "in row" + (i+1);
					UIGame40Root.GetInstance().ShowMessageTips(tipsWrited);
                    return;
                }
			}
		}
        // The message box is pushed once here and used by whichever dialog follows.
        GameObject messgPage = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
        if (bets.Count != 0)
        {
            Debug.Log("没有不合法的 押注");
            if (messgPage != null)
            {
                UIMessageBoxPage msgeBoxPage = messgPage.GetComponent<UIMessageBoxPage>();
                if (msgeBoxPage != null)
                {

                    // Only OK sends, but either answer pops the box.
                    msgeBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "Confirm", UIGame40Root.GetInstance().sendText, (enBoxType x) =>
                    {
                        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
                        if (x == enBoxType.OK)
                        {
                            Debug.Log("向服务器发送 赌注信息");
                            SendBet();
                        }
                    });
                }
            }

        }
		else
		{
			// No row had a complete bet, so the user is asked to check the details; this box is
			// popped only on OK.
			string illegalTrips = ",";

			if (messgPage != null)
            {
				UIMessageBoxPage msgeBoxPage = messgPage.GetComponent<UIMessageBoxPage>();
                if (msgeBoxPage != null)
                {

					msgeBoxPage.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_NO_CLOSE, "Title", "Please check again the detail ", (enBoxType x) =>
					{
						if (x == enBoxType.OK)
						{
							UGUITools.Pop(UGUITools.S_MESSAGEBOX);
						}
					});
				}
			}
			
			Debug.Log("不合法的押注为：" + illegalTrips);
		}
	}

	public override void StopLucklyAnima()
	{
	}
	public override void ReciveLucklyNum(int num)
	{

	}
	public override void OnClickMask()
	{
		UIGame40Root.GetInstance().DownKeysData();
		objItem[ItemId].GetComponent<Game15Item>().ClearNumData();
	}

	/// <summary>
	/// WrietCurOdds runs before the rows are reset. Then every row and the three totals go back to
	/// their empty state.
	/// </summary>
	public override void ClearGameData()
	{
		
		WrietCurOdds();
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].GetComponent<Game15Item>().ResetItemData();
		}
		objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
		objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
		objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
	}

	/// <summary>
	/// The room must be stored and the multiples written before InitItemID. InitItemID resets every
	/// row's odds display and subscribes the callback that later reads curRoomList.
	/// </summary>
	public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
	{
		curRoomList = roomData;
		minCoin = roomData.minBet;
		maxCoin = roomData.maxBet;
		for (int i = 0; i < objItem.Length; i++)
		{
			objItem[i].GetComponent<Game15Item>().WriteMultiple(roomData.multiple);
		}
		InitItemID();
		
	}

	#region 发送押注信息
	/// <summary>
	/// Plays the click sound, wraps the bets list in CS_SUBS_SEND_BET as JSON, pushes the network
	/// page and sends the JSON as a game message with command SUBS_BET.
	/// </summary>
	private void SendBet()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
		LotteryProto.CS_SUBS_SEND_BET mCS_SUBS_SERND_BET = new LotteryProto.CS_SUBS_SEND_BET();
		mCS_SUBS_SERND_BET.betLists = bets.ToArray();
		string a = JsonUtility.ToJson(mCS_SUBS_SERND_BET);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, a);
    }

    #endregion
    /// <summary>
    /// Sums only rows with a positive amount and two types. The amount total is an int, while
    /// discount and subtotal are long. With no such row, all three totals show a dash.
    /// </summary>
    private void WriteDownAllMoney()
    {
        int betAllMoney = 0;
        long disMoney = 0;
        long Subtotal = 0;
        for (int i = 0; i < objItem.Length; i++)
        {
            if (objItem[i].GetComponent<Game15Item>().CurBetNum() > 0 && objItem[i].GetComponent<Game15Item>().CurNumType() == 2)
            {
                betAllMoney = betAllMoney + objItem[i].GetComponent<Game15Item>().CurBetNum();
                disMoney += objItem[i].GetComponent<Game15Item>().CurDisCount();
                Subtotal += objItem[i].GetComponent<Game15Item>().CurSubtotal();

            }
        }
        if (betAllMoney > 0)
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(betAllMoney);
        }
        else
        {
            objAllMoney.Find("TextNum").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextDis").GetComponent<Text>().text = "-";
            objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = "-";
            return;
        }

        objAllMoney.Find("TextDis").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(disMoney);
        objAllMoney.Find("TextSubtotal").GetComponent<Text>().text = MoneyConvert.GetThousandsSeparator(Subtotal);
    }
    
}
