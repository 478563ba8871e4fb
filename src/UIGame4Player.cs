/*
 * Drives one seat at a poker table, which holds a game-mode panel, a watch-mode panel, and the
 * invite and sit-down placeholders shown when the seat is empty. InitMode sets the mode first.
 * SetDisplay, or SetHistoryItem for history records, then chooses which root and which panel are
 * visible, depending on whether the seat has a member. Most later calls are forwarded only to the
 * panel that matches mMode. The seat keeps its own bet total for the turn and its bet state;
 * UserHeadShow adds to the total and passes it on to that panel. The sit-down button checks the
 * account's coin against the room minimum before it opens the take-coin page for this chair and
 * room.
 */
using ClientProto;
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using UnityEngine;
using UnityEngine.UI;


public class UIGame4Player : MonoBehaviour
{
    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerGame;

    [SerializeField]
    private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;

    [SerializeField]
    private GameObject mPokerRootObj;

    [SerializeField]
    private GameObject mInviteRootObj;

    [SerializeField]
    private GameObject mSitdownRootObj;

    [SerializeField]
    private Button mInviteButton;

    [SerializeField]
    private Button mSitdownButton;

    [SerializeField]
    private UIGame4Talk mTalk;

    [SerializeField]
    private UIGame4PlayerChip mPlayerStartUpChip;

    /// <summary>
    /// Stays -1 until SetDisplay assigns the seat's chair; it is passed to the take-coin page when
    /// the player sits down.
    /// </summary>
    private int mChairID = -1;

    /// <summary>
    /// Set only by InitMode. Every mode-dispatching method forwards nothing when this matches
    /// neither Game nor Watch, and the methods that return values then give null or 0.
    /// </summary>
    private enPlayerMode mMode;

    private string mRoomID;

    private string mID = string.Empty;

    private string mName = string.Empty;

    /// <summary>
    /// Running bet total for the current turn. UserHeadShow adds to it, SetTurnChip overwrites it,
    /// and ClearTurnChip and InitData reset it to 0.
    /// </summary>
    private long mTurnAllChip;

    /// <summary>
    /// Holds an enTPBetState cast to int by UserHeadShow, or a raw value from SetBetState;
    /// ClearBetState resets it to 0.
    /// </summary>
    private int mBetState;

    /// <summary>
    /// Set from outside through SetIsPlaying and cleared by InitData; SetGoldDisplay and
    /// IsInGamePlayer read it.
    /// </summary>
    private bool mIsPlaying = false;
    private void Start()
    {

    }

    /// <summary>
    /// Drops the serialized references when the object is destroyed; mTalk and mPlayerStartUpChip
    /// are left as they are.
    /// </summary>
    private void OnDestroy()
    {
        mUIGame4PlayerPokerGame = null;
        mUIGame4PlayerPokerWatch = null;
        mPokerRootObj = null;
        mInviteRootObj = null;
        mSitdownRootObj = null;
        mInviteButton = null;
        mSitdownButton = null;
    }

    /// <summary>
    /// Listeners are added on enable and removed in OnDisable, so repeated enable and disable
    /// cycles do not stack duplicate click handlers.
    /// </summary>
    private void OnEnable()
    {
        if (mInviteButton != null)
        {
            mInviteButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleInviteEvent));
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.AddListener(new UnityEngine.Events.UnityAction(HandleSitdownEvent));
        }
    }

    private void OnDisable()
    {
        if (mInviteButton != null)
        {
            // The delegate removed here is a new instance, but it wraps the same method on the
            // same object as the one added in OnEnable, so the two match.
            mInviteButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleInviteEvent));
        }

        if (mSitdownButton != null)
        {
            mSitdownButton.onClick.RemoveListener(new UnityEngine.Events.UnityAction(HandleSitdownEvent));
        }
    }

    /// <summary>
    /// Lays out a seat from a history record, always through the game panel whatever mMode is. A
    /// record with bIsSet shows the poker root and fills the panel; otherwise the invite root is
    /// shown and the panel's dealer marker is hidden.
    /// </summary>
    public void SetHistoryItem(hisMemberInfo memberInfo, bool isZhuang)
    {
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }

        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.gameObject.SetActive(true);
        }

        if (memberInfo.bIsSet)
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

            mUIGame4PlayerPokerGame.SetHistoryItem(memberInfo, isZhuang);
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

            mUIGame4PlayerPokerGame.HideZhuangjia();
        }
    }

    /// <summary>
    /// Clears identity, bet total and playing flag. mChairID, mRoomID, mMode and mBetState are
    /// kept.
    /// </summary>
    private void InitData()
    {
        mID = string.Empty;
        mName = string.Empty;
        mTurnAllChip = 0;
        mIsPlaying = false;
    }

    /// <summary>
    /// 获取ChairID
    /// </summary>
    public int GetChairId()
    {
        return mChairID;
    }

    /// <summary>
    /// 初始化Setdown
    /// </summary>
    public void InitStandUp(long lTurnJetton)
    {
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
                SetSitDownButtonShow();
            }
        }

        InitPlayerWin();
        // InitData runs after InitPlayerWin and clears mIsPlaying, mID and the turn total, so the
        // seat no longer counts as playing.
        InitData();
        Debug.LogError("iTurnJetton:" + lTurnJetton);
        if (lTurnJetton > 0)
        {
            mPlayerStartUpChip.OpenChipsAnimation(enChipType.FOLD, lTurnJetton, true);
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.InitStatus();
        }

        // When both fields point to the same panel it was already reset just above, so this check
        // keeps it from being reset twice.
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.InitStatus();
        }
        // The watch panel is always hidden after a stand-up, whatever the mode.
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the sit-down root. The button is enabled in both branches; only the "jiantou" child
    /// changes, and it is shown only when the account coin is at least twice the small blind.
    /// </summary>
    public void SetSitDownButtonShow()
    {
        if (mSitdownRootObj != null)
        {
            mSitdownRootObj.gameObject.SetActive(true);
            // Example: with a small blind of 50 the threshold is 100, so a coin of 80 hides
            // "jiantou" and a coin of 150 shows it.
            if(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetSmallBlind() * 2)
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
    /// 清空Start
    /// </summary>
    public void ClearStartUpChip()
    {
        mPlayerStartUpChip.Init();
    }

    /// <summary>
    /// Clears the chip shown in front of the seat, resets each distinct panel once, and clears the
    /// win display on both panels.
    /// </summary>
    public void InitStatus()
    {
        ClearStartUpChip();
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.InitStatus();
        }

        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.InitStatus();
        }

        InitPlayerWin();
    }

    /// <summary>
    /// 初始化设置模式
    /// </summary>
    public void InitMode(enPlayerMode mode, bool bShow)
    {
        InitData();
        mMode = mode;
        this.gameObject.SetActive(bShow);
    }

    /// <summary>
    /// 设置余额
    /// </summary>
    public void SetChips(long iChips)
    {
        Debug.LogError("SetChips:" + GetChairId() + ":" + iChips);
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
    /// 坐下
    /// </summary>
    public void UpdateSitdownShow(bool isShowSitDown)
    {
        if (isShowSitDown)
        {
            // Only an empty seat that currently shows the invite root switches to the sit-down
            // root.
            if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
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
            if (mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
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
    /// 设置头像数据或者没有数据的情况
    /// </summary>
    public void SetDisplay(RoomMember roomMember, int iChairID, string strRoomID)
    {
        mChairID = iChairID;
        mRoomID = strRoomID;
        InitStatus();
        if (roomMember != null)
        {
            // mID and mName are set only on this branch; with a null member they keep their
            // previous values.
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
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }

            // For an empty seat the game panel stays active and the watch panel is hidden,
            // whichever mode is set.
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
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
    /// 设置这个玩家是否在游戏中
    /// </summary>
    public void SetIsPlaying(bool isPlaying)
    {
        mIsPlaying = isPlaying;
    }

    public void SetShowHeadMaskShow()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetHeadMaskShow(true);
            }
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetHeadMaskShow(true);
            }
        }
    }

    /// <summary>
    /// 查找D的Transform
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

    public void SetWaitGameNext(bool isWait)
    {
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
    /// 是否在游戏中
    /// </summary>
    public bool GetIsPlaying()
    {
        return mIsPlaying;
    }

    /// <summary>
    /// 清空下注
    /// </summary>
    public void ClearTurnChip()
    {
        Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }

    /// <summary>
    /// 清除下注状态
    /// </summary>
    public void ClearBetState()
    {
        mBetState = 0;
    }

    /// <summary>
    /// 设置Turn下注筹码
    /// </summary>
    public void SetTurnChip(long iChip)
    {
        Debug.LogError("SetTurnChip：" + iChip);
        mTurnAllChip = iChip;
    }

    public void SetBetState(int iBetState)
    {
        mBetState = iBetState;
    }

    /// <summary>
    /// 获取所下的筹码
    /// </summary>
    public long GetTurnBet()
    {
        return mTurnAllChip;
    }

    /// <summary>
    /// 获取下注状态
    /// </summary>
    public int GetBetState()
    {
        return mBetState;
    }

    /// <summary>
    /// 设置总额
    /// </summary>
    public void SetGoldDisplay(long iTotalGold)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetGoldDisplay(iTotalGold, mIsPlaying);
            }
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetGoldDisplay(iTotalGold, mIsPlaying);
            }
        }
    }

    /// <summary>
    /// 是否是游戏中的玩家
    /// </summary>
    public bool IsInGamePlayer()
    {
        // True only when the seat object itself is active and SetIsPlaying(true) was called since
        // the last InitData.
        bool isBPlayer = false;

        if (this.gameObject.activeSelf && mIsPlaying)
        {
            isBPlayer = true;
        }

        return isBPlayer;
    }

    /// <summary>
    ///  设置D玩家
    /// </summary>
    public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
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
    /// Always returns false, whatever the seat's state.
    /// </summary>
    public bool IsBPlayer()
    {
        return false;
    }

    /// <summary>
    /// 获取SendCard的动画
    /// </summary>
    public UIGame4SendCardAnimation GetSendAnimation()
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
    /// 播放表现倒计时动画
    /// </summary>
    public void PlayTimeCutDown(int iCurTime, int iTotalTime)
    {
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
    /// 获取玩家的筹码
    /// </summary>
    public long GetPlayerJetton()
    {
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

    public void FoldHandCard()
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.FoldHandCard();
            }
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.FoldHandCard();
            }
        }
    }

    /// <summary>
    /// 用户头像显示
    /// </summary>
    /// <param name="betState">Bet state.</param>
    public void UserHeadShow(enTPBetState betState, long iChip)
    {
        bool isPlayChipAnimation = true;
        if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
        {
            isPlayChipAnimation = false;
        }

        if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
        {
            isPlayChipAnimation = false;
        }

        if (isPlayChipAnimation && iChip > 0)
        {
            mPlayerStartUpChip.OpenChipsAnimation(enChipType.FOLD, iChip, false);
        }

        Debug.LogError("AddTurnChip：" + iChip);
        // Example: after a 100 bet, a further call with iChip 50 makes mTurnAllChip 150, and 150
        // is what the panel shows.
        mTurnAllChip += iChip;
        mBetState = (int)betState;
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.UserHeadShow(betState, mTurnAllChip);
            }
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.UserHeadShow(betState, mTurnAllChip);
            }
        }
    }

    /// <summary>
    /// A start-up chip is treated as showing when its y scale is exactly 1. Only then is it
    /// animated to the table root before the panel's own head animation runs.
    /// </summary>
    public void PlayUserHeadAnimation()
    {

        if (mPlayerStartUpChip.transform.localScale.y == 1)
        {
            mPlayerStartUpChip.PlaySendChipToTableRootAnimation();
        }

        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.PlayUserHeadAnimation();
            }
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.PlayUserHeadAnimation();
            }
        }

    }

    /// <summary>
    /// Plays the fold on whichever send-card animation GetSendAnimation returns for the current
    /// mode; nothing happens when it returns null.
    /// </summary>
    public void FoldHandCardAnimation()
    {
        UIGame4SendCardAnimation mSendCardAnimation = GetSendAnimation();
        if (mSendCardAnimation != null)
        {
            mSendCardAnimation.PlayFold();
        }
    }

    /// <summary>
    /// 关闭倒计时动画
    /// </summary>
    public void CloseTimeCutDownAnimation()
    {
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

    public void ResultShowHandCard(int[] handCardArray,bool bDirectOver)
    {
        // A diagnostic log fires when the two panel fields differ; the hand is forwarded whatever
        // the result of this check.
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

    public void ResultShowWinAnimation(PotCmpRes potCmpRes)
    {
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

    /// <summary>
    /// 所有牌灰化
    /// </summary>
    public void PokerAllGray()
    {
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

    public void ProcessResultPokerInfo(CmpPlayer cmpPlayer, int[] showKeyCard)
    {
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
    /// Clears the win display on both panels whatever the mode, so a seat that changes mode keeps
    /// no stale result.
    /// </summary>
    public void InitPlayerWin()
    {
        if (mUIGame4PlayerPokerGame != null)
        {
            mUIGame4PlayerPokerGame.InitPlayerWin();
        }

        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.InitPlayerWin();
        }
    }

    public void PlayGetChipAnimation(long iAddChips, long iTotalChips, long feeJetton)
    {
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
    /// Chat goes to mTalk directly, unaffected by mode or by whether the seat is occupied.
    /// </summary>
    public void SetChatShow(bool isEmotion, string showContent, Sprite[] spriteLists)
    {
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

    public void SetHandCard(int[] handCardArray, bool isShow = false, float fShowStarTime = 0.0f)
    {
        // The log here is the reverse of the one in ResultShowHandCard: it fires when the panels
        // are the same object. In both modes the panel field is used without a null check.
        if (!IsZeroPlayer())
        {
            Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
        }
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetHandCard(handCardArray, isShow, fShowStarTime);
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.SetHandCard(handCardArray, isShow, fShowStarTime);
        }
    }

    public void ShowHandCard(float fShowStartTime = 0.0f)
    {
        if (mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.ShowHandCard(fShowStartTime);
        }
        else if (mMode == enPlayerMode.enPlayerMode_Watch)
        {
            mUIGame4PlayerPokerWatch.ShowHandCard(fShowStartTime);
        }
    }

    /// <summary>
    /// The card type is shown only when the seat has two distinct panels and is in game mode;
    /// otherwise the call does nothing.
    /// </summary>
    public void SetCardTypeShow(string cardTypeShowStr, float delayTime)
    {
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == enPlayerMode.enPlayerMode_Game)
        {
            mUIGame4PlayerPokerGame.SetCardTypeAndFeeShow(cardTypeShowStr, delayTime);
        }
    }

    /// <summary>
    /// True exactly when the game and watch panel fields refer to different objects, including when
    /// only one of them is null.
    /// </summary>
    public bool IsZeroPlayer()
    {
        if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
        {
            return true;
        }

        return false;
    }

    private void HandleInviteEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);
        Debug.Log("邀请好友");
    }

    /// <summary>
    /// Reads the room's min and max gold by parsing fixRoomPrivate from the last room-enter body as
    /// JSON. A coin below the minimum shows a tip and returns before the click sound plays.
    /// Otherwise the take-coin page is pushed and opened with the coin, the limits, the game id,
    /// this seat's room id and the chair id.
    /// </summary>
    private void HandleSitdownEvent()
    {
        SC_CMD_ROOM_ENTER_body roomInfo = LobbyManager.GetInstance().roomEnterBody;
        FixRoomTexasInfo roomTexasInfo = JsonUtility.FromJson<FixRoomTexasInfo>(roomInfo.roomInfo.fixRoomPrivate);
        if (LoginManager.GetInstance().GetAccountBaseInfo().coin < roomTexasInfo.minGold)
        {
            UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(enLanguage.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
        }
        Debug.Log("坐下:" + mChairID);
        SoundManager.GetInstance().PlaySound(SoundConfig.CLICK);

        long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
        GameObject mUITakeCoinPageObj = UGUITools.Push(UGUITools.S_TAKECOINPAGE, false);
        if (mUITakeCoinPageObj != null)
        {
            UITakeCoinPage mUITakeCoinPage = mUITakeCoinPageObj.GetComponent<UITakeCoinPage>();
            if (mUITakeCoinPage != null)
            {
                mUITakeCoinPage.OpenTakeCoinPage(coin, roomTexasInfo.minGold, roomTexasInfo.maxGold, roomInfo.gameid, mRoomID, 1, mChairID, true);
            }
        }
    }
}
