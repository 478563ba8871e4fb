/*
 * Drives one seat of a card-table screen by pairing two poker panels, one for game mode and one
 * for watch mode, and forwarding almost every call to the panel that matches mMode; any other mode
 * makes those calls do nothing or return null or zero. The seat shows one of three roots, the
 * occupied poker view, an invite prompt or a sit-down prompt, chosen by SetDisplay,
 * SetHistoryItem, InitStandUp and UpdateSitdownShow from the member data and the mode.
 * InitLocalPosition places the seat on a 5- or 7-seat layout and records a starting slot, which
 * DoPositionPathMove then walks around the table to the seat's own anchor before re-anchoring its
 * chips. The seat also keeps the round's bet total, bet state, playing flag and fold flag, which
 * other code reads through getters. InitMode must set the mode before SetDisplay, because
 * SetDisplay branches on it.
 */
using ClientProto;
using TexaspokerProto;
using DominoProto;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;

namespace Game5
{
    /// <summary>
    /// 基本玩家类
    /// </summary>
    public class UIGame5Player : MonoBehaviour
    {
        /// <summary>
        /// Panel used in game mode, and always by SetHistoryItem; a seat may point this field and
        /// mUIGame4PlayerPokerWatch at the same component, and IsZeroPlayer and the reset paths
        /// compare the two by reference.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerGame;                             //游戏玩家牌局内容
        /// <summary>
        /// Panel used in watch mode; when it is a separate component it is hidden whenever the game
        /// panel is shown.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerPoker mUIGame4PlayerPokerWatch;                            //观战玩家牌局内容
        /// <summary>
        /// Occupied-seat view; in game and watch mode SetDisplay shows it only when a member is
        /// given and hides the invite and sit-down roots at the same time.
        /// </summary>
        [SerializeField]
        private UnityEngine.GameObject mPokerRootObj;                                   //牌内容
        [SerializeField]
        private UnityEngine.GameObject mInviteRootObj;                                  //邀请内容
        [SerializeField]
        private UnityEngine.GameObject mSitdownRootObj;                                  //坐下内容
        [SerializeField]
        private UnityEngine.UI.Button mInviteButton;                                    //邀请按钮
        [SerializeField]
        private UnityEngine.UI.Button mSitdownButton;                                   //坐下按钮
        [SerializeField]
        private UIGame5Talk mTalk;                                                      //玩家聊天
        /// <summary>
        /// Chip stack beside the seat that is used when neither panel is active, and for the chip
        /// flight of a seat that is not playing.
        /// </summary>
        [SerializeField]
        private UIGame5PlayerChip mPlayerStartUpChip;                                    //玩家身上的点点筹码（折叠筹码）


        [SerializeField]
        private enPlayerMode mMode;                                                     //模式


        /// <summary>
        /// -1 means no chair assigned; SetDisplay sets it and HandleSitdownEvent passes it to the
        /// take-coin page.
        /// </summary>
        private int mChairID = -1;                                                      //座位ID
        private string mRoomID;                                                         // roomId        
        private string mID = string.Empty;                                              //ID
        private string mName = string.Empty;                                            //昵称
        /// <summary>
        /// Running bet for the current round; UserHeadShow adds each bet to it and passes the sum
        /// to the panel, while SetTurnChip and ClearTurnChip overwrite it.
        /// </summary>
        private long mTurnAllChip = 0;                                                  //本轮累计下注
        /// <summary>
        /// Holds an enTPBetState cast to int by UserHeadShow, or 0 after ClearBetState.
        /// </summary>
        private int mBetState = 0;                                                      //下注状态
        [SerializeField]
        private bool mIsPlaying = false;                                                //是否在游戏中

        [SerializeField]
        private bool isPlayerFold = false;

        /// <summary>
        /// The seat's own anchor on a 5-seat layout; if it is missing the seat hides itself there,
        /// and DoPositionPathMove stops walking when it reaches this position.
        /// </summary>
        [SerializeField]
        private Transform playerFivePosition = null;
        [SerializeField]
        private Transform playerSevenPosition = null;
        /// <summary>
        /// InitStatus stops this coroutine when the field is set.
        /// </summary>
        private Coroutine mPlayerMoveCor = null;
        /// <summary>
        /// 5 or 7 after InitLocalPosition; it chooses which seat-slot list and anchor the path move
        /// uses.
        /// </summary>
        private int mCurRoomCount = -1;
        /// <summary>
        /// Index of the seat slot the move starts from; -1 means the seat was placed straight on
        /// its own anchor and no path move runs.
        /// </summary>
        private int mCurPosition = -1;//当前位置

        /// <summary>
        /// Total time budget in seconds for the whole walk; DoPositionPathMove splits it over the
        /// path entries.
        /// </summary>
        private float PLAYER_MOVE_TIME = 0.5f;

        public bool IsPlayerFold { get { return isPlayerFold; } set { isPlayerFold = value; } }
        /// <summary>
        /// True only in game mode and only for the object named exactly "PlayerInfo_0 (0)";
        /// renaming that object in the scene turns this off.
        /// </summary>
        public bool IsPlayerInGame { get { return mMode == enPlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)"; } }
        public int ChairId { get { return mChairID; } }

        void Start()
        {

        }

        /// <summary>
        /// Drops the references so nothing through this component holds the objects after
        /// destruction.
        /// </summary>
        void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Listeners are added here and removed in OnDisable, so turning the object off and on
        /// again never leaves duplicate click handlers.
        /// </summary>
        void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(HandleInviteEvent);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(HandleSitdownEvent);
            }
        }

        void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(HandleInviteEvent);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(HandleSitdownEvent);
            }
        }

        /// <summary>
        /// Fills the seat for a history view: the game panel is shown and the watch panel hidden
        /// whatever mMode is, and the record's bIsSet flag decides between the occupied view and
        /// the invite prompt.
        /// </summary>
        public void SetHistoryItem(hisMemberInfo memberInfo, bool isZhuang, bool isSetWin = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            // With bIsSet the panel draws the record; isZhuang and isSetWin are passed straight
            // through to it.
            if (memberInfo.bIsSet == true)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                mUIGame4PlayerPokerGame.SetHistoryItem(memberInfo, isZhuang, isSetWin);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // Without bIsSet the seat shows only the invite root, and the game panel is told
                // to hide what its HideDShow method covers.
                mUIGame4PlayerPokerGame.HideDShow();
            }
        }

        //初始化数据
        private void InitData()
        {
            // Clears identity, the round total and the playing flag; mBetState, mChairID and
            // mRoomID are left untouched.
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        //初始化椅子ID
        private void InitChairId()
        {
            // -1 is the unassigned value that mChairID also starts with.
            mChairID = -1;
        }

        /// <summary>
        /// Places the seat: curRoomCount -1 means use the table's maximum capacity, curPosition -1
        /// means put the seat on its own anchor, and any other curPosition puts it on that shared
        /// slot to begin a DoPositionPathMove.
        /// </summary>
        public void InitLocalPosition(int curPosition = -1, int curRoomCount = -1)
        {
            // For example, (3, 7) places the seat on slot 3 of the 7-seat list and records 3 and 7
            // for the later walk.
            mCurRoomCount = curRoomCount == -1 ? UIGame5Root.GetInstance().GetMaxTableCapatily : curRoomCount;
            mCurPosition = curPosition;

            // Only 5 and 7 have layouts; any other count logs an error and leaves the transform
            // where it was.
            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        // Note the hide-on-null check covers only the seat's own anchor, while a
                        // given curPosition reads the slot from the root object instead.
                        transform.position = (curPosition == -1 ? playerFivePosition.position : UIGame5Root.GetInstance().GetFivePosition(curPosition).transform.position);
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = (curPosition == -1 ? playerSevenPosition.position : UIGame5Root.GetInstance().GetSevenPosition(curPosition).transform.position);
                    }
                    break;
                // mCurRoomCount and mCurPosition are still stored in this branch, so a following
                // DoPositionPathMove reads the unsupported count.
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }


            // Chip anchors are reset now only when the seat sits on its own anchor; after a path
            // move ResetChipAnchors does it once the tween ends.
            if (curPosition == -1)
            {
                if (mPlayerStartUpChip != null)
                {
                    mPlayerStartUpChip.InitLocalPostion(mCurRoomCount);
                }

                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.InitChipsPostion(mCurRoomCount, mIsPlaying);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.InitChipsPostion(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Tweens the seat slot by slot from mCurPosition forward, wrapping past the last slot to
        /// 0, until it reaches a slot whose position equals its own anchor.
        /// </summary>
        public void DoPositionPathMove()
        {
            // -1 (or any negative) means InitLocalPosition placed the seat on its own anchor, so
            // there is nothing to walk.
            if (mCurPosition < 0)
            {
                return;
            }

            // Entry 0 is the starting slot itself, so the walk targets entries 1 and up; e.g. 7
            // seats, start 3, anchor on slot 1 gives slots 3,4,5,6,0,1.
            List<Transform> pathMovePosition = new List<Transform>();
            bool isFind = false;
            //当前位置到最后位置的信息，如果发现位置没有移动到底玩家座位
            for (int i = mCurPosition; i < mCurRoomCount && !isFind; i++)
            {
                // Slots are read from the shared root each time, so the root's slot lists must
                // hold mCurRoomCount entries.
                pathMovePosition.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePosition(i).transform : UIGame5Root.GetInstance().GetSevenPosition(i).transform);
                // Unity's Vector3 == allows a tiny tolerance, so the anchor must sit on the same
                // spot as one slot or the loops end without a match and walk every slot.
                if (pathMovePosition[pathMovePosition.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    isFind = true;
                }
            }
            //没有找到
            for (int i = 0; i < mCurPosition && !isFind; i++)
            {
                // Second pass wraps from slot 0 up to the start slot, but only if the first pass
                // found no match.
                pathMovePosition.Add(mCurRoomCount == 5 ? UIGame5Root.GetInstance().GetFivePosition(i).transform : UIGame5Root.GetInstance().GetSevenPosition(i).transform);
                if (pathMovePosition[pathMovePosition.Count - 1].position == (mCurRoomCount == 5 ? playerFivePosition.position : playerSevenPosition.position))
                {
                    isFind = true;
                }
            }
            // A count of 1 means the start slot already is the anchor, so no tween is built.
            if (pathMovePosition.Count > 1)
            {
                // Each leg gets budget/count, e.g. 0.5 / 6 = about 0.083 s; with 6 entries there
                // are 5 legs, so the walk lasts about 0.42 s.
                float time = PLAYER_MOVE_TIME / (float)pathMovePosition.Count;
                Sequence s = DOTween.Sequence();
                // The id "Move" plus start slot is what StopMoveTween kills; a 7-seat table gives
                // ids Move0 to Move6.
                s.SetId("Move" + mCurPosition);
                // Linear ease keeps the speed even across slots so the legs join without pauses.
                s.Append(transform.DOMove(pathMovePosition[1].position, time).SetEase(Ease.Linear));
                // Covers the two-entry case, where this first leg is the whole walk.
                s.OnComplete(ResetChipAnchors);
                //播放寻找位置
                if (pathMovePosition.Count > 2)
                {
                    for (int i = 2; i < pathMovePosition.Count; i++)
                    {
                        int index = i;
                        bool isLast = index == pathMovePosition.Count - 1;
                        // Append returns the sequence itself, so each OnComplete here replaces the
                        // one before; the last one set has isLast true, and ResetChipAnchors runs
                        // once at the end.
                        s.Append(transform.DOMove(pathMovePosition[index].position, time).SetEase(Ease.Linear)).OnComplete(() =>
                            {
                                if (isLast)
                                {
                                    ResetChipAnchors();
                                }
                            });
                    }
                }
            }
            pathMovePosition.Clear();
            pathMovePosition = null;
        }

        IEnumerator enDoPlayerMove()
        {
            yield return new WaitForSeconds(1f);
        }

        /// <summary>
        /// Re-anchors the chip stack and both panels' chips to the current table size, passing
        /// false for the playing flag rather than mIsPlaying.
        /// </summary>
        private void ResetChipAnchors()
        {
            if (mPlayerStartUpChip != null)
            {
                mPlayerStartUpChip.InitLocalPostion(mCurRoomCount);
            }

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitChipsPostion(mCurRoomCount, false);
            }

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitChipsPostion(mCurRoomCount, false);
            }
        }

        /// <summary>
        /// Kills every path tween by id; DOTween's Kill does not complete the tween, so
        /// ResetChipAnchors does not run for a walk stopped here.
        /// </summary>
        public void StopMoveTween()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }


        //初始化站体玩家
        public void InitStandUp(long lTurnJetton)
        {
            // Turns the seat into an empty one after a player stands up: the poker root is hidden,
            // and game mode shows the invite prompt while watch mode shows the sit-down prompt.
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    // SetSitDownButtonShow does its own null check and shows the sit-down root.
                    SetSitDownButtonShow();
                }
            }
            InitPlayerWin();
            InitData();
            Debug.LogError("iTurnJetton:" + lTurnJetton);

            // A positive leftover bet is sent to the seat's chip stack as FOLD chips before the
            // panels are reset.
            if (lTurnJetton > 0)
            {
                mPlayerStartUpChip.OpenChipsAnimation(enChipType.FOLD, lTurnJetton, true);
            }
            //直接初始化
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitStatus();
            }
            // The reference check stops InitStatus running twice when both fields point to one
            // component.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.InitStatus();
            }
            // The watch panel is hidden last so the seat ends up with no visible panel until
            // SetDisplay runs.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 设置坐下按钮显示
        /// </summary>
        public void SetSitDownButtonShow()
        {
            // The sit-down button is enabled either way; the account's coin balance only decides
            // whether the child object named "jiantou" is shown.
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                // The threshold is twice the small blind, e.g. a blind of 50 needs 100: 99 coins
                // hides "jiantou" and 100 shows it.
                if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame5Root.GetInstance().GetSmallBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
                }
                else
                {
                    mSitdownButton.enabled = true;
                    mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// 返回大厅要把数据初始化掉
        /// </summary>
        public void ClearStartUpChip()
        {
            // Resets the chip stack through Init(true); there is no null check, so the chip stack
            // must be assigned.
            mPlayerStartUpChip.Init(true);
        }

        /// <summary>
        /// 清理所有筹码信息
        /// </summary>
        public void ClearChips()
        {
            // Clears chips on both panels and the chip stack whatever the mode, so nothing is left
            // on a seat switching modes.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ClearChips();//清理牌等
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ClearChips();
            }
            if (mPlayerStartUpChip != null)
            {
                mPlayerStartUpChip.ClearChips();//清理
            }
        }

        /// <summary>
        /// 初始化状态，会把下注金额和状态一并初始化
        /// </summary>
        public void InitStatus()
        {
            // Resets the chip stack and both panels; SetDisplay calls this first, so every display
            // starts from a cleared seat.
            ClearStartUpChip();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitStatus();
            }
            // Skips the watch panel when it is the same component as the game panel, which was
            // already reset.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame &&
                mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitStatus();
            }
            // Stops the move coroutine but leaves the field set; DOTween path moves are stopped
            // only by StopMoveTween.
            if (this.mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }
            InitPlayerWin();
        }


        /// <summary>
        /// 初始化模式
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="bShow"></param>
        public void InitMode(enPlayerMode mode, bool bShow)
        {
            // Clears identity, then sets the mode and visibility; call this before SetDisplay
            // because SetDisplay shows the panel for the mode stored here.
            InitData();
            mMode = mode;
            gameObject.SetActive(bShow);
        }

        /// <summary>
        /// 设置筹码
        /// </summary>
        /// <param name="iChips"></param>
        public void SetChips(long iChips)
        {
            // Forwards the chip count to the panel for the current mode only.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetChips(iChips);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetChips(iChips);
                }
            }
        }

        /// <summary>
        /// 更新坐下显示
        /// </summary>
        /// <param name="isShowSitDown"></param>
        public void UpdateSitdownShow(bool isShowSitDown)
        {
            // Swaps prompts only when the one being hidden is shown: true turns a visible invite
            // into sit-down, false turns a visible sit-down into invite, and an occupied seat with
            // both hidden is left as it is.
            if (isShowSitDown == true)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf == true)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                    {
                        SetSitDownButtonShow();
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf == true)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="roomMember"></param>
        /// <param name="iChairID"></param>
        /// <param name="strRoomID"></param>
        public void SetDisplay(RoomMember roomMember, int iChairID, string strRoomID)
        {
            // Chair and room are stored before InitStatus so that a later sit-down click reports
            // this chair even for an empty seat.
            mChairID = iChairID;
            mRoomID = strRoomID;

            // InitStatus does not call InitData, so with a null member mID and mName keep the
            // values of the last member shown.
            InitStatus();
            // A member shows the poker root and the mode's panel; null shows the invite prompt in
            // game mode or the sit-down prompt in watch mode.
            if (roomMember != null)
            {
                mID = roomMember.id;
                mName = roomMember.name;
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetDisplay(roomMember);
                        // The fold flag is cleared here only, for a member in game mode; the watch
                        // branch leaves it unchanged.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetDisplay(roomMember);
                    }
                }

            }
            else
            {
                // Both panels are hidden for an empty seat, including one whose fields point to
                // the same component.
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        SetSitDownButtonShow();
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the flag; callers set it before SetGoldDisplay or PlayUserHeadAnimation so
        /// those see it.
        /// </summary>
        public void SetIsPlaying(bool isPlaying)
        {
            mIsPlaying = isPlaying;
        }

        /// <summary>
        /// 设置弃牌显示
        /// </summary>
        public void SetShowHeadMaskShow()
        {
            // Shows the panel's head mask and marks the seat folded; the flag is set only when the
            // mode's panel exists.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetHeadMaskShow(true);
                    IsPlayerFold = true;
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetHeadMaskShow(true);
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// Returns the panel's transform for the current mode, or null when the mode has no panel.
        /// </summary>
        public Transform FindActiveDTransform()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.FindActiveDTransform();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.FindActiveDTransform();
                }
            }
            return null;
        }

        /// <summary>
        /// 等待下一轮
        /// </summary>
        /// <param name="isWait"></param>
        public void SetWaitGameNext(bool isWait)
        {
            // Forwards the wait state to the mode's panel; other modes ignore it.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.WaitNextGame(isWait);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.WaitNextGame(isWait);
                }
            }
        }

        /// <summary>
        /// 获取当前玩家是否参与游戏
        /// </summary>
        /// <returns></returns>
        public bool GetIsPlaying()
        {
            // Reflects SetIsPlaying and InitData/InitStandUp resets only, not the panel state.
            return mIsPlaying;
        }

        /// <summary>
        /// 清理本轮累计下注
        /// </summary>
        public void ClearTurnChip()
        {
            // Resets the running total so the next UserHeadShow starts a new sum from its own bet.
            mTurnAllChip = 0;
        }

        /// <summary>
        /// 清理下注状态
        /// </summary>
        public void ClearBetState()
        {
            // 0 is the cleared value; set values are enTPBetState cast to int.
            mBetState = 0;
        }

        /// <summary>
        /// 设置累计本轮动作下注
        /// </summary>
        /// <param name="iChip"></param>
        public void SetTurnChip(long iChip)
        {
            Debug.LogError("SetTurnChip：" + iChip);
            // Overwrites the running total, e.g. after a reconnect, instead of adding to it as
            // UserHeadShow does.
            mTurnAllChip = iChip;
        }

        /// <summary>
        /// 增加下注状态
        /// </summary>
        /// <param name="iBetState"></param>
        public void SetBetState(int iBetState)
        {
            // Replaces the stored state; nothing here checks the value.
            mBetState = iBetState;
        }

        /// <summary>
        /// 获取当前下注
        /// </summary>
        /// <returns></returns>
        public long GetTurnBet()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// 获取当前状态
        /// </summary>
        /// <returns></returns>
        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// 设置当前下注金额
        /// </summary>
        /// <param name="iTotalGold"></param>
        /// <param name="isPlayAni">是否播放动画</param>
        public void SetGoldDisplay(long iTotalGold, bool isPlayAni = false)
        {
            // The panel also gets mIsPlaying, so the same amount can be shown differently for a
            // seat that is not playing.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetGoldDisplay(iTotalGold, mIsPlaying, isPlayAni);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetGoldDisplay(iTotalGold, mIsPlaying, isPlayAni);
                }
            }
        }

        /// <summary>
        /// 当前玩家是否在玩家中
        /// </summary>
        /// <returns></returns>
        public bool IsInGamePlayer()
        {
            // Needs both the object active and the playing flag; a hidden seat counts as not in
            // the game even while mIsPlaying is true.
            bool isTrue = false;
            if (gameObject.activeSelf == true && mIsPlaying == true)
            {
                isTrue = true;
            }
            return isTrue;
        }

        /// <summary>
        /// Setting passes to the mode's panel and returns its tween for the caller to chain;
        /// clearing goes to both panels with no target and no instant flag, and returns null.
        /// </summary>
        public Tween SetDPlayer(bool isDPlayer, UnityEngine.Transform oldDTra = null, bool isImmediately = false)
        {
            if (isDPlayer == true)
            {
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.SetDPlayer(isDPlayer, oldDTra, isImmediately);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.SetDPlayer(isDPlayer, oldDTra, isImmediately);
                    }
                }
            }
            else
            {
                // Both panels are cleared so the marker cannot stay on the panel of a previous
                // mode.
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetDPlayer(isDPlayer, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetDPlayer(isDPlayer, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsBPlayer()
        {
            return false;
        }

        /// <summary>
        /// Gives the mode's send-card animation, or null; FoldHandCardAnimation and
        /// StopSendCardAnimation rely on that null to skip.
        /// </summary>
        public UIGame5SendCardAnimation GetSendAnimation()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAni();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAni();
                }
            }
            return null;
        }

        /// <summary>
        /// 播放时间进度
        /// </summary>
        /// <param name="iCurTime"></param>
        /// <param name="iTotalTime"></param>
        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            // Forwards the countdown values unchanged; the panel works out the progress from the
            // current and total time.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayTimeCutDown(iCurTime, iTotalTime);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayTimeCutDown(iCurTime, iTotalTime);
                }
            }
        }

        /// <summary>
        /// 获取玩家本轮下注
        /// </summary>
        /// <returns></returns>
        public long GetPlayerJetton()
        {
            // Returns 0 when the mode has no panel, which callers cannot tell apart from a zero
            // bet.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetPlayerJetton();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetPlayerJetton();
                }
            }
            return 0;
        }

        /// <summary>
        /// 弃牌,立马弃掉
        /// </summary>
        public void FoldHandCard()
        {
            // Folds at once on the mode's panel and sets the fold flag, after which SetHandCard
            // ignores this seat.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.FoldHandCard();
                    IsPlayerFold = true;
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.FoldHandCard();
                    IsPlayerFold = true;
                }
            }
        }

        /// <summary>
        /// 添加头像筹码上的数据
        /// </summary>
        /// <param name="betState">下注状态</param>
        /// <param name="iChip">当前下注金额</param>
        public void UserHeadShow(DominoProto.enTPBetState betState, long iChip, bool isImmediately = false)
        {
            // Adds a bet: when neither panel is active the chips go to the chip stack, then the
            // running total and state are updated and the mode's panel gets the new total.
            bool isPlayerBit = true;
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
            {
                isPlayerBit = false;
            }
            if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf == true)
            {
                isPlayerBit = false;
            }

            // Zero or negative amounts skip the chip stack animation but are still added to the
            // total below.
            if (isPlayerBit == true && iChip > 0)
            {
                mPlayerStartUpChip.OpenChipsAnimation(enChipType.FOLD, iChip);
            }

            Debug.LogError("AddTurnChip：" + iChip);
            // The panel receives the sum, not this bet; e.g. bets of 20 then 40 send 20 and then
            // 60.
            mTurnAllChip = mTurnAllChip + iChip;
            mBetState = (int)betState;
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.UserHeadShow(betState, mTurnAllChip, isImmediately);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.UserHeadShow(betState, mTurnAllChip, isImmediately);
                }
            }
        }

        /// <summary>
        /// For a seat that is not playing, chips fly from the chip stack and the panels are never
        /// touched; a playing seat lets the mode's panel fly its head chips.
        /// </summary>
        public void PlayUserHeadAnimation(UIGame5PlayerChip.ChipsAnimOnCompleteDo completeDo, bool isMustFly = false)
        {
            if (!mIsPlaying)
            {
                // The exact scale check means the stack flies only when it is fully shown at scale
                // 1; any other scale skips the flight and the completion callback.
                if (mPlayerStartUpChip.transform.localScale.y == 1)
                    mPlayerStartUpChip.PlaySendChipToTableRootAnimation(false, 0, completeDo, isMustFly);

                return;
            }
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayUserHeadAnimation(completeDo, isMustFly);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayUserHeadAnimation(completeDo, isMustFly);
                }
            }
        }

        /// <summary>
        /// 弃牌的时候播放弃牌动画，并设置该玩家弃牌
        /// </summary>
        public void FoldHandCardAnimation()
        {
            // Plays the fold animation on the mode's send-card animation; it does not set
            // IsPlayerFold.
            UIGame5SendCardAnimation ani = GetSendAnimation();
            if (ani != null)
            {
                ani.PlayFold();
            }
        }

        public void StopSendCardAnimation()
        {
            // Resets the mode's send-card animation through InitDate.
            UIGame5SendCardAnimation ani = GetSendAnimation();
            if (ani != null)
            {
                ani.InitDate();
            }
        }

        public void FoldHandChips(UIGame5PlayerChip.ChipsAnimOnCompleteDo onCompleteDo)
        {
            // Forces a chip flight only when the round total is non-zero, so a seat that never bet
            // triggers no callback.
            if (mTurnAllChip != 0)
            {
                PlayUserHeadAnimation(onCompleteDo, true);
            }
        }

        public void CloseTimeCutDownAnimation()
        {
            // Stops the countdown on the mode's panel only.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.CloseTimeCutDownAnimation();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.CloseTimeCutDownAnimation();
                }
            }
        }

        /// <summary>
        /// 设置展示最终结果展示
        /// </summary>
        /// <param name="handCardArray"></param>
        public void ResultShowHandCard(int[] handCardArray, bool bDirectOver)
        {
            // Logs when IsZeroPlayer is true, the opposite case to SetHandCard; the cards are
            // shown in either case.
            if (IsZeroPlayer())
            {
                Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
            }
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResultShowHandCard(handCardArray, bDirectOver);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResultShowHandCard(handCardArray, bDirectOver);
                }
            }
        }

        public void SetNotShowAllInEffect()
        {
            // Forwards to the mode's panel only; other modes ignore it.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetNotShowAllInEffect();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetNotShowAllInEffect();
                }
            }
        }

        public void ResultShowWinAnimation(TexaspokerProto.PotCmpRes potCmpRes)
        {
            // Passes the pot comparison result unchanged to the mode's panel for its win display.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ResultShowWinAnimation(potCmpRes);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResultShowWinAnimation(potCmpRes);
                }
            }
        }

        public void PokerAllGray()
        {
            // Greys out the cards on the mode's panel through AllGray.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.AllGray();
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.AllGray();
                }
            }
        }

        /// <summary>
        /// 展示结果
        /// </summary>
        /// <param name="cmpPlayer"></param>
        /// <param name="showKeyCard"></param>
        public void ProcessResultPokerInfo(CmpPlayer cmpPlayer, int[] showKeyCard)
        {
            // Hands the compared player and the key cards to the mode's panel, which draws the
            // result.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ProcessResultPokerInfo(cmpPlayer, showKeyCard);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ProcessResultPokerInfo(cmpPlayer, showKeyCard);
                }
            }
        }

        /// <summary>
        /// 初始化玩家赢了
        /// </summary>
        public void InitPlayerWin()
        {
            // Resets the win display on both panels whatever the mode, so InitStatus and
            // InitStandUp leave no win marks behind.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.InitPlayerWin();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.InitPlayerWin();
            }
        }

        /// <summary>
        /// 播放赢了筹码动画
        /// </summary>
        public void PlayGetChipAnimation(long iAddChips, long iTotalChips, long feeJetton)
        {
            // Passes the won amount, the new total and the fee to the mode's panel unchanged.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayGetChipAnimation(iAddChips, iTotalChips, feeJetton);
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayGetChipAnimation(iAddChips, iTotalChips, feeJetton);
                }
            }
        }

        /// <summary>
        /// 设置聊天显示
        /// </summary>
        /// <param name="isEmotion"></param>
        /// <param name="showContent"></param>
        /// <param name="spriteLists"></param>
        public void SetChatShow(bool isEmotion, string showContent, Sprite[] spriteLists)
        {
            // Goes straight to the talk component with no null check and no mode check.
            mTalk.SetShow(isEmotion, showContent, spriteLists);
        }

        /// <summary>
        /// 获取玩家ID
        /// </summary>
        /// <returns></returns>
        public string GetPlayerId()
        {
            return mID;
        }

        /// <summary>
        /// 获取名字
        /// </summary>
        /// <returns></returns>
        public string GetPlayerName()
        {
            return mName;
        }

        /// <summary>
        /// Logs when IsZeroPlayer is false but still continues; a folded seat returns before any
        /// card is set.
        /// </summary>
        public void SetHandCard(int[] handCardArray, bool isShow = false, float fShowStarTime = 0f, bool isRect = false, int lastCardCount = -1)
        {
            if (!IsZeroPlayer())
            {
                Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
            }
            // The fold flag is cleared only by SetDisplay in game mode or the IsPlayerFold setter,
            // so a folded seat keeps ignoring cards until then.
            if (IsPlayerFold == true)
            {
                return;
            }
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetHandCard(handCardArray, isShow, fShowStarTime, isRect);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.SetHandCard(handCardArray, isShow, fShowStarTime, isRect);
            }
        }

        /// <summary>
        /// 显示最后牌显示
        /// </summary>
        /// <param name="lastCardCount"></param>
        public void SetLastCard(int lastCardCount)
        {
            // Only watch mode shows the last-card count; game mode ignores it.
            if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.SetLastCard(lastCardCount);
            }
        }

        /// <summary>
        /// 牌型列表展示
        /// </summary>
        /// <param name="fShowStartTime">展示时间</param>
        /// <param name="carCount">当前展示卡牌个数</param>
        public void ShowHandCard(float fShowStartTime = 0f, int carCount = 0)
        {
            // Both modes pass true for the third flag, while the fourth flag is true in game mode
            // and false in watch mode.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.ShowHandCard(fShowStartTime, carCount, true, true);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                mUIGame4PlayerPokerWatch.ShowHandCard(fShowStartTime, carCount, true, false);
            }
        }

        /// <summary>
        /// Runs only in game mode on a seat whose two panel fields differ; delayTime -1 is passed
        /// through unchanged.
        /// </summary>
        public void SetCardTypeShow(string cardTypeShowStr, float delayTime = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == enPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFeeShow(cardTypeShowStr, delayTime);
            }
        }

        /// <summary>
        /// True when the game and watch fields hold different components; a seat with one shared
        /// component returns false.
        /// </summary>
        public bool IsZeroPlayer()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Stops the card display on the game panel if it is active, otherwise on the watch panel
        /// if that one is active.
        /// </summary>
        public void StopShowCard()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerGame.StopSHowCard();
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerWatch.StopSHowCard();
            }
        }

        /// <summary>
        /// Refreshes card points only for the active game panel of the seat that IsPlayerInGame
        /// accepts.
        /// </summary>
        public void RefreshCardPoint()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true && this.IsPlayerInGame)
            {
                mUIGame4PlayerPokerGame.RefreshCardPointForOwn();
            }
        }

        /// <summary>
        /// Plays the click sound and logs; no invite request is sent here.
        /// </summary>
        void HandleInviteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Checks the account against the room's minimum, then opens the take-coin page for this
        /// chair and records the clicked seat number.
        /// </summary>
        void HandleSitdownEvent()
        {
            SC_CMD_ROOM_ENTER_body body = LobbyManager.GetInstance().roomEnterBody;

            // The room's fixed settings come as JSON in fixRoomPrivate and must have minGold and
            // maxGold fields for FixRoomTexasInfo.
            FixRoomTexasInfo texasinfo = JsonUtility.FromJson<FixRoomTexasInfo>(body.roomInfo.fixRoomPrivate);
            // Below the minimum only a tip is shown; no sound plays and no page opens.
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < texasinfo.minGold)
            {
                //经典场坐下:您的金额不足最低下注额,请选择别的房间!
                UIGame5Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

            long accountCoin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
            // Push may return null, and then no page opens, but the seat number is still parsed
            // below.
            GameObject execuPage = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
            if (execuPage != null)
            {
                UITakeCoinPage _takeCoin = execuPage.GetComponent<UITakeCoinPage>();
                if (_takeCoin != null)
                {
                    // The balance and the room's min and max gold go to the page, along with game
                    // id, room id, chair id and the constants 1 and true.
                    _takeCoin.OpenTakeCoinPage(accountCoin, texasinfo.minGold, texasinfo.maxGold, body.gameid, mRoomID, 1, mChairID, true);
                }
            }

            // The object name must contain a space followed by the number, e.g. "PlayerInfo_0 (3)"
            // gives "(3)", then 3; if parsing fails, int.TryParse writes 0 to mCurSitNum.
            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty),
                    out UIGame5Root.GetInstance().mCurSitNum))
            {
                print("cur Click is " + UIGame5Root.GetInstance().mCurSitNum);
            }
        }

        /// <summary>
        /// Flies the card on whichever panel is active, the game panel first; only the game panel
        /// gets IsPlayerInGame, and the watch panel always gets false.
        /// </summary>
        internal void ShowLastCard(int card)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerGame.DoFourthCardFly(this.IsPlayerInGame, card);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf == true)
            {
                mUIGame4PlayerPokerWatch.DoFourthCardFly(false, card);
            }
        }
    }
}
