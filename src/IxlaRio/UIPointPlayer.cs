/*
 * Drives one seat of the poker table UI. It holds two per-seat views, one for game mode and one
 * for watch mode, and routes most display calls to whichever view matches mMode. Seat occupancy
 * shows through three roots: the poker view for a seated member, an invite root for an empty seat
 * in game mode, and a sit-down root for an empty seat in watch mode. SetDisplay stores the chair
 * and room ID and resets status before filling the view, and HandleSitdownEvent later reads those
 * values when it opens the take-coin page. During a hand the seat also keeps a per-turn bet total,
 * a bet state, and playing and fold flags that callers set and read, and it can place itself at
 * fixed transforms for five- or seven-seat tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;
namespace IxlaRio
{
    /// <summary>
    /// The two view fields may reference the same component, so several methods compare them:
    /// shared work then runs only once, and game-only work runs only when the views differ.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// Receives routed calls when mMode is game mode; SetHistoryItem uses it whatever the mode
        /// is.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// Receives routed calls when mMode is watch mode; InitStandUp and SetHistoryItem hide it.
        /// </summary>
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch;

        /// <summary>
        /// Visible while a member occupies the seat and hidden for an empty seat.
        /// </summary>
        [SerializeField]
        private GameObject mPokerRootObj;
        /// <summary>
        /// Empty-seat prompt in game mode; UpdateSitdownShow swaps it with the sit-down root.
        /// </summary>
        [SerializeField]
        private GameObject mInviteRootObj;
        /// <summary>
        /// Empty-seat prompt in watch mode; SetSitDownButtonShow makes it visible.
        /// </summary>
        [SerializeField]
        private GameObject mSitdownRootObj;


        [SerializeField]
        private Button mInviteButton;
        [SerializeField]
        private Button mSitdownButton;



        [SerializeField]
        private UIPointTalk mTalk;

        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip;

        /// <summary>
        /// Chooses which view gets routed calls. For any value other than game or watch, routed
        /// setters do nothing, getters return null, and GetPlayerJetton returns 0.
        /// </summary>
        [SerializeField]
        private enPlayerMode mMode;

        /// <summary>
        /// Stays -1 until SetDisplay assigns a chair, and InitChairId sets it back to -1;
        /// HandleSitdownEvent logs it and passes it to the take-coin page.
        /// </summary>
        private int mChairID = -1;

        private string mID = string.Empty;
        private string mName = string.Empty;

        /// <summary>
        /// Set by SetDisplay and passed to the take-coin page when the player sits down.
        /// </summary>
        private string mRoomID;

        /// <summary>
        /// UserHeadShow adds to this total, SetTurnChip overwrites it, ClearTurnChip and InitData
        /// set it to zero, and FoldHandChips reads it.
        /// </summary>
        private long mTurnAllChip = 0; //本轮已投注的金币总量（一次move动作结束后会累加）
        /// <summary>
        /// Holds an enTPBetState value that UserHeadShow casts to int; InitData leaves it unchanged
        /// and only ClearBetState or SetBetState changes it.
        /// </summary>
        private int mBetState = 0;

        /// <summary>
        /// Passed to the views' chip layout and gold display, and combined with activeSelf in
        /// IsInGamePlayer.
        /// </summary>
        [SerializeField]
        private bool mIsPlaying = false;//是否正在参与游戏
        [SerializeField]
        private bool isPlayerFold = false; //是否弃牌

        public bool IsPlayerFold
        {
            get { return isPlayerFold; }
            set { isPlayerFold = value; }
        }

        /// <summary>
        /// True only for a game-mode seat whose GameObject is named exactly PlayerInfo_0 (0).
        /// RefreshCardPoint uses it as a gate, and ShowLastCard passes it to the game view's
        /// DoFourthCardFly.
        /// </summary>
        public bool IsPlayerInGame
        {
            get
            {
                return mMode == enPlayerMode.enPlayerMode_Game && name == @"PlayerInfo_0 (0)";
            }
        }

        public int ChairId
        {
            get { return mChairID; }
        }

        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;

        /// <summary>
        /// Both fields stay -1 until InitLocalPosition stores the table size and position index it
        /// used.
        /// </summary>
        private int mCurRoomCount = -1;
        private int mCurPosition = -1;

        /// <summary>
        /// InitStatus stops this coroutine when the field is set.
        /// </summary>
        private Coroutine mPlayerMoveCor;

        private float PLAYER_MOVE_TIME = 0.5f;//player移动耗时

        void Start()
        {
        }

        void OnDestroy()
        {
            this.mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;

            mPokerRootObj = null;

            mInviteRootObj = null;
            mSitdownRootObj = null;

            mInviteButton = null;

            mSitdownButton = null;

            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Listeners are added on each enable and removed on each disable, so repeated enable
        /// cycles leave exactly one listener per button.
        /// </summary>
        void OnEnable()
        {

            if (mInviteButton != null)
                mInviteButton.onClick.AddListener(HandleInviteEvent);
            if (mSitdownButton != null)
                mSitdownButton.onClick.AddListener(HandleSitdownEvent);
        }

        /// <summary>
        /// Uses Unity's object truth test, which is false for a destroyed button as well as for a
        /// null one.
        /// </summary>
        void OnDisable()
        {
            if (mInviteButton)
                mInviteButton.onClick.RemoveListener(HandleInviteEvent);
            if (mSitdownButton)
                mSitdownButton.onClick.RemoveListener(HandleSitdownEvent);
        }

        /// <summary>
        /// Always shows the game view and hides the watch view, whatever mMode is. The bIsSet flag
        /// decides between the member's history and the invite root, and isZhuang and isSetWin go
        /// unchanged to the game view.
        /// </summary>
        public void SetHistoryItem(hisMemberInfo memberInfo, bool isZhuang,bool isSetWin=true)
        {
            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            if (mUIGame4PlayerPokerGame != null)
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);

            if (memberInfo.bIsSet)
            {
                if (mPokerRootObj != null) mPokerRootObj.gameObject.SetActive(true);
                if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null) mSitdownRootObj.gameObject.SetActive(false);

                mUIGame4PlayerPokerGame.SetHistoryItem(memberInfo, isZhuang, isSetWin);
            }
            else
            {
                if (mPokerRootObj != null) mPokerRootObj.gameObject.SetActive(false);
                if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(true);
                if (mSitdownRootObj != null) mSitdownRootObj.gameObject.SetActive(false);

                // For an empty history seat the game view's HideDShow runs instead of
                // SetHistoryItem.
                mUIGame4PlayerPokerGame.HideDShow();
            }
        }

        /// <summary>
        /// Resets the identity, the turn total and the playing flag; the chair ID, room ID, bet
        /// state and fold flag keep their values.
        /// </summary>
        private void InitData()
        {
            mID = string.Empty;
            mName = string.Empty;

            mTurnAllChip = 0;

            mIsPlaying = false;
        }

        private void InitChairId()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Places the seat for a 5- or 7-seat table. With curRoomCount -1 it uses the table
        /// capacity from RootForIxlaRio. With curPosition -1 the seat moves to its own serialized
        /// transform and both views redo their chip layout for the table size and mIsPlaying; any
        /// other index moves it to that numbered root position and skips the chip layout. Example:
        /// InitLocalPosition(2, 7) moves the seat to GetSevenPosition(2) and leaves the chips where
        /// they are.
        /// </summary>
        public void InitLocalPosition(int curPosition = -1, int curRoomCount = -1)
        {
            mCurRoomCount = curRoomCount == -1 ? RootForIxlaRio.GetInstance().GetMaxTableCapatily : curRoomCount;
            mCurPosition = curPosition;

            switch (mCurRoomCount)
            {
                case 5:
                    {
                        // A seat with no transform for this table size is hidden instead of moved.
                        if (playerFivePosition == null)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            transform.position = curPosition == -1 ? playerFivePosition.position : RootForIxlaRio.GetInstance().GetFivePosition(curPosition).transform.position;
                        }
                    }
                    break;
                case 7:
                    {
                        // The seven-seat case follows the same rule, using its own transform.
                        if (playerSevenPosition == null)
                        {
                            gameObject.SetActive(false);
                        }
                        else
                        {
                            transform.position = curPosition == -1 ? playerSevenPosition.position : RootForIxlaRio.GetInstance().GetSevenPosition(curPosition).transform.position;
                        }
                    }
                    break;
                // Any other count logs an error and leaves the position unchanged, but the chip
                // layout below still runs when curPosition is -1.
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }
            if (curPosition == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.InitChipsPostion(mCurRoomCount, mIsPlaying);
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.InitChipsPostion(mCurRoomCount, mIsPlaying);
            }
        }


        public void DoPositionPathMove()
        {
            List<Transform> tmpPath;
            bool tmpUpward = true;

        }



        /// <summary>
        /// Waits one second and then ends.
        /// </summary>
        IEnumerator enDoPlayerMove()
        {

            yield return new WaitForSeconds(1f);
        }

        #region 自定义Method

        /// <summary>
        /// Kills every DOTween tween registered under the ids Move0 to Move6; tweens with other ids
        /// keep running.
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

        /// <summary>
        /// Returns the seat to empty after a stand-up. The mode decides whether the invite or the
        /// sit-down root shows; then win displays, data and views are reset and the watch view is
        /// hidden. lTurnJetton is only logged.
        /// </summary>
        public void InitStandUp(Int64 lTurnJetton)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
                mPokerRootObj.gameObject.SetActive(false);

            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(true);
                if (mSitdownRootObj != null) mSitdownRootObj.gameObject.SetActive(false);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null) SetSitDownButtonShow();
            }

            InitPlayerWin();

            InitData();
            Debug.LogError("iTurnJetton:" + lTurnJetton);
            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.InitStatus();
            // Skips a second InitStatus when both fields hold the same view.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
                mUIGame4PlayerPokerGame.InitStatus();
            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);

        }

        /// <summary>
        /// Makes the sit-down root visible and enables its button.
        /// </summary>
        public void SetSitDownButtonShow()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);

                // Both branches enable the button, so the comparison of account coin with twice
                // the small blind leaves the result the same.
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForIxlaRio.GetInstance().GetSmallBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        public void ClearStartUpChip()
        {
        }

        /// <summary>
        /// Clears chips on both views, whatever the mode is.
        /// </summary>
        public void ClearChips()
        {
            if (mUIGame4PlayerPokerGame != null) mUIGame4PlayerPokerGame.ClearChips();
            if (mUIGame4PlayerPokerWatch != null) mUIGame4PlayerPokerWatch.ClearChips();
        }

        /// <summary>
        /// Resets each distinct view once, stops any running move coroutine and clears win
        /// displays. SetDisplay calls this first so that state from the previous occupant does not
        /// carry over.
        /// </summary>
        public void InitStatus()
        {
            ClearStartUpChip();

            if (mUIGame4PlayerPokerGame != null)
                mUIGame4PlayerPokerGame.InitStatus();
            // The equality check stops a shared view from being reset twice.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.InitStatus();

            if (mPlayerMoveCor != null)
                StopCoroutine(mPlayerMoveCor);

            InitPlayerWin();
        }

        /// <summary>
        /// Clears data before the mode switch. bShow sets the GameObject's active state, which also
        /// triggers OnEnable or OnDisable and so adds or removes the button listeners.
        /// </summary>
        public void InitMode(enPlayerMode mode, bool bShow)
        {
            InitData();
            mMode = mode;
            gameObject.SetActive(bShow);
        }

        public void SetChips(Int64 iChips)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.SetChips(iChips, true);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.SetChips(iChips, true);
            }
        }

        /// <summary>
        /// Swaps the invite and sit-down roots only when the root being replaced is currently
        /// visible, so a seated member, with both roots hidden, is unaffected. Example: passing
        /// true while the invite root shows hides it and calls SetSitDownButtonShow.
        /// </summary>
        public void UpdateSitdownShow(bool isShowSitDown)
        {
            if (isShowSitDown)
            {
                if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null)
                        SetSitDownButtonShow();
                }
            }
            else
            {
                if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                    if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Stores the chair and room IDs before InitStatus so the sit-down handler sees them. A
        /// non-null member shows the poker root and fills the view for the current mode. A null
        /// member empties the seat and shows the prompt for that mode.
        /// </summary>
        public void SetDisplay(ClientProto.RoomMember roomMember, int iChairID, string strRoomID)
        {
            mChairID = iChairID;
            mRoomID = strRoomID;

            InitStatus();
            if (roomMember != null)
            {
                mID = roomMember.id;
                mName = roomMember.name;

                if (mPokerRootObj != null) mPokerRootObj.gameObject.SetActive(true);
                if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(false);
                if (mSitdownRootObj != null) mSitdownRootObj.gameObject.SetActive(false);

                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null) mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.SetDisplay(roomMember);
                        // A newly displayed game-mode member starts unfolded; in watch mode the
                        // fold flag keeps its value.
                        IsPlayerFold = false;
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null) mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.SetDisplay(roomMember);
                    }
                }


            }
            else
            {
                // Empty seat: both views are hidden, and the mode decides whether invite or
                // sit-down shows.
                if (mPokerRootObj != null) mPokerRootObj.gameObject.SetActive(false);

                if (mUIGame4PlayerPokerGame != null) mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                if (mUIGame4PlayerPokerWatch != null) mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(true);
                    if (mSitdownRootObj != null) mSitdownRootObj.gameObject.SetActive(false);
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null) mInviteRootObj.gameObject.SetActive(false);
                    if (mSitdownRootObj != null) SetSitDownButtonShow();
                }
            }
        }
        public void SetIsPlaying(bool isPlaying)
        {
            mIsPlaying = isPlaying;
        }

        /// <summary>
        /// Masks the head on the current mode's view and marks the seat folded; if that view is
        /// missing, nothing changes.
        /// </summary>
        public void SetShowHeadMaskShow()
        {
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

        public Transform FindActiveDTransform()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    return mUIGame4PlayerPokerGame.FindActiveDTransform();
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    return mUIGame4PlayerPokerWatch.FindActiveDTransform();
            }

            return null;
        }

        public void SetWaitGameNext(bool isWait)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.WaitNextGame(isWait);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.WaitNextGame(isWait);
            }
        }

        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        public void ClearTurnChip()
        {
            mTurnAllChip = 0;
        }

        public void ClearBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Overwrites the turn total, whereas UserHeadShow adds to it.
        /// </summary>
        public void SetTurnChip(Int64 iChip)
        {
            Debug.LogError("SetTurnChip：" +iChip);
            mTurnAllChip = iChip;
        }

        public void SetBetState(int iBetState)
        {
            mBetState = iBetState;
        }

        public Int64 GetTurnBet()
        {
            return mTurnAllChip;

        }

        public int GetBetState()
        {
            return mBetState;

        }

        /// <summary>
        /// The view receives mIsPlaying as it is now, so a SetIsPlaying call made after this one
        /// does not change this display.
        /// </summary>
        public void SetGoldDisplay(Int64 iTotalGold,bool isPlayAni=false)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.SetGoldDisplay(iTotalGold, mIsPlaying,isPlayAni);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.SetGoldDisplay(iTotalGold, mIsPlaying, isPlayAni);
            }
        }

        /// <summary>
        /// True only when this GameObject's own active flag and the playing flag are both set;
        /// activeSelf ignores inactive parents.
        /// </summary>
        public bool IsInGamePlayer()
        {
            bool isRes = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                isRes = true;
            }
            return isRes;
        }
        /// <summary>
        /// When true, only the current mode's view is marked and its tween is returned. When false,
        /// both views are cleared and null is returned. Null also comes back when the mode has no
        /// view.
        /// </summary>
        public Tween SetDPlayer(bool isDPlayer, Transform oldDTra = null, bool isImmediately = false)
        {
            if (isDPlayer)
            {
                if (mMode == enPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.SetDPlayer(true, oldDTra, isImmediately);
                    }
                }
                else if (mMode == enPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.SetDPlayer(true, oldDTra, isImmediately);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetDPlayer(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetDPlayer(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool IsBPlayer() //是否大盲
        {
            bool isRes = false;
            return isRes;
        }

        public UIPointSendCardAnimation GetSendAnimation()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    return mUIGame4PlayerPokerGame.GetSendCardAni();
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    return mUIGame4PlayerPokerWatch.GetSendCardAni();
            }
            return null;
        }

        public void PlayTimeCutDown(int iCurTime, int iTotalTime)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.PlayTimeCutDown(iCurTime, iTotalTime);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.PlayTimeCutDown(iCurTime, iTotalTime);
            }
        }

        public Int64 GetPlayerJetton()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    return mUIGame4PlayerPokerGame.GetPlayerJetton();
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    return mUIGame4PlayerPokerWatch.GetPlayerJetton();
            }
            return 0;
        }
        /// <summary>
        /// 逻辑层把用户弃牌
        /// </summary>
        public void FoldHandCard()
        {
            // Only sets the fold flag, with no mask or animation, and only when the current mode's
            // view exists.
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    IsPlayerFold = true;
                }
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    IsPlayerFold = true;
                }
            }
        }
        /// <summary>
        /// 玩家押注金币显示，主要针对自己操作
        /// </summary>
        /// <param name="betState"></param>
        /// <param name="iChip"></param>
        /// <param name="isImmediately"></param>
        public void UserHeadShow(enTPBetState betState, Int64 iChip, bool isImmediately = false)
        {
            // Adds this action's chips to the turn total before display, so the view gets the
            // running total, not the single bet. Example: with 100 already bet this turn, a call
            // of 50 passes 150.
            mTurnAllChip += iChip;
            mBetState = (int)betState;
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.UserHeadShow(betState, mTurnAllChip, isImmediately);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.UserHeadShow(betState, mTurnAllChip, isImmediately);
            }
        }

        public void PlayUserHeadAnimation(UIPointPlayerChip.ChipsAnimOnCompleteDo completeDo, bool isMustFly = false)
        {
        }

        /// <summary>
        /// Goes through GetSendAnimation, so the fold animation plays on the current mode's view
        /// and is skipped when that returns null.
        /// </summary>
        public void FoldHandCardAnimation()
        {
            UIPointSendCardAnimation tmpUISendAni = GetSendAnimation();
            if (tmpUISendAni != null)
                tmpUISendAni.PlayFold();
        }

        /// <summary>
        /// Calls InitDate on the same mode-selected send-card animation, if there is one.
        /// </summary>
        public void StopSendCardAnimation()
        {
            UIPointSendCardAnimation tmpUISendAni = GetSendAnimation();
            if (tmpUISendAni != null)
                tmpUISendAni.InitDate();
        }
        /// <summary>
        /// 弃牌清除下注的筹码
        /// </summary>
        public void FoldHandChips(UIPointPlayerChip.ChipsAnimOnCompleteDo onCompleteDo)
        {
            // Skipped when nothing was bet this turn; otherwise requests the head chip animation
            // with isMustFly set to true.
            if (mTurnAllChip != 0)
                PlayUserHeadAnimation(onCompleteDo, true);
        }

        public void CloseTimeCutDownAnimation()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.CloseTimeCutDownAnimation();
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.CloseTimeCutDownAnimation();
            }
        }

        public void SetNotShowAllInEffect()
        {
        }


        public void ResultShowWinAnimation(PotCmpRes potCmpRes)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.ResultShowWinAnimation(potCmpRes);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.ResultShowWinAnimation(potCmpRes);
            }
        }

        public void PokerAllGray()
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.AllGray();
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.AllGray();
            }
        }

        public void ProcessResultPokerInfo(CmpPlayer cmpPlayer, int[] showKeyCard)
        {
            if (mMode == enPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                    mUIGame4PlayerPokerGame.ProcessResultPokerInfo(cmpPlayer, showKeyCard);
            }
            else if (mMode == enPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                    mUIGame4PlayerPokerWatch.ProcessResultPokerInfo(cmpPlayer, showKeyCard);
            }
        }

        /// <summary>
        /// Clears the win display on both views, whatever the mode is.
        /// </summary>
        public void InitPlayerWin()
        {
            if (mUIGame4PlayerPokerGame != null)
                mUIGame4PlayerPokerGame.InitPlayerWin();
            if (mUIGame4PlayerPokerWatch != null)
                mUIGame4PlayerPokerWatch.InitPlayerWin();
        }

        public void PlayGetChipAnimation(Int64 iAddChips, Int64 iTotalChips, Int64 feeJetton)
        {
        }

        public void SetChatShow(bool isEmotion, string showContent, Sprite[] spriteLists)
        {
            // mTalk is used here without a null check, unlike the two views.
            mTalk.SetShow(isEmotion, showContent, spriteLists);
        }

        public string GetPlayerId()
        {
            return mID;
        }

        public string GetPlayerName()
        {
            return mName;
        }

        /// <summary>
        /// Runs only in game mode, and only when the two view fields hold different views.
        /// </summary>
        public void SetCardTypeShow(string cardTypeShowStr, float delayTime = -1)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == enPlayerMode.enPlayerMode_Game)
            {
                mUIGame4PlayerPokerGame.SetCardTypeAndFeeShow(cardTypeShowStr, delayTime);
            }
        }

        /// <summary>
        /// True when the two view fields hold different views; false when they hold the same
        /// object, including when both are null.
        /// </summary>
        public bool IsZeroPlayer()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
                return true;
            return false;
        }

        /// <summary>
        /// Refreshes the own-card points only while the game view is active and the seat is the one
        /// IsPlayerInGame accepts.
        /// </summary>
        public void RefreshCardPoint()
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                if (IsPlayerInGame)
                    mUIGame4PlayerPokerGame.RefreshCardPointForOwn();
            }
        }

        #endregion Method

        #region ButtonClickMethod
        void HandleInviteEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            Debug.Log("邀请好友");
        }

        void HandleSitdownEvent()
        {
            // Room limits come from the fixRoomPrivate JSON of the stored room-enter response,
            // parsed again on each click.
            var tmpReadyPkg = LMMonoSingleton<LobbyManager>.GetInstance().roomEnterBody;
            FixRoomTexasInfo roominfo = JsonUtility.FromJson<FixRoomTexasInfo>(tmpReadyPkg.roomInfo.fixRoomPrivate);

            // With fewer coins than minGold, a tip appears and the handler stops; no click sound
            // plays and mCurSitNum keeps its value.
            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roominfo.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_Domino.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
            }
            else
            {

                Debug.Log("坐下:" + mChairID);
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
                
                Int64 iUserSore = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;   //用户分数
        
                // The take-coin page receives the account coin, the room's minimum and maximum
                // gold, the game ID, the room ID from SetDisplay, a fixed 1, and the chair ID.
                GameObject tmpTakePageObj = UGUITools.Push(UGUITools.S_TAKECOINPAGE);
                if (tmpTakePageObj != null)
                {
                    UITakeCoinPage tmpTakePage = tmpTakePageObj.GetComponent<UITakeCoinPage>();
                    if (tmpTakePage != null)
                    {
                        tmpTakePage.OpenTakeCoinPage(iUserSore, roominfo.minGold, roominfo.maxGold, tmpReadyPkg.gameid, mRoomID, 1, mChairID);
                    }
                }

                // Reads the seat number from the GameObject name: PlayerInfo_0 (3) splits at the
                // space into (3), loses its parentheses and stores 3 in mCurSitNum. The name needs
                // a space before the number, or Split yields one part and index 1 throws. A
                // non-numeric part makes TryParse write 0 and skip the print.
                if (int.TryParse(name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.GetInstance().mCurSitNum))
                {
                    print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
                }
            }
        }

        #endregion ButtonClickMethod


        /// <summary>
        /// Uses the game view when it is active and passes IsPlayerInGame. Otherwise an active
        /// watch view gets false. When neither view is active, nothing happens.
        /// </summary>
        internal void ShowLastCard(int card)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.DoFourthCardFly(IsPlayerInGame,card);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.DoFourthCardFly(false,card);
            }
        }
    }
}
