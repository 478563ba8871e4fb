/*
 * Runs the quick-bet page: the bet panels in objItem (indices 0 to 11 are used), grouped into
 * rooms, plus a pay button whose digits and cost and payout texts follow the typed amount. Room
 * data arrives through WriteOddsDisc, which keeps each room in allRoomList and fills the odds of
 * that room's panels. ReciveItemId tracks which panel the player is using, and DetermRoomData maps
 * that panel index to a room type and its room record. ReciveBet builds the amount digit by digit
 * and prices it with the room's multiple, its discount and the panel's odds, and SendBet checks
 * the limits and sends a single bet as JSON. InitQuickBetPage and ShowGamePage decide which room
 * sections are visible and how tall the scroll content must be.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Game16QuickBet : GameIDManager
{
    [SerializeField]
    private GameObject[] objItem;
    [SerializeField]
    private GameObject payBtn;
    [SerializeField]
    private Button confirmBet;
    [SerializeField]
    private GameObject obj50;
    [SerializeField]
    private GameObject objDasar;
    [SerializeField]
    private GameObject objTT;
    [SerializeField]
    private GameObject objSH;
    [SerializeField]
    private GameObject objKK;
    [SerializeField]
    private GameObject content;
    private Button maskObj;
    private object item;
    private int gameType;
    /// <summary>
    /// Index into objItem of the panel in use; -1 until ReciveItemId is first called.
    /// </summary>
    private int ItemId = -1;
    /// <summary>
    /// Typed bet amount as a string of digits, built and trimmed by ReciveBet.
    /// </summary>
    private string curBet = string.Empty;
    private Text pay;
    private Text payOut;

    private List<LotteryProto.oneRoom> allRoomList = new List<LotteryProto.oneRoom>();
    private LotteryProto.oneRoom curRoomOne = new LotteryProto.oneRoom();
    /// <summary>
    /// Content heights summed by ShowGamePage for the horizontal and vertical layouts.
    /// </summary>
    private int contenHeightHor;
    private int contenHeightVer;
    private List<LotteryProto.oneBet> bets = new List<LotteryProto.oneBet>();

    void Start()
    {
        // Screen 1 selects the horizontal layout under RootH; any other value uses RootV.
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/ButtonBet").gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPay")
                .GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootH/Game/KeyS/GameObjectPay/TextPayOut")
                .GetComponent<Text>();
        }
        else
        {
            payBtn = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/ButtonBet")
                .gameObject;
            pay = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPay")
                .GetComponent<Text>();
            payOut = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/KeyS/GameObjectPay/TextPayOut")
                .GetComponent<Text>();
        }
        pay.text = string.Empty;
        payOut.text = string.Empty;
    }

    void Update()
    {
        
    }

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("Screen") == 1)
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootH/Game/ImageMask").GetComponent<Button>();
            // Content height uses the totals ShowGamePage added since InitQuickBetPage, plus 100,
            // so those calls must come before the page is enabled for the size to include them.
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077,contenHeightHor+100);

        }
        else
        {
            maskObj = UIGame40Root.GetInstance().transform.Find("RootV/GamePage/ImageMask").GetComponent<Button>();
            content.GetComponent<RectTransform>().sizeDelta = new Vector2(1077,contenHeightVer+100);
        }
        maskObj.onClick.AddListener(OnClickMask);
        StopCoroutine("LoopFlash");
    }

    void OnDisable()
    {
        // Removes only this page's listener, matching the AddListener in OnEnable so repeated
        // enables don't stack handlers.
        maskObj.onClick.RemoveListener(OnClickMask);
    }

    /// <summary>
    /// 收到房间类型
    /// </summary>
    /// <param name="type"></param>
    public override void WriteGameType(int type)
    {
        curRoomType = type;
    }

    public override void ReciveNum(int num)
    {
    }

    /// <summary>
    /// 收到下注数值
    /// </summary>
    /// <param name="bet"></param>
    public override void ReciveBet(int bet)
    {
        // -1 acts as backspace and removes the last digit; an empty amount stays empty.
        if (bet == -1)
        {
            if (curBet != string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1);
            }
        }
        else if (curBet == string.Empty && bet != 0 && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            // Reached only when the amount is empty and the digit is not 0, so no leading zero is
            // stored; both adding branches stop once the length reaches betCount.
            curBet += bet;
        }
        else if (curBet != string.Empty && curBet.Length < UIGame40Root.GetInstance().betCount)
        {
            curBet += bet;
        }

        if (curBet != string.Empty)
        {
            // Stops the flashing hint before showing digits; otherwise LoopFlash would keep
            // toggling TextS over them.
            StopCoroutine("LoopFlash");
            payBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
            payBtn.transform.Find("TextNum").gameObject.SetActive(true);
            payBtn.transform.Find("TextS").gameObject.SetActive(false);
            // ItemId is -1 before any item is clicked; the odds are then treated as -1 and pricing
            // is skipped.
            float odds = ItemId < 0 ? -1 : objItem[ItemId].GetComponent<IGame16ItemManager>().GetOddsNum();
            int roomMultiple = curRoomOne.multiple;
            Debug.Log("当前的倍率："+roomMultiple+" 当前的钱数："+curBet+" 当前的DISC："+curRoomOne.disc.disc_normal/10000.0f);
            if (odds < 0)
            {
                return;
            }

            // Example: amount 100, multiple 1000 and disc_normal 2500 give a cost of
            // 100*1000*(1-0.25) = 75000.
            long cost = (long)(int.Parse(curBet) * roomMultiple * (1-curRoomOne.disc.disc_normal/10000.0f));
            pay.text = MoneyConvert.GetThousandsSeparator(cost);
            string winAmount = ((long)(int.Parse(curBet) * roomMultiple * odds)).ToString();
            // With odds 1.5 the win is 100*1000*1.5 = 150000, and the payout shown is win plus
            // cost, 225000.
            payOut.text = MoneyConvert.GetThousandsSeparator(long.Parse(winAmount) + cost);

        }
        else
        {
            payBtn.transform.Find("TextNum").gameObject.SetActive(false);
            // Empty amount: the digits are hidden and the hint text flashes again while pay and
            // payout are blanked.
            StartCoroutine("LoopFlash");
            pay.text = string.Empty;
            payOut.text = string.Empty;
        }
    }

    /// <summary>
    /// 收到点击ITEM的Id；
    /// </summary>
    /// <param name="item"></param>
    public override void ReciveItemId(int item)
    {
        if (ItemId!=item)
        {
            if (ItemId==-1)
            {
                // With no panel chosen yet, panel 0 is reset so the index used below is valid.
                ItemId = 0;
            }
            // Clears the previous panel's selection so only one panel holds a chosen bet type at a
            // time.
            objItem[ItemId].GetComponent<IGame16ItemManager>().ResertItemData();//清除数据
            ItemId = item;
        }
            
        // Runs even when the same panel is clicked again, so curRoomOne matches the current panel
        // before ReciveBet prices the amount.
        DetermRoomData();
        Debug.Log("当前点击的item为"+item);
    }

    /// <summary>
    /// 非法的item
    /// </summary>
    /// <param name="ille"></param>
    public override void IllegalItem(bool ille)
    {
    }

    public override void ReciveLucklyNum(int num)
    {
    }

    public override void StopLucklyAnima()
    {
    }

    public override void SendBitJudgeCorrect()
    {
        SendBet();
    }

    public override void OnClickMask()
    {
        // Dismisses the mask and discards both the panel choice and the typed amount; ItemId must
        // be 0 or more here for the objItem lookup.
        maskObj.gameObject.SetActive(false);
        objItem[ItemId].GetComponent<IGame16ItemManager>().ResertItemData();
        pay.text = string.Empty;
        payOut.text = string.Empty;
        curBet = string.Empty;
        payBtn.transform.Find("TextNum").gameObject.SetActive(false);
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        StartCoroutine("LoopFlash");
    }

    public override void ClearGameData()
    {
        // Guarded because ItemId is -1 until a panel is chosen.
        if (ItemId != -1)
        {
            objItem[ItemId].GetComponent<IGame16ItemManager>().ResertItemData();
        }
    }

    public override void WriteOddsDisc(LotteryProto.oneRoom roomData)
    {
        // Every received room is appended; if a room type arrives twice, DetermRoomData still
        // matches the first copy.
        allRoomList.Add(roomData);
        Debug.Log("走了热几次 "+roomData.roomType);
        switch (roomData.roomType)
        {
            case 8:
                WriteTTOdds(roomData);
                break;
            case 9:
                WriteDasarOdds(roomData);
                break;
            case 10:
                Wreite5050ODDs(roomData);
                break;
            case 11:
                WriteSHOdds(roomData);
                break;
            case 12:
                WriteKKOdds(roomData);
                break;
        }
        // Gives every panel its index again after each room update and puts the root into bet
        // mode.
        InitItemID();
    }

    void Wreite5050ODDs(LotteryProto.oneRoom roomData)
    {
        List<LotteryProto.roomOdds> oddsList = new List<LotteryProto.roomOdds>();
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            oddsList.Add(roomData.odds[i]);
        }
        // Panels 0 to 3 belong to room 10, and each is told its position 0 to 3.
        for (int i = 0; i < 4; i++)
        {
            objItem[i].GetComponent<Game16Item1>().WirteOdds(oddsList,i);
        }
        // disc_normal/100 gives the percent shown, e.g. 2500 shows 25, the same rate the cost
        // formula takes as 2500/10000.
        obj50.transform.Find("ImageNmae50/TextSubtotal").GetComponent<Text>().text = "50-50(Disc " + roomData.disc.disc_normal/100 + "%)";
    }

    void WriteDasarOdds(LotteryProto.oneRoom roomData)
    {
        objItem[4].GetComponent<Game16Item2>().WriteItemOdd(roomData);
        objDasar.transform.Find("ImageNmaeDasar/TextSubtotal").GetComponent<Text>().text = "Dasar(Disc " + roomData.disc.disc_normal/100 + "%)";
    }

    void WriteTTOdds(LotteryProto.oneRoom roomData)
    {
        objItem[5].GetComponent<Game16Item3>().WriteItemOdd(roomData);
        objTT.transform.Find("ImageNmaeTT/TextSubtotal").GetComponent<Text>().text = "TENGAH TEPI(Disc " + roomData.disc.disc_normal/100 + "%)";
    }

    void WriteSHOdds(LotteryProto.oneRoom roomData)
    {
        List<LotteryProto.roomOdds> oddsList = new List<LotteryProto.roomOdds>();
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            oddsList.Add(roomData.odds[i]);
        }
        // Panels 6 to 8 get positions 0 to 2, which Game16Item4 turns into codes 901 to 906.
        for (int i = 6; i < 9; i++)
        {
            objItem[i].GetComponent<Game16Item4>().WirteOdds(oddsList, i - 6);
        }

        objSH.transform.Find("ImageNmaeSH/TextSubtotal").GetComponent<Text>().text = "SILANG HOMO(Disc " + roomData.disc.disc_normal/100 + "%)";
    }

    void WriteKKOdds(LotteryProto.oneRoom roomData)
    {
        List<LotteryProto.roomOdds> oddsList = new List<LotteryProto.roomOdds>();
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            oddsList.Add(roomData.odds[i]);
        }
        // Panels 9 to 11 get positions 0 to 2, giving Game16Item5 codes 1001 to 1009.
        for (int i = 9; i < 12; i++)
        {
            objItem[i].GetComponent<Game16Item5>().WirteOdds(oddsList, i-9);
        }
        objKK.transform.Find("ImageNmaeKK/TextSubtotal").GetComponent<Text>().text = "KEMBANG KEMPIS(Disc " + roomData.disc.disc_normal/100 + "%)";
    }

    void InitItemID()
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        for (int i = 0; i < objItem.Length; i++)
        {
            objItem[i].GetComponent<IGame16ItemManager>().WirteItemId(i);
        }
    }

    /// <summary>
    /// 发送数据
    /// </summary>
    void SendBet()
    {
        // Refreshes curRoomOne first so the limits and multiple checked below come from the room
        // of the current panel.
        DetermRoomData();//从数据中选出房间类型
        bets.Clear();
        // The empty check comes first so int.Parse never sees an empty string; the limits apply to
        // amount times multiple, e.g. amount 5 with multiple 1000 is checked as 5000.
        if (curBet == string.Empty || int.Parse(curBet) * curRoomOne.multiple < curRoomOne.minBet ||
            int.Parse(curBet) * curRoomOne.multiple > curRoomOne.maxBet)
        {
            string str = "The bet Number must be >= " + curRoomOne.minBet + " and <= " + curRoomOne.maxBet;
            UIGame40Root.GetInstance().ShowMessageTips(str);
            return;
        }
        SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));

        LotteryProto.CS_SUBS_SEND_BET gameMsg = new LotteryProto.CS_SUBS_SEND_BET();
        LotteryProto.oneBet one = new LotteryProto.oneBet();
        one.countryType = UIGame40Root.GetInstance().curCountryId;
        one.roomType = gameType;
        one.betType = objItem[ItemId].GetComponent<IGame16ItemManager>().GetBetType();
        // betJetton is amount times multiple with no discount applied; the discounted cost is only
        // displayed.
        one.betJetton = long.Parse(curBet) * curRoomOne.multiple;
        one.betNumber = "0";
        bets.Add(one);

        gameMsg.betLists = bets.ToArray();
        string betJson = JsonUtility.ToJson(gameMsg);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, betJson);
    }

    IEnumerator LoopFlash()
    {
        payBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        payBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        // Restarts itself by name, giving a 1.4 second blink cycle that StopCoroutine("LoopFlash")
        // can end.
        StartCoroutine("LoopFlash");
    }

    public void DetermRoomData()
    {
        // Mirrors the panel layout used by WriteOddsDisc: 0-3 room 10, 4 room 9, 5 room 8, 6-8
        // room 11, 9-11 room 12. For ItemId -1 no case matches and gameType keeps its last value.
        switch (ItemId)
        {
            case 0:
            case 1:
            case 2:
            case 3:
                gameType = 10;
                break;
            case 4:
                gameType = 9;
                break;
            case 5:
                gameType = 8;
                break;
            case 6:
            case 7:
            case 8:
                gameType = 11;
                break;
            case 9:
            case 10:
            case 11:
                gameType = 12;
                break;
        }
        // Takes the first stored room of that type; if none has arrived, curRoomOne keeps its
        // previous value.
        for (int i = 0; i < allRoomList.Count; i++)
        {
            if (allRoomList[i].roomType == gameType)
            {
                curRoomOne = allRoomList[i];
                break;
            }
        }
    }

    public void ShowGamePage(int num)
    {
        // Heights only add up, so InitQuickBetPage must run before a new set of calls. Example:
        // rooms 10 and 9 give a horizontal total of 382+147 = 529 and a content height of 629.
        switch (num)
        {
            case 10:
                obj50.SetActive(true);
                contenHeightHor += 382;
                contenHeightVer += 826;
                break;
            case 9:
                objDasar.SetActive(true);
                contenHeightHor += 147;
                contenHeightVer += 272;
                break;
            case 8:
                objTT.SetActive(true);
                contenHeightHor += 143;
                contenHeightVer += 248;
                break;
            case 11:
                objSH.SetActive(true);
                contenHeightHor += 302;
                contenHeightVer += 563;
                break;
            case 12:
                objKK.SetActive(true);
                contenHeightHor += 277;
                contenHeightVer += 421;
                break;
        }
    }

    public void InitQuickBetPage()
    {
        obj50.SetActive(false);
        objDasar.SetActive(false);
        objTT.SetActive(false);
        objSH.SetActive(false);
        objKK.SetActive(false);
        contenHeightHor = 0;
        contenHeightVer = 0;
    }
}
