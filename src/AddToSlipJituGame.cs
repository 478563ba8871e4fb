/*
 * Lets the player build one bet from four digit slots and an amount, shows the odds and rebate for
 * it, and keeps up to objSlip.Length finished bets on a slip that is sent to the server as JSON. A
 * click on a slot or the amount button sets curBtn and index. UIGame40Root then passes keypad
 * input back through ReciveNum and ReciveBet, which update numBet and curBet. WriteTypeText
 * derives numType and betNum from those, and WirteOddsDisc decides whether adding is allowed.
 * OnClickAddSlip checks the room limits, appends to bets and fills a hidden slip item, and
 * DeleteItem redraws the items from bets. WriteOddsDisc(oneRoom) must run first, because multiple,
 * minCoin and maxCoin come from it.
 */
using ClientProto;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using LotteryProto;
using System.Collections;

/*
 * 机选游戏共用类
 */
public class AddToSlipJituGame : GameIDManager
{

    /// <summary>
    /// Slip item objects. OnEnable gives each one its array position as an id, and after DeleteItem
    /// the i-th shown item mirrors bets[i].
    /// </summary>
    [SerializeField] private GameObject[] objSlip;//子预制体
    [SerializeField] private Button[] numsBtn;//数字按钮
    [SerializeField] private Button payBet;//金额按钮
    [SerializeField] private Text txtType;//类型
    [SerializeField] private Text[] odds;//赔率

    [SerializeField] private Text disc;//返利
    [SerializeField] private Text txtMultiple;
    [SerializeField] private Text txtMultiple1;
    [SerializeField] private GameObject lastAmountAni;//上次金额
    [SerializeField] private Button mask;//遮罩
    [SerializeField] private GameObject allJetton;//筹码金额

    private GameObject curBtn;//按钮点击的物体
    /// <summary>
    /// 101 to 104 is chosen by the leftmost filled digit slot in WriteTypeText, and -1 means no
    /// slot is filled; WirteOddsDisc only shows odds when this is above 0.
    /// </summary>
    private int numType;//当前点击数字按钮
    /// <summary>
    /// Amount held as a digit string. ReciveBet refuses a leading 0, so a non-empty value never
    /// starts with 0, and empty means no amount yet.
    /// </summary>
    private string curBet = string.Empty;//当前赌金
    private float curDisNum;//当前显示的单价
    private int multiple;//当前倍数

    private int minCoin;//当前房间最低下注单价
    private int maxCoin;//当前房间最高下注单价

    //创建一个存放需要下注的具体详情[这里当前的多个号码就是不一样的两个判断值]
    private int index = -1;//建一个数组存放相对应选择的下注位置[从左到右依次往下]
    /// <summary>
    /// One entry per digit button, with -1 meaning empty. Once one slot gets a digit, ReciveNum
    /// masks and disables the other three, so input goes into one slot at a time.
    /// </summary>
    private int[] numBet = new int[4] { -1,-1,-1,-1};
    /// <summary>
    /// Digits of the filled slots joined in slot order, rebuilt by WriteTypeText and passed to the
    /// special-odds lookup and to CurBetData.
    /// </summary>
    private string betNum= string.Empty;
    /// <summary>
    /// Bets added to the slip; position i here matches slip item i, and DeleteItem relies on that.
    /// </summary>
    private List<oneBet> bets = new List<oneBet>();//创建新的下注集合
    //返佣列表
    private roomDisc discT = new roomDisc();
    /// <summary>
    /// Room set by WriteOddsDisc; its multiple divides betJetton in WriteLastAmount, and it is
    /// handed to CurBetData for every new bet.
    /// </summary>
    private oneRoom roomDatas = new oneRoom();
    //赔率数组[普通和特殊类型]
    private List<roomOdds> oddsT = new List<roomOdds>();
    // Use this for initialization
    void Start()
    {
        ClearGameData();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        for (int i = 0; i < 4; i++)
        {
            // Each lambda captures its own copy of the loop counter, so button j reports j;
            // capturing i directly would give 4 to every listener. The loops assume numsBtn has at
            // least 4 entries.
            int j = i;
            numsBtn[i].onClick.AddListener(() =>
            {
                ClickNumBtn(numsBtn[j].transform,j);
            });
        }
        payBet.onClick.AddListener(() =>
        {
            ClickBetBtn(payBet.transform);
        });

        for (int i=0;i<objSlip.Length;i++)
        {
            // The id given here is what the item passes back through DClear, and it becomes the
            // bets index that DeleteItem removes.
            objSlip[i].GetComponent<GameSlipItem>().WriteItemId(i);
            objSlip[i].GetComponent<GameSlipItem>().DClear += DeleteItem;
        }

        mask.onClick.AddListener(OnClickMask);
    }
    void OnDisable()
    {
        // Listeners are removed on disable so the next OnEnable does not add a second copy of each
        // handler.
        for (int i = 0; i < 4; i++)//移除按钮监听事件
        {
            numsBtn[i].onClick.RemoveAllListeners();
        }

        payBet.onClick.RemoveAllListeners();

        for (int i=0;i<objSlip.Length;i++)
        {
            objSlip[i].GetComponent<GameSlipItem>().DClear -= DeleteItem;
        }

        mask.onClick.RemoveListener(OnClickMask);
    }

    public override void WriteGameType(int type)
    {
        base.WriteGameType(type);
    }

    /// <summary>
    /// 按下数字按钮 下标为0-3
    /// </summary>
    /// <param name="obj"></param>
    /// <param name="j"></param>
    void ClickNumBtn(Transform obj,int j)
    {
        // Tells the root that keypad input is now a digit, so it is routed to ReciveNum rather
        // than ReciveBet.
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.num;
        // ButtonData runs before index and curBtn change, because NumBtnOrBetBtn restyles the
        // previous button using the old index.
        ButtonData(obj);
        index = j;
        //查询当前点击的UI编号进行赌具的变色
        curBtn = obj.gameObject;//每次按下数字/金额按钮的记录
        // A slot that already holds a digit shows it. An empty slot starts the flashing prompt,
        // which is started by name so StopCoroutine("LoopFlash") can end it.
        if(numBet[j]!=-1)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 点击金额按钮
    /// </summary>
    /// <param name="obj"></param>
    void ClickBetBtn(Transform obj)
    {
        UIGame40Root.GetInstance().btnData = UIGame40Root.BtnData.bet;
        ButtonData(obj);
        // Recorded after ButtonData for the same reason as in ClickNumBtn: ButtonData compares the
        // new button against the previous one.
        curBtn = obj.gameObject;//每次按下数字/金额按钮的记录
        if(curBet!=string.Empty)
        {
            obj.Find("TextS").gameObject.SetActive(false);
            obj.Find("TextNum").gameObject.SetActive(true);
        }
        else
        {
            StartCoroutine("LoopFlash");
            obj.Find("TextNum").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 按钮的数据编辑
    /// </summary>
    /// <param name="obj"></param>
    void ButtonData(Transform obj)
    {
        // Stops any flashing on the previous button before focus moves, since LoopFlash always
        // acts on whatever curBtn is.
        StopCoroutine("LoopFlash");
        UIGame40Root.GetInstance().UpKeysData();//按钮点击可以显示键盘数据
        UIGame40Root.GetInstance().ChangeLucklyData();  
        // The last-amount option is offered only when the slip has entries, because
        // WriteLastAmount reads the last bet.
        if (bets.Count>0)
        {
            UIGame40Root.GetInstance().ChangeLastAmount(true);
        }
        else
        {
            UIGame40Root.GetInstance().ChangeLastAmount(false);
        }
        obj.Find("ImageBg").gameObject.SetActive(true);
        obj.Find("Texth").gameObject.SetActive(false);
        //点击更换背景用与更换上一个按钮跳转状态
        if (curBtn != obj.gameObject && curBtn != null)
        {
            // The previous button is told apart by its GameObject name, so the amount button must
            // be named ButtonBet for this branch to pick the amount case.
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            //切换
            if (curBtn.name == "ButtonBet")//上一个按钮是金额按钮
            {
                //判断是否有输入值
                NumBtnOrBetBtn(false);
                Debug.Log("上一个按钮是钱");
            }
            else
            {
                NumBtnOrBetBtn(true);
                Debug.Log("上一个按钮是数字");
            }
        }
    }

    /// <summary>
    /// 判断填充的值的状态
    /// </summary>
    void NumBtnOrBetBtn(bool isNum)
    {
        // Puts the hint text back on the previous button if it was left empty; index still points
        // at the previously clicked digit slot here.
        if (isNum)
        {
            if (numBet[index] == -1)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
        else
        {
            if (curBet == string.Empty)
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
            }
            else
            {
                curBtn.transform.Find("Texth").gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 接收数字
    /// </summary>
    /// <param name="num"></param>
    public override void ReciveNum(int num)
    {
        // Input is ignored while no button is focused, for example after the mask has cleared
        // curBtn.
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            // A value of -1 clears the slot, and any other value stores that digit.
            numBet[index] = num;
            if(num!=-1)
            {
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = num.ToString();
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
                //按下数字自动切换到金额按钮
                ClickBetBtn(payBet.transform);
                // ClickBetBtn leaves index unchanged, so index still names the slot just filled,
                // and the other three slots are masked and disabled.
                for(int i=0;i<4;i++)
                {
                    if(i != index)
                    {
                        numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(true);
                        numsBtn[i].GetComponent<Button>().enabled = false;
                    }
                }
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");

                // Clearing the digit re-enables all four slots so another one can be chosen.
                for (int i = 0; i < 4; i++)
                {
                    numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(false);
                    numsBtn[i].GetComponent<Button>().enabled = true;
                }
            }
            // Recomputes the type, betNum and odds preview after every digit change.
            WriteTypeText();
          
        }
    }
    /// <summary>
    /// 接收金额数列表
    /// </summary>
    /// <param name="bet"></param>
    public override void ReciveBet(int bet)
    {
        //金额的限制
        if(bet==-1)
        {
            // -1 acts as backspace and removes the last character, and does nothing when curBet is
            // already empty.
            if (curBet!=string.Empty)
            {
                curBet = curBet.Substring(0, curBet.Length - 1); 
            }
        }
        else
        {
            // A first digit of 0 is dropped, and the length is capped at betCount. For example, ""
            // plus 0 stays "", while "5" plus 0 becomes "50". curBet changes even when no button
            // is focused.
            if(curBet==string.Empty&&bet!=0&& curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
            else if(curBet!=string.Empty&&curBet.Length < UIGame40Root.GetInstance().betCount)
            {
                curBet += bet;
            }
        }
        if (curBtn != null)
        {
            StopCoroutine("LoopFlash");
            if (curBet!=string.Empty)
            {
                // The odds preview is refreshed on every change, so the add button turns on or off
                // as the amount appears or disappears.
                WirteOddsDisc(betNum, curBet);
                curBtn.transform.Find("TextNum").GetComponent<Text>().text = curBet;
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("TextNum").gameObject.SetActive(true);
            }
            else
            {
                curBtn.transform.Find("TextNum").gameObject.SetActive(false);
                StartCoroutine("LoopFlash");
                WirteOddsDisc(betNum, curBet);
            }
        }
    }
    /// <summary>
    /// 发送消息
    /// </summary>
    public override void SendBitJudgeCorrect()
    {
        // Serializes the whole slip with JsonUtility and sends it as the SUBS_BET subcommand for
        // game "40". bets is not cleared here.
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_BanderADuQ.BANDERADuQ_UICLICK));
        //下注的格式
        CS_SUBS_SEND_BET betMsg = new CS_SUBS_SEND_BET();
        betMsg.betLists = bets.ToArray();
        string betJson = JsonUtility.ToJson(betMsg);
        UGUITools.Push(UGUITools.S_NETWORKPAGE, false);
        UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "40", (int)LotteryProto.command.SUBS_BET, betJson);
    }

    /// <summary>
    /// 遮罩的点击
    /// </summary>
    public override void OnClickMask()
    {
        Debug.Log("退出按钮状态");
        // Hides the keypad and drops the focus, leaving the entered values in place.
        UIGame40Root.GetInstance().DownKeysData();
        ClearNumData();
    }


    /// <summary>
    /// 清楚数字数据
    /// </summary>
    void ClearNumData()
    {
        if (curBtn!=null)
        {
            StopCoroutine("LoopFlash");
            curBtn.transform.Find("ImageBg").gameObject.SetActive(false);
            // index is checked first because it is -1 when no digit slot has been clicked, which
            // would make numBet[index] fail.
            if (index!=-1&&numBet[index]==-1 && curBtn.name != "ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            else if(curBet==string.Empty&&curBtn.name=="ButtonBet")
            {
                curBtn.transform.Find("TextS").gameObject.SetActive(false);
                curBtn.transform.Find("Texth").gameObject.SetActive(true);
            }
            //清空数据
            index = -1;
            curBtn = null;
        }
    }

    /// <summary>
    /// 写入类型文本
    /// </summary>
    void WriteTypeText()
    {
        // Starts from "N/A" and numType 0; only a filled slot replaces them, otherwise numType
        // ends as -1.
        string type = "N/A";
         betNum = string.Empty;
         numType = 0;
        //没有数字的话数值为NA不写入到列表
        UIGame40Root.GetInstance().CurIllegalItem(true);
        // The leftmost filled slot decides the type. For example, numBet {-1,-1,7,-1} gives the
        // localized head text, numType 103 and betNum "7".
        if (numBet[0]!=-1)
        {
            type = "As";
            numType = 101;
        }
        else if(numBet[1] != -1)
        {
            type = "Kop";
            numType = 102;
        }
        else if(numBet[2]!=-1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Head);
            numType = 103;
        }
        else if(numBet[3]!=-1)
        {
            type = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Lottery.KEY_GAMETYPE_Tail);
            numType = 104;
        }
        else
        { }

        if (type == "N/A")
        {
            numType = -1;
        }
        else
        {
            // Joins every filled slot's digit in slot order, so {3,-1,5,-1} would give "35".
            for(int i=0;i<numBet.Length;i++)
            {
                if(numBet[i]!=-1)
                {
                    betNum += numBet[i];
                }
            }
        }
        //下注的类型数据

        WirteOddsDisc(betNum, curBet);
        txtType.text = type;
    }
    /// <summary>
    /// 写入赔率和返点
    /// </summary>
    /// <param name="betNum"></param>
    /// <param name="myCoin"></param>
    void WirteOddsDisc(string betNum, string myCoin)
    {
        // The preview needs both a type and an amount; otherwise the odds are hidden and adding is
        // switched off.
        if (numType > 0 && myCoin != string.Empty)
        {
            //倍率这里隐藏所以不用显示
            roomOdds ordinaryOdds = UIGame40Root.GetInstance().WriteCurGameOrdinaryOdds(numType, (int)gameType.colokJitu);
            WriteAllCoinData.WirteOddsNum(odds[0], ordinaryOdds.odds);
            //特殊赔率判断 这里显示的数据往后移动了10000倍
            double specialOdds = UIGame40Root.GetInstance().WriteCurGameSpecialOdds(numType, betNum);
            if (specialOdds != 0)
            {
                WriteAllCoinData.WirteOddsNum(odds[0], (int)(specialOdds * 10000));

            }
            odds[0].fontSize = 60;
            SetTextActive(true);
            disc.text = (discT.disc_normal / 100).ToString() + "%";

            UIGame40Root.GetInstance().ChangeAddSlip(true);//纹理变化
        }
        else
        {
            //切换为不能加单的状态
            SetTextActive(false);
            UIGame40Root.GetInstance().ChangeAddSlip(false);//纹理变化
        }
    }

    /// <summary>
    /// 点击加注按钮  现有10个预制体这里有循环到没有显示的隐藏预制体赋值
    /// </summary>
    public override void OnClickAddSlip()
    {
        Debug.Log("写入当前的预制体数据");
        //将选择的值写入到列表中，然后写入第一个未显示的子预制体当中
        for (int i = 0; i < objSlip.Length; i++)
        {
            if (!objSlip[i].gameObject.activeSelf)
            {
                // The amount times the room multiple must lie within [minCoin, maxCoin]. For
                // example, curBet "20" with multiple 5 is checked as 100. A failing amount shows a
                // message and returns before the input is cleared.
                if(long.Parse(curBet)*multiple<minCoin || long.Parse(curBet) * multiple>maxCoin)
                {
                    string curString = "The bet Number must be >= "+ minCoin + " and <= "+ maxCoin ;
                    UIGame40Root.GetInstance().ShowMessageTips(curString);
                    return;
                }

                // CurBetData is called once for the list and once for the item; the bet goes into
                // the first hidden item. If every item is already shown, nothing is added but the
                // input below is still cleared.
                bets.Add(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0));
                objSlip[i].GetComponent<GameSlipItem>().WriteAllData(UIGame40Root.GetInstance().CurBetData(roomDatas, betNum, curBet, numType, 0),(int)gameType.colokJitu);
                break;
            }
        }
        // Runs after any successful add, so the keypad closes and the total is redrawn from bets.
        UIGame40Root.GetInstance().DownKeysData();
        //清空数据
        ClearWriteData();
        //总计筹码
        UIGame40Root.GetInstance().WriteAllJetton(allJetton,bets);
    }




    /// <summary>
    /// 接收走马灯到数据
    /// </summary>
    public override void ReciveLucklyNum(int num)
    {
        // An empty slot counts as 0 here.
        int prevNum = 0;
        if (numBet[index]!=-1)
        {
            prevNum = numBet[index];
        }
        // If the animated digit equals the current one, it is shifted so the result always
        // differs: 9 becomes 0, 0 becomes 1, and any other digit goes up by one (4 becomes 5).
        if (prevNum == num)
        {
            if (num == 0)
            {
                num = 1;
            }
            else if (num == 9)
            {
                num = 0;
            }
            else
            {
                num += 1;
            }
        }
        //不能重复
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StartCalendarAni(prevNum,num);
    }
    /// <summary>
    /// 写入上次金额
    /// </summary>
    public override void WriteLastAmount()
    {
        //生成的上次金额物体播放现有的动画
        if (bets.Count>0)
        {
            lastAmountAni.gameObject.SetActive(true);
            //已写入的json数据写入到上次金额
            long lastNum = bets[bets.Count - 1].betJetton/ roomDatas.multiple;//需要删除掉场次
            int LastNumCoin = 0;
            if (curBet!=string.Empty)
            {
                // If curBet has no more digits than lastNum, all of it is used. Otherwise only its
                // last digits are kept, so lastNum 100 with curBet "12345" gives 345.
                if (lastNum.ToString().Length >= curBet.Length)//单独的当前金额数据
                {
                    LastNumCoin = int.Parse(curBet);
                }
                else
                {
                    LastNumCoin = int.Parse(curBet.Remove(0, curBet.Length - lastNum.ToString().Length));//去掉多余的
                }

            }
            // The current amount is dropped, since the animation writes the last amount in its
            // place.
            curBet = string.Empty;
            lastAmountAni.GetComponent<LastAmountManager>().StartLastAmountAni(lastNum.ToString().Length, LastNumCoin, (int)lastNum);
        }
    }

    /// <summary>
    /// 完成时走马灯消失
    /// </summary>
    public override void StopLucklyAnima()
    {
        // Uses curBtn, so the animation being stopped belongs to the button that has focus.
        curBtn.transform.Find("GameObject").GetComponent<CalendarAni>().StopCalendarAni();
    }

    public override void StopLastAmount()
    {
        lastAmountAni.GetComponent<LastAmountManager>().StopAnimation();
    }

    /// <summary>
    /// 当删除指定id的预制体的时候
    /// </summary>
    /// <param name="id"></param>
    void DeleteItem(int id)
    {
        //传送进来的id为当前这个预制体的
        //开始写入预制体数据
        if (bets.Count > 0)
        {
            // Removes the entry, hides the first ten items, then redraws the remaining bets from
            // item 0. This keeps each shown item's id equal to its bets index and assumes objSlip
            // has at least ten items.
            bets.RemoveAt(id);
            for (int i = 0; i < 10; i++)
            {
                objSlip[i].gameObject.SetActive(false);
            }
            for (int j = 0; j < bets.Count; j++)
            {
                objSlip[j].GetComponent<GameSlipItem>().WriteAllData(bets[j],(int)gameType.colokJitu);
            }
            UIGame40Root.GetInstance().WriteAllJetton(allJetton, bets);
        }
        else
        {
            // With an empty slip there is nothing to remove, so only the total display is hidden.
            allJetton.SetActive(false);
        }
    }

    /// <summary>
    /// 写入赔率列表房间数据
    /// </summary>
    /// <param name="roomData"></param>
    public override void WriteOddsDisc(oneRoom roomData)
    {
        // Stores the room whose limits and multiple OnClickAddSlip and WriteLastAmount use.
        roomDatas = roomData;
        multiple = roomData.multiple;
       txtMultiple.text = "(x" + roomData.multiple + ")";
       txtMultiple1.text = "(x" + roomData.multiple + ")";
        //最低下注
       minCoin = roomData.minBet;
       maxCoin = roomData.maxBet;
        //返利
        discT = roomData.disc;
        //赔率
        for (int i = 0; i < roomData.odds.Length; i++)
        {
            // Odds are appended without clearing oddsT, so each call adds the room's odds again.
            oddsT.Add(roomData.odds[i]);
        }
    }

    /// <summary>
    /// 初始化界面
    /// </summary>
    public override void ClearGameData()
    {
        //集合中的当前数据需要清空
        for (int i = 0; i < objSlip.Length; i++)
        {
            // Hides every slip item and empties bets, then resets the input state; after this the
            // slip is empty.
            objSlip[i].gameObject.SetActive(false);
        }
        bets.Clear();
        ClearWriteData();
    }

    /// <summary>
    /// 写入范型重新赋值
    /// </summary>
    private void ClearWriteData()
    {
        // Resets only the bet being built; bets and the shown slip items are kept, though the
        // total display is hidden.
        StopCoroutine("LoopFlash");
        betNum = string.Empty;
        curBet = string.Empty;
        numType = -1;
        SetTextActive(false);
        for (int i = 0; i < numsBtn.Length; i++)
        {
            numsBtn[i].transform.Find("Texth").gameObject.SetActive(true);
            numsBtn[i].transform.Find("TextNum").gameObject.SetActive(false);
            numsBtn[i].transform.Find("ImageBg").gameObject.SetActive(false);
            numsBtn[i].transform.Find("TextS").gameObject.SetActive(false);
            numsBtn[i].transform.Find("ImageMask").gameObject.SetActive(false);
            numsBtn[i].GetComponent<Button>().enabled = true;
        }
        // A fresh array with every slot -1, matching the field's starting value.
        numBet = new int[4] { -1, -1, -1, -1 };
        payBet.transform.Find("Texth").gameObject.SetActive(true);
        payBet.transform.Find("TextNum").gameObject.SetActive(false);
        payBet.transform.Find("ImageBg").gameObject.SetActive(false);
        payBet.transform.Find("TextS").gameObject.SetActive(false);
        allJetton.SetActive(false);
        curBtn = null;
        index = -1;
        UIGame40Root.GetInstance().ChangeLastAmount(false);
        UIGame40Root.GetInstance().ChangeAddSlip(false);
        // Only odds[0] is written by this code; the other two labels are kept hidden.
        odds[1].gameObject.SetActive(false);
        odds[2].gameObject.SetActive(false);
    }

    private void SetTextActive(bool isT)
    {
        txtType.gameObject.SetActive(isT);
        odds[0].gameObject.SetActive(isT);
        disc.gameObject.SetActive(isT);
    }

    /// <summary>
    /// 文本变色闪烁-背景闪烁
    /// </summary>
    /// <returns></returns>
    IEnumerator LoopFlash()
    {
        // Flashes TextS on the focused button, on for 0.7 s and off for 0.7 s, then restarts
        // itself by name so one StopCoroutine("LoopFlash") call ends the loop. It reads curBtn on
        // each pass.
        curBtn.transform.Find("TextS").gameObject.SetActive(true);
        yield return new WaitForSeconds(0.7f);
        curBtn.transform.Find("TextS").gameObject.SetActive(false);
        yield return new WaitForSeconds(0.7f);
        StartCoroutine("LoopFlash");
    }

}
