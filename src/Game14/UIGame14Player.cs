/*
 * Drives one seat's display at a four-seat card table: avatar, name, chips, sit button, turn
 * timer, remaining-card counter, played cards, deal animation and win/loss chip tag. A table-level
 * root singleton (UIGame14Root) supplies sprites and seat anchors, and is called back after a
 * played hand lands and when this client's own seat finishes moving. SetDisplay and ClearData
 * switch the seat between occupied and empty through isHavePop, which several methods read to
 * decide whether the seat number shows. Seat rotation runs through DoPositionPathMove or its S
 * twin, which walk the seat anchors with a DOTween Sequence; StopMove or StopMoveS kill that
 * Sequence by id and snap to the end state. Update drives the turn countdown that ShowTime arms.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Big2Proto;
using ClientProto;

namespace Game14
{
    public class UIGame14Player : MonoBehaviour
    {
        [SerializeField]
        UnityEngine.UI.Image head;
        [SerializeField]
        Button sit;
        [SerializeField]
        UnityEngine.UI.Image time;
        [SerializeField]
        Text coin;
        [SerializeField]
        Text playerName;
        [SerializeField]
        GameObject pass;
        [SerializeField]
        GameObject singleCard;
        [SerializeField]
        GameObject doubleCard;
        [SerializeField]
        GameObject fiveCard;
        [SerializeField]
        GameObject seatParent;
        [SerializeField]
        GameObject waitImg;
        [SerializeField]
        Image sitTableNum;
        [SerializeField]
        Image sitNameNum;

        /// <summary>
        /// Indexed by digit for the remaining-card counter; RemainCardNum also reads index 10 when
        /// the count is exactly 1, so the array needs at least 11 entries.
        /// </summary>
        [SerializeField]
        Sprite[] numImg;

        //发牌
        [SerializeField]
        Transform cardNormal;
        [SerializeField]
        Vector3 Endpoint;
        [SerializeField]
        Vector3 EndpointS;
        [SerializeField]
        GameObject CardNum;
        [SerializeField]
        Transform mPlayerPosition;
        [SerializeField]
        Text myBet;
        [SerializeField]
        Image Arrow;
        [SerializeField]
        GameObject ImgCoin;
        [SerializeField]
        GameObject winEffect;

        [SerializeField]
        GameObject myDataOBj;

        [SerializeField]
        Button mHeadButton;
        [SerializeField]
        UIGame14Talk mTalk;

        [SerializeField]
        GameObject arrow;
        /// <summary>
        /// True while a member sits here; set by SetDisplay and cleared by InitSitData and
        /// ClearData. It hides the sit button in InitSitDBtn and hides the seat-number panel after
        /// moves.
        /// </summary>
        [HideInInspector]
        public bool isHavePop = false;
        /// <summary>
        /// Seat index currently shown. It also selects the sprite SitNum[mCurPosition + 1], so -1
        /// maps to entry 0, and it suffixes the tween ids "Move"/"MoveS" used for kills.
        /// </summary>
        [HideInInspector]
        public int mCurPosition = -1;
        /// <summary>
        /// Seat the path walk starts from; DoPositionPathMove returns at once while it is negative
        /// and resets it to mySelfSit when done.
        /// </summary>
        [HideInInspector]
        public int selfSit = -1;
        /// <summary>
        /// Last known count of cards in hand, starting at 13 and updated from PlayCardAni and
        /// RemainCardNum.
        /// </summary>
        [HideInInspector]
        public int myCardNum = 13;
        string mHead = "0";
        /// <summary>
        /// Local copy holding name, icon and chips, filled by SetDisplay, with chips updated by
        /// ShowCoin; it is the member passed to the profile page.
        /// </summary>
        RoomMember mRoomMember = new RoomMember();
        enPlayerMode mMode;
        int dealCardNum = 0;//当前发了几张牌
        int mRoomId = 0;//房间ID
        long mCurMoney = 0;//携带钱
        /// <summary>
        /// Seconds left on the turn timer; TimeDown divides it by originalTime to get the ring
        /// fill.
        /// </summary>
        float countD;
        float originalTime;
        bool gameStar = false;
        bool isGaming = false;
        string mID = string.Empty;
        string mName = string.Empty;
        /// <summary>
        /// Home seat set only by InitSitNum; StopMove and the path moves restore selfSit from it.
        /// </summary>
        int mySelfSit = -1;
        /// <summary>
        /// Total budget for a seat walk in seconds; each leg gets this divided by the number of
        /// waypoints.
        /// </summary>
        private float PLAYER_MOVE_TIME = 1f;
        /// <summary>
        /// Local point the own seat's head slides to in MyData before being snapped to headRecive;
        /// headRecive is a Vector2, so the z of its Vector3 initializer is dropped.
        /// </summary>
        Vector3 headTarget = new Vector3(47f, -90f, 0f);
        Vector2 headRecive = new Vector3(480f, 8f, 0f);

        /// <summary>
        /// Counterparts of headTarget and headRecive used by MyDataS.
        /// </summary>
        Vector3 headTargetS = new Vector3(197f, -790f, 0f);
        Vector3 headReciveS = new Vector3(495f, -581f, 0f);

        static TweenCallback apa;
        void Start()
        {

        }

        void Update()
        {
            // Advances the turn countdown every frame; it does nothing unless ShowTime armed it.
            TimeDown();
        }

        void OnEnable()
        {
            // Listeners are added here and removed in OnDisable, so toggling the object never
            // registers the same handler twice.
            sit.onClick.AddListener(OnClickSit);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.AddListener(HandleHeadEvent);
            }
        }

        void OnDisable()
        {
            sit.onClick.RemoveListener(OnClickSit);
            if (mHeadButton != null)
            {
                mHeadButton.onClick.RemoveListener(HandleHeadEvent);
            }
        }

        /// <summary>
        /// The sit button appears only when the local user is watching and nobody occupies this
        /// seat; any other mode hides it.
        /// </summary>
        public void InitSitDBtn(enPlayerMode mode)
        {
            mMode = mode;
            if (mMode == enPlayerMode.enPlayerMode_Watch && !isHavePop)
            {
                sit.gameObject.SetActive(true);
            }
            else
            {
                sit.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Sets all three seat fields to num, so this seat's home seat (mySelfSit) is fixed here
        /// and nowhere else.
        /// </summary>
        public void InitSitNum(int num)
        {
            mCurPosition = num;
            selfSit = num;
            mySelfSit = num;
            // The +1 offset lets seat -1 use SitNum[0]; a seat of 3 reads SitNum[4], so SitNum
            // needs five entries for seats -1 to 3.
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[num + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[num + 1];
        }

        /// <summary>
        /// Returns the seat to the empty state: hides avatar, chip tag, pass mark, wait mask,
        /// timer, played cards, counter and win effect, and puts every dealt card back at the
        /// origin. The sit button is left as it is; HiddenSitBtn sets it first and then calls this.
        /// </summary>
        public void InitSitData()
        {
            head.gameObject.SetActive(false);
            ImgCoin.SetActive(false);
            pass.SetActive(false);
            ShowWait(false);
            time.gameObject.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0f, 0f, 0f);
            // Assumes fiveCard has at least five children, one slot per card of the largest hand
            // shown.
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            isHavePop = false;
            CardNum.SetActive(false);
            myDataOBj.SetActive(false);
            winEffect.SetActive(false);

            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0f, 0f, 0f);
            }
            mID = string.Empty;
            mName = string.Empty;
            // dealCardNum is reset to 0 and myCardNum to 13, ready for the next deal.
            myCardNum = 13;
        }

        public string GetPlayerId()
        {
            return mID;
        }
        public string GetPlayerName()
        {
            return mName;
        }
        public string GetPlayerIcon()
        {
            return mHead;
        }

        //设置聊天锁显示的内容
        public void SetChatShow(bool isEmotion, string showContent, Sprite[] spriteLists)
        {
            mTalk.SetShow(isEmotion, showContent, spriteLists);
        }

        /// <summary>
        /// 显示pass的牌
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowPass(bool isShow)
        {
            pass.SetActive(isShow);
        }
        /// <summary>
        /// 显示等待中
        /// </summary>
        /// <param name="isShow"></param>
        public void ShowWait(bool isShow)
        {
            waitImg.SetActive(isShow);
            // Transform.Find returns null when no child named ImgMask exists, so this line needs
            // that child under the head image.
            head.transform.Find("ImgMask").gameObject.SetActive(isShow);
        }

        /// <summary>
        /// 事件处理
        /// </summary>
        void HandleHeadEvent()
        {
            // Opens the profile panel for this seat; if the push returns null or the panel has no
            // Game14ProfilePage, the click only plays the sound.
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
             UnityEngine.GameObject m_clickHead_panel = null;
             m_clickHead_panel = UGUITools.Push(UGUITools.S_GAME14_BIG2Profile, GameConfig.GAME_NAME_BIG2);
             if (null != m_clickHead_panel)
             {
                  Game14ProfilePage profile = m_clickHead_panel.GetComponent<Game14ProfilePage>();
                  if (null != profile)
                  {
                     // Passes mRoomMember, the copy filled in SetDisplay, so the profile shows the
                     // name, icon and chips captured at sit-down or the last ShowCoin.
                     profile.OpenGame14ProfilePage(mRoomMember, 0);
                   }
             }
        }

        /// <summary>
        /// 出牌动画
        /// </summary>
        /// <param name="cardP"></param>
        public void PlayCardAni(int[] cardP, int leftCard)
        {
            // The hand size is stored before the null check, so a null card array still updates
            // myCardNum but skips the animation and counter refresh.
            myCardNum = leftCard;
            if (cardP == null)
            {
                return;
            }
            // At seat 1 the cards fill the row from its right end. With three cards, slots 4, 3
            // and 2 turn on and card 0 goes to slot 4, card 1 to slot 3 and card 2 to slot 2.
            // Every other seat fills from slot 0. More than five cards would index past the five
            // slots.
            if (selfSit == 1)
            {
                for (int i = 4; i >= 5 - cardP.Length; i--)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < cardP.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + cardP[i]);
                    fiveCard.transform.GetChild(4 - i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(cardP[i]);
                }
            }
            else
            {
                for (int i = 0; i < cardP.Length; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(true);
                }
                for (int i = 0; i < cardP.Length; i++)
                {
                    Debug.Log("玩家出的牌：" + cardP[i]);
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(cardP[i]);
                }
            }
            // Pushing the row to z = -300 and tweening back to 0 over 0.1 s makes the cards pop
            // in. The root's JudgeCardType runs only after this tween completes.
            fiveCard.transform.localPosition = new Vector3(fiveCard.transform.localPosition.x, fiveCard.transform.localPosition.y, -300);
            fiveCard.transform.DOLocalMoveZ(0, 0.1f).OnComplete(() =>
            {
                UIGame14Root.GetInstance().JudgeCardType();
            });
            RemainCardNum(myCardNum);
        }

        void OnClickSit()
        {
            // Reads the room entered in the lobby; the private room settings are a JSON string
            // parsed into FixRoomBig2Info for the small stake.
            SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            FixRoomInfo roomInfo = enterBody.roomInfo;
            FixRoomBig2Info roomPrivateInfo = JsonUtility.FromJson<FixRoomBig2Info>(roomInfo.fixRoomPrivate);
            // int.Parse throws FormatException if the room id is not numeric, which stops the
            // buy-in from opening.
            mRoomId = int.Parse(enterBody.roomid);

            mCurMoney = LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.coin;

            Debug.Log("当前我的钱为++++++++++++++" + mCurMoney);
            // The buy-in panel opens with the account's coin balance, small stake, room id and
            // this seat. The server notice below is sent only when the panel push succeeded, even
            // if the panel lacks its script.
            GameObject fastBet = UGUITools.Push(UGUITools.S_GAME14_BIG2BuyIn, GameConfig.GAME_NAME_BIG2);
            if (fastBet != null)
            {
                UIGame14BuyIn betScript = fastBet.GetComponent<UIGame14BuyIn>();
                if (betScript != null)
                {
                    betScript.OpenTakeCoinPage(mCurMoney, roomPrivateInfo.smallStake, mRoomId.ToString(), mCurPosition, false);
                }
                //通知服务器
                CS_OPEN_INPUT_MONEY body = new CS_OPEN_INPUT_MONEY();
                body.cmd = (int)ClientProto.command.CMD_OPEN_INPUT_MONEY;
                body.gameid = "14";  //游戏id
                body.sitNum = mCurPosition;
                //打包
                string content = JsonUtility.ToJson(body);
                NetworkManager.Send(content, false);
            }
        }
        /// <summary>
        /// 发第几张牌
        /// </summary>
        /// <param name="heng">横向还是竖向</param>
        public void DealCardAnimation(bool heng)
        {
            // Each call reveals the next face-down card and slides it to Endpoint when heng is
            // true, else to EndpointS, over 0.5 s. cardNormal must have more children than
            // dealCardNum. InitSitData, ReductionCard and OnlyHeadCoin reset the index to 0.
            cardNormal.GetChild(dealCardNum).gameObject.SetActive(true);
            cardNormal.GetChild(dealCardNum).DOLocalMove(heng ? Endpoint : EndpointS, 0.5f);
            dealCardNum++;
            // The counter shows only once the thirteenth card is out, so during the deal it stays
            // hidden.
            if (dealCardNum == 13)
            {
                RemainCardNum(dealCardNum);
            }
        }

        /// <summary>
        /// Hides every dealt card and returns it to the origin so the next deal starts from the
        /// stack. It also turns on the two-digit counter object.
        /// </summary>
        public void ReductionCard()
        {
            doubleCard.SetActive(true);
            dealCardNum = 0;
            for (int i = 0; i < cardNormal.childCount; i++)
            {
                cardNormal.GetChild(i).gameObject.SetActive(false);
                cardNormal.GetChild(i).localPosition = new Vector3(0f, 0f, 0f);
            }
        }

        public void WinTotal(bool  Show)
        {
            winEffect.SetActive(Show);
        }

        #region  玩家移动  横
        /// <summary>
        /// Shows this seat at seat curPosition while placing it at the anchor of mySitN, or at its
        /// own default spot when curPosition is -1. mySelfSit is not changed, so StopMove still
        /// snaps back to the home seat.
        /// </summary>
        public void InitLocalPosition(int curPosition = -1,int mySitN=-1)
        {
            seatParent.SetActive(false);

            mCurPosition = curPosition;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = mySitN;

            transform.position = curPosition == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetPlayerPos(mySitN).position;
            Debug.Log(curPosition + "    " + mySitN);
        }

        /// <summary>
        /// Same as InitLocalPosition but places the seat with GetPlayerPosS anchors.
        /// </summary>
        public void InitLocalPositionS(int curPosition = -1, int mySitN = -1)
        {
            seatParent.SetActive(false);

            mCurPosition = curPosition;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition + 1];
            selfSit = mySitN;

            transform.position = curPosition == -1 ? mPlayerPosition.position : UIGame14Root.GetInstance().GetPlayerPosS(mySitN).position;
            Debug.Log(curPosition + "    " + mySitN);
        }

        /// <summary>
        /// Changes only the displayed seat number; the position and the walk start seat stay as
        /// they are.
        /// </summary>
        public void ChangeSit(int mySitN = -1)
        {
            mCurPosition = mySitN;
            sitTableNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition+1];
            sitNameNum.GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[mCurPosition+1];
        }

        /// <summary>
        /// Ends a seat walk early with the end state of DoPositionPathMove. Running coroutines stop
        /// and the Sequence tagged "Move" plus the seat is killed, so this must run before
        /// mCurPosition changes or the id will not match. The own seat finishes with a zero-length
        /// MyData, which snaps at once.
        /// </summary>
        public void StopMove()
        {
            StopAllCoroutines();
            DOTween.Kill("Move" + mCurPosition);

            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                MyData(0f);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetPlayerPos(mySelfSit).position;
            selfSit = mySelfSit;
        }

        /// <summary>
        /// Counterpart for the S walk. It kills the "MoveS" Sequence but does not stop coroutines,
        /// so a running ShowBet keeps going.
        /// </summary>
        public void StopMoveS()
        {
            DOTween.Kill("MoveS" + mCurPosition);

            if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
            {
                MyDataS(0f);
            }
            else
            {
                seatParent.SetActive(isGaming);
            }
            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            transform.position = UIGame14Root.GetInstance().GetPlayerPosS(mySelfSit).position;
            selfSit = mySelfSit;
        }

        /// <summary>
        /// Walks this seat along the table anchors toward the default spot held by mPlayerPosition.
        /// Waypoints start at selfSit, count up to 3, then wrap to 0, stopping at the first anchor
        /// whose position equals mPlayerPosition. For selfSit 2 with the target at seat 0 the path
        /// is 2, 3, 0. If no anchor matches, all four are listed.
        /// </summary>
        public void DoPositionPathMove()
        {
            if(selfSit<0)
            {
                return;
            }
           
            List<Transform> wayPoints = new List<Transform>(); //移动座位的路径点  

            bool s = false;
            sitTableNum.transform.parent.gameObject.SetActive(false);
            for (int i = selfSit; i < 4 && !s; i++) //先向后增加序号
            {
                wayPoints.Add(UIGame14Root.GetInstance().GetPlayerPos(i));
                // Unity's Vector3 == compares positions with a small tolerance, so anchors only
                // need to match approximately.
                if (wayPoints[wayPoints.Count - 1].position == mPlayerPosition.position)
                {
                    s = true;
                }
            }
            for (int i = 0; i < selfSit && !s; i++)  //再
            {
                wayPoints.Add(UIGame14Root.GetInstance().GetPlayerPos(i));
                if (wayPoints[wayPoints.Count - 1].position == mPlayerPosition.position)
                {
                    s = true;
                }
            }
            // One waypoint means the seat is already at its spot, so it skips the tween and goes
            // straight to the final state.
            if (wayPoints.Count > 1)  //只移动一次空格数就是路径点长度-1  
            {
                // Each leg takes PLAYER_MOVE_TIME over the waypoint count, not over the leg count.
                // With 3 waypoints each of the 2 legs takes 1/3 s, so the walk lasts about 0.67 s.
                float moveTime = PLAYER_MOVE_TIME / wayPoints.Count; //设置每个格子走的时间是一样的，当然你也可以修改成每个格子的时间不一样。  
                Sequence zuob = DOTween.Sequence();  //定义一个执行顺序序列  
                // This id is what StopMove passes to DOTween.Kill.
                zuob.SetId("Move" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);

                if (wayPoints.Count > 2)
                {
                    for (int i = 1; i < wayPoints.Count; i++) //依次遍历路径点队列中的每一个点

                    {
                        int index = i;
                        bool isLast = index == wayPoints.Count - 1;
                        //在上一个序列后加入一个时间序列  
                        zuob.Append(transform.DOMove(wayPoints[index].position + new Vector3(-0, 0, 0), moveTime).SetEase(Ease.Linear)).OnComplete(() =>
                        {
                            if (isLast)
                            {
                                seatParent.SetActive(true);
                                // Only the seat the root treats as the current user's glides on
                                // through MyData; other seats just show the card counter if a game
                                // is running.
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    MyData(moveTime);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        });
                    }
                }
                else
                {
                    zuob.Append(transform.DOMove(wayPoints[1].position + new Vector3(-0, 0, 0), moveTime).SetEase(Ease.Linear)).OnComplete(() =>
                    {
                        seatParent.SetActive(true);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            MyData(moveTime);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                    });
                }
            }
            else
            {
                seatParent.SetActive(true);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    MyData(1f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
            }
            // The tweens keep their own captured positions, so the list can be dropped right away.
            // selfSit then goes back to the home seat for the next walk.
            wayPoints.Clear();
            wayPoints = null;

            selfSit = mySelfSit;
        }

        /// <summary>
        /// Twin of DoPositionPathMove using GetPlayerPosS anchors, "MoveS" ids and MyDataS. It also
        /// shows the name panel only for an occupied seat.
        /// </summary>
        public void DoPositionPathMoveS()
        {
            if (selfSit < 0)
            {
                return;
            }
            myDataOBj.SetActive(isHavePop);
            sitTableNum.transform.parent.gameObject.SetActive(false);

            List<Transform> wayPoints = new List<Transform>(); //移动座位的路径点  

            bool s = false;
            for (int i = selfSit; i < 4 && !s; i++) //先向后增加序号
            {
                wayPoints.Add(UIGame14Root.GetInstance().GetPlayerPosS(i));
                if (wayPoints[wayPoints.Count - 1].position == mPlayerPosition.position)
                {
                    s = true;
                }
            }
            for (int i = 0; i < selfSit && !s; i++)  //再
            {
                wayPoints.Add(UIGame14Root.GetInstance().GetPlayerPosS(i));
                if (wayPoints[wayPoints.Count - 1].position == mPlayerPosition.position)
                {
                    s = true;
                }
            }
            if (wayPoints.Count > 1)  //只移动一次空格数就是路径点长度-1  
            {
                // Same per-leg timing: 2 waypoints give moveTime 0.5, and the own seat's MyDataS
                // then gets 0.4 in the single-leg case below.
                float moveTime =  PLAYER_MOVE_TIME / wayPoints.Count; //设置每个格子走的时间是一样的，当然你也可以修改成每个格子的时间不一样。  
                Sequence zuob = DOTween.Sequence();  //定义一个执行顺序序列  
                zuob.SetId("MoveS" + mCurPosition);
                CardNum.SetActive(false);
                winEffect.SetActive(false);

                if (wayPoints.Count > 2)
                {
                    for (int i = 1; i < wayPoints.Count; i++) //依次遍历路径点队列中的每一个点
                    {
                        int index = i;
                        bool isLast = index == wayPoints.Count-1;
                        //在上一个序列后加入一个时间序列  
                        zuob.Append(transform.DOMove(wayPoints[index].position + new Vector3(-0, 0, 0), moveTime).SetEase(Ease.Linear)).OnComplete(() =>
                        {
                            sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                            if (isLast)
                            {
                                seatParent.SetActive(true);
                                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                                {
                                    MyDataS(moveTime);
                                }
                                else
                                {
                                    CardNum.SetActive(isGaming);
                                }
                            }
                        });
                    }
                }
                else
                {
                    zuob.Append(transform.DOMove(wayPoints[1].position + new Vector3(-0, 0, 0), moveTime).SetEase(Ease.Linear)).OnComplete(() =>
                    {
                        seatParent.SetActive(true);
                        sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                        if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                        {
                            MyDataS(moveTime-0.1f);
                        }
                        else
                        {
                            CardNum.SetActive(isGaming);
                        }
                    });
                }
            }
            else
            {
                seatParent.SetActive(true);
                sitTableNum.transform.parent.gameObject.SetActive(!isHavePop);
                if (mCurPosition == UIGame14Root.GetInstance().mCurSitNum)
                {
                    // With no walk the own seat still glides to headTargetS over 0.9 s.
                    MyDataS(0.9f);
                }
                else
                {
                    CardNum.SetActive(isGaming);
                }
            }
            wayPoints.Clear();
            wayPoints = null;

            selfSit = mySelfSit;
        }

        /// <summary>
        /// Slides the own seat to headTarget over the given time. It then snaps the anchored
        /// position to headRecive and asks the root to redraw the user's own seat from the account
        /// and the room's stored game status.
        /// </summary>
        void MyData(float time)
        {
            transform.DOLocalMove(headTarget, time).OnComplete(()=> {
                AccountBaseInfo userInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
                SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
                FixRoomInfo roomInfo = enterBody.roomInfo;
                // The game status comes from the room-enter reply stored in the lobby, not from
                // later server updates.
                FixRoomBig2Info roomPrivateInfo = JsonUtility.FromJson<FixRoomBig2Info>(roomInfo.fixRoomPrivate);
                SC_SUBS_GAME_STATUS gameBody = roomPrivateInfo.gameStatus;
                transform.GetComponent<RectTransform>().anchoredPosition = headRecive;
                UIGame14Root.GetInstance().ShowSeatSelf(userInfo, gameBody);
            });
        }

        void MyDataS(float time)
        {
            // Slides to headTargetS and then snaps the local position to headReciveS. Unlike
            // MyData, it does not call back into the root.
            transform.DOLocalMove(headTargetS, time).OnComplete(() => {
                transform.localPosition = headReciveS;
            });
        }

        #endregion

        #region 初始化数据

        public void HiddenSitNum(bool isShow)
        {
            sitTableNum.transform.parent.gameObject.SetActive(isShow);
        }

        /// <summary>
        /// Fills the seat for a member who sat down: name, avatar, chips and the local RoomMember
        /// copy. Setting isHavePop marks the seat occupied, so the sit button and seat number are
        /// hidden. int.Parse throws on a non-numeric icon.
        /// </summary>
        public void SetDisplay(RoomMember roomMember, bool isPlaying,SC_CMD_ROOM_SITDOWN_body sitdownInfo = null)
        {
            playerName.text = roomMember.name;
            Debug.LogError("Player:" + gameObject.name);
            head.gameObject.SetActive(true);
            mHead = roomMember.icon;
            head.sprite = UGUITools.GetHeadSprite(int.Parse(roomMember.icon));
            sit.gameObject.SetActive(false);
            seatParent.SetActive(true);
            isHavePop = true;
            mID = roomMember.id;
            mName = roomMember.name;
            mRoomMember.name = roomMember.name;
            mRoomMember.icon = roomMember.icon;
            mRoomMember.jetton = roomMember.jetton;
            mCurMoney = roomMember.jetton;
            coin.text  = MoneyConvert.GetThousandsSeparator(roomMember.jetton);
            HiddenName(true);
            HiddenSitNum(false);
            // HandleHeadMask uses isPlaying to show the waiting mask and sets isGaming to its
            // opposite.
            HandleHeadMask(isPlaying);
        }


        /// <summary>
        /// Shows a seated player's last play from the server's chair state. Cards mean a hand is
        /// shown, an empty list means a pass, and a WAIT action changes nothing. The counter
        /// refreshes while the player is in the round, and isGaming follows isPlaying after that.
        /// </summary>
        public void ShowCardCount(ChairStatus playInfo)
        {
            int cardCount = playInfo.playCardList.Length;
         
            if (playInfo.isPlaying)
            {
                if (playInfo.playerAction != Big2Proto.enTPBetState.enTPBetState_WAIT)
                {
                    if (cardCount > 0)
                    {
                        HandleFiveCard(true, playInfo.playCardList);
                    }
                    else
                    {//不要
                        HandleFiveCard(false, null);
                        ShowPass(true);
                    }
                }
                else
                {
                    Debug.Log("等待出牌");
                }
                RemainCardNum(playInfo.cardCount);
            }
            isGaming = playInfo.isPlaying;
        }

        /// <summary>
        /// Draws the remaining-card count with digit sprites. For 13 the two-digit object shows
        /// numImg[3] for the ones digit and its child "Card" shows numImg[1] for the tens digit.
        /// Counts of 20 or more would still show a tens digit of 1.
        /// </summary>
        public void RemainCardNum(int playInfo)
        {
            myCardNum = playInfo;
            CardNum.SetActive(true);
            if(playInfo>=10)
            {
                singleCard.SetActive(false);
                doubleCard.SetActive(true);
                doubleCard.GetComponent<Image>().sprite = numImg[playInfo % 10];
                doubleCard.transform.Find("Card").GetComponent<Image>().sprite = numImg[1];
            }
            else
            {
                singleCard.SetActive(true);
                doubleCard.SetActive(false);
                // A count of exactly 1 uses numImg[10] instead of numImg[1]; 7 uses numImg[7], and
                // 0 uses numImg[0].
                if (playInfo%10==1)
                {
                    singleCard.GetComponent<Image>().sprite = numImg[10];
                }
                else
                {
                    singleCard.GetComponent<Image>().sprite = numImg[playInfo % 10];
                }
                
            }
        }
        #endregion
        /// <summary>
        /// 隐藏时间和箭头
        /// </summary>
        public void HiddenArrow(bool show)
        {
            arrow.SetActive(show);
        }

        /// <summary>
        /// Arms the turn ring. The millisecond arguments use integer division, so 15500 becomes 15
        /// seconds. At the start of a turn the pass mark and the previous play are cleared.
        /// </summary>
        public void ShowTime(bool show,int turn=0,int count=0)
        {
            arrow.SetActive(show);
            // originalTime is the divisor in TimeDown, so a turn below 1000 ms makes it 0.
            countD = count / 1000;
            originalTime = turn / 1000;
            Debug.Log("当前的时间显示   位置为" + mCurPosition);
            time.gameObject.SetActive(show);
            gameStar = show;

            ShowPass(false);
            HandleFiveCard(false, null);
        }
        /// <summary>
        /// 显示自己的下注或者赢取响应的钱
        /// </summary>    
        /// <param name="bet"></param>
        public void ShowCoin(int bet, int myJetton)
        {
            myBet.text = bet.ToString();
            mRoomMember.jetton = myJetton;
            if(bet<0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
                WinTotal(true);
            }  
            StartCoroutine(ShowBet(true, bet,myJetton,mCurMoney));
        }

        /// <summary>
        /// Lays out and raises the chip tag after a 0.1 s delay. A label 40 wide gives a background
        /// of 100 by 25, the coin icon at x -16 and the arrow at x -40. After the 1 s rise the root
        /// animates the coin text from curCoin to rema.
        /// </summary>
        IEnumerator ShowBet(bool show,long winCoin,long rema,long curCoin = 0)
        {
            yield return new WaitForSeconds(0.1f);
            ImgCoin.SetActive(show);
            myBet.transform.localPosition = new Vector3(0f,0f,0f);
            myBet.text = MoneyConvert.GetThousandsSeparator(winCoin);
            float width = myBet.preferredWidth;
            // The label is first reset to 0 and then moved 20 to the right, so it always ends at x
            // 20 whatever its previous position.
            myBet.transform.localPosition = new Vector3(myBet.transform.localPosition.x+20f, myBet.transform.localPosition.y,0f);
            ImgCoin.GetComponent<RectTransform>().sizeDelta = new Vector2(width+60f,25f);   //背景大小变化
            ImgCoin.transform.Find("Image").localPosition = new Vector3(-(width/2f-4f), 0f, 0f);
            ImgCoin.transform.Find("ImgArrow").localPosition = new Vector3(-(width/2f+20f), 0f, 0f);
            ImgCoin.transform.DOLocalMoveY(40f, 1f).OnComplete(() =>
            {
                UIGame14Root.GetInstance().ChangeTextCount(rema, coin, false, true, null, curCoin, false, 0.5f);
            });
        }

        /// <summary>
        /// Also hides the played-card slots, so showing or hiding the name panel always clears the
        /// last play.
        /// </summary>
        public void HiddenName(bool isShow)
        {
            HandleFiveCard(false, null);
            myDataOBj.SetActive(isShow);
        }

        /// <summary>
        /// 显示等待中的遮罩
        /// </summary>
        /// <param name="show"></param>
        public void HandleHeadMask(bool show)
        {
            ShowWait(show);
            isGaming = !show;
        }

        //显示牌专用
        public void HandleFiveCard(bool show, int[] myCard = null)
        {
            if (myCard != null)
            {
                for (int i = 0; i < myCard.Length; i++)
                {
                    fiveCard.transform.GetChild(i).GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(myCard[i]);
                    fiveCard.transform.GetChild(i).gameObject.SetActive(show);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    fiveCard.transform.GetChild(i).gameObject.SetActive(show);
                }
            }
        }

        /// <summary>
        /// 一局结束仅头像和钱显示
        /// </summary>
        public void OnlyHeadCoin()
        {
            StopAllCoroutines();
            isGaming = false;
            pass.SetActive(false);
            ShowWait(false);
            ImgCoin.SetActive(false);
            CardNum.SetActive(false);
            ImgCoin.transform.localPosition = new Vector3(0f, 0f, 0f);
            for (int i = 0; i < 5; i++)
            {
                fiveCard.transform.GetChild(i).gameObject.SetActive(false);
            }
            WinTotal(false);

            dealCardNum = 0;
        }

        /// <summary>
        /// Vacates the seat: clears the occupied flag, hides avatar and seat panel, and shows the
        /// seat number again. The sit button comes back only in watch mode.
        /// </summary>
        public void ClearData()
        {
            isHavePop = false;

            head.gameObject.SetActive(false);
            seatParent.SetActive(false);
            if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                sit.gameObject.SetActive(true);
            }
            winEffect.SetActive(false);
            sitTableNum.transform.parent.gameObject.SetActive(true);
            mHead = "0";
        }

        /// <summary>
        /// 倒计时
        /// </summary>
        void TimeDown()
        {
            // Runs only while gameStar is set. When the time runs out it clamps countD to 0 and
            // stops, leaving the ring at its last fill.
            if (gameStar)
            {
                // Example: 15 seconds on both values gives a full ring that drains to half after
                // 7.5 s.
                countD -= Time.deltaTime;
                time.GetComponent<Image>().fillAmount = countD / originalTime;
                if(countD<=0)
                {
                    gameStar = false;
                    countD = 0f;
                }
            }
        }

          
        /// <summary>
        /// 两个人时候
        /// </summary>
        /// <param name="jetton"></param>
        /// <param name="myCoin"></param>
        /// <param name="name"></param>
        /// <param name="icon"></param>
        public void HeadAndIcon(long jetton,long myCoin,string name,int icon=0)
        {
            playerName.text = name;
            head.sprite = UGUITools.GetHeadSprite(icon);
            myBet.text = MoneyConvert.GetThousandsSeparator(jetton);
            ImgCoin.transform.localPosition = new Vector3(0f, 35f, 0f);
            ImgCoin.SetActive(true);
            coin.text = MoneyConvert.GetThousandsSeparator(myCoin);
            if (jetton>=0)
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[0];
            }
            else
            {
                Arrow.sprite = UIGame14Root.GetInstance().Arrows[1];
            }
            seatParent.SetActive(true);
            head.gameObject.SetActive(true);
            myDataOBj.SetActive(true);
            sitTableNum.gameObject.SetActive(false);
            sitNameNum.gameObject.SetActive(true);
        }

        /// <summary>
        /// 隐藏坐下按钮
        /// </summary>
        /// <param name="isShow"></param>
        public void HiddenSitBtn(bool isShow)
        {
            sit.gameObject.SetActive(isShow);
            InitSitData();
        }

        /// <summary>
        /// Unlike InitSitNum, this sets the sprite on the child named "Image" under each number
        /// object, not on the object itself, and shows only the table number.
        /// </summary>
        public void ShowSitData(int num)
        {
            sitTableNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[num+1];
            sitNameNum.transform.Find("Image").GetComponent<Image>().sprite = UIGame14Root.GetInstance().SitNum[num+1];
            sitTableNum.gameObject.SetActive(true);
        }

    }
}
