/*
 * Drives one seat's display at the poker table: avatar, name, chip count, dealer marker,
 * countdown, bet chip label, hole cards and the result text. InitStatus resets the seat, and
 * SetDisplay or SetHistoryItem fills it from a live room member or from a history record.
 * SetHandCard, UserHeadShow, FoldHandCard and the Result methods then update it as a hand
 * proceeds. Two card image sets are kept apart: mOpenPokerArray holds the cards SetHandCard fills
 * during play, and mUnOpenPokerArray holds the cards shown at settlement and in history.
 * m_RoomMember is stored by SetDisplay and read later by the gold update, the id and jetton
 * getters and the profile page. A delayed card-type text is stored by SetCardTypeAndFeeShow and
 * written by Update once its time has passed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TexaspokerProto;
using DominoProto;
using ClientProto;

public class UIGame4PlayerPoker : MonoBehaviour
{
	[SerializeField]
	private Image mHeadImage;
	[SerializeField]
	private Text mNickName;
	[SerializeField]
	private Text mCardTypeAndFee;
	[SerializeField]
	private Image mZhangJiaImage;//庄家image
	[SerializeField]
	private GameObject mWaitText;
	[SerializeField]
	private Text mChipsText;
	[SerializeField]
	private UIGame4PlayerTimeCutdown mTimeCutdown;
	[SerializeField]
	private GameObject mHandCardRoot;
	/// <summary>
	/// Card images that SetHandCard fills and FoldHandCard greys; ResultShowHandCard hides them all
	/// when the settlement set takes over.
	/// </summary>
	[SerializeField]
	private Image[] mOpenPokerArray;
	/// <summary>
	/// Card images used at settlement and in history; each needs a child named SelectPoker, which
	/// InitStatus and ProcessResultPokerInfo look up with Find.
	/// </summary>
	[SerializeField]
	private Image[] mUnOpenPokerArray;
	/// <summary>
	/// Mask images are only reset to the card back and hidden, both here and in ShowHandCard.
	/// </summary>
	[SerializeField]
	private Image[] mOpenPokerMaskArray;
	[SerializeField]
	private Button mHeadButton;
	[SerializeField]
	private UIGame4PlayerResult mPlayerResult;
	/// <summary>
	/// Kept disabled by InitStatus and switched on only when ResultShowPokerAnimation plays the
	/// flip state.
	/// </summary>
	[SerializeField]
	private Animator mAnimator;
	[SerializeField]
	private Transform mTargetTransform;
	[SerializeField]
	private UIGame4PlayerChip mPlayerChip;
	[SerializeField]
	private UIGame4GetChipsAnimation mGetChipsAnimation;
	[SerializeField]
	private UIGame4SendCardAnimation mSendCardAnimation;

	/// <summary>
	/// Set only by SetDisplay; until then SetGoldDisplay skips the jetton update, GetPlayerJetton
	/// logs and returns 0, and GetPlayerId returns an empty string.
	/// </summary>
	private RoomMember m_RoomMember;

	/// <summary>
	/// Card grey marks folded or unused cards and white resets any tint; the darker head grey marks
	/// a folded or non-playing seat.
	/// </summary>
	Color m_ColorCardGray = new Color(0.49019608f, 0.49019608f, 0.49019608f, 1.00f);
	Color m_ColorCardWhite = new Color(1.00f, 1.00f, 1.00f, 1.00f);
	Color m_ColorHeadGray = new Color(0.3137255f, 0.3137255f, 0.3137255f, 1.00f);

	/// <summary>
	/// Pending text and the Time.time at which Update writes it; -1 means nothing is pending.
	/// </summary>
	private string m_CardTypeAndFeeShowStr = string.Empty;
	private float m_CardTypeAndFeeShowTime = -1;

	void Start()
	{

	}

	/// <summary>
	/// Polls the pending card-type text each frame; the due time is reset before the text is
	/// written, so the text is applied once.
	/// </summary>
	void Update()
	{
		if (m_CardTypeAndFeeShowTime > 0 && Time.time > m_CardTypeAndFeeShowTime)
		{
			m_CardTypeAndFeeShowTime = -1;
			mCardTypeAndFee.text = m_CardTypeAndFeeShowStr;
		}
		// When isTest is set in the inspector, this shows the test chips, reveals the open cards,
		// restarts the chuxian animation and logs the Poker0 and Poker1 transforms; the else
		// branch keeps logging them for 0.7 seconds of real time afterwards. With testStartTime at
		// its initial -1 the difference is at least 1, so nothing is logged before a test run.
		if (isTest)
		{
			isTest = false;
			SetChips(testChips);
			testStartTime = Time.realtimeSinceStartup;
			for(int j = 0; j < mOpenPokerArray.Length; j++)
			{
				mOpenPokerArray[j].gameObject.SetActive(true);	
			}
			var ani = mHandCardRoot.GetComponent<Animator>();
			if(ani != null)
			{
				ani.Play("chuxian", 0, 0);
			}
			var trans = mHandCardRoot.transform.Find("Poker0");
			Debug.LogError("chuxian:" + trans.transform.localPosition.x + ":" +trans.transform.localPosition.y + ":" +trans.transform.localScale.x + ":" +trans.transform.localScale.y + ":" +(Time.realtimeSinceStartup - testStartTime));
			trans = mHandCardRoot.transform.Find("Poker1");
			Debug.LogError("chuxian2:" + trans.transform.localPosition.x + ":" +trans.transform.localPosition.y + ":" +trans.transform.localScale.x + ":" +trans.transform.localScale.y + ":" +(Time.realtimeSinceStartup - testStartTime));
		}
		else if(Time.realtimeSinceStartup - testStartTime < 0.7f)
		{
			var trans = mHandCardRoot.transform.Find("Poker0");
			Debug.LogError("chuxian:" + trans.transform.localPosition.x + ":" +trans.transform.localPosition.y + ":" +trans.transform.localScale.x + ":" +trans.transform.localScale.y + ":" +(Time.realtimeSinceStartup - testStartTime));
			trans = mHandCardRoot.transform.Find("Poker1");
			Debug.LogError("chuxian2:" + trans.transform.localPosition.x + ":" +trans.transform.localPosition.y + ":" +trans.transform.localScale.x + ":" +trans.transform.localScale.y + ":" +(Time.realtimeSinceStartup - testStartTime));
		}
	}

	/// <summary>
	/// Inspector switches for the test branch in Update; isTest turns itself off after one frame.
	/// </summary>
	public bool isTest = false;
	public int testChips = 0;
	public float testStartTime = -1f;

	/// <summary>
	/// The listener is added on enable and removed on disable, so toggling the seat keeps a single
	/// registration of HandleHeadEvent.
	/// </summary>
	void OnEnable()
	{
		if (mHeadButton != null)
		{
			mHeadButton.onClick.AddListener(HandleHeadEvent);
		}
	}

	void OnDisable()
	{
		if (mHeadButton != null)
		{
			mHeadButton.onClick.RemoveListener(HandleHeadEvent);
		}
	}

	void OnDestroy()
	{
		mHeadImage = null;
		mZhangJiaImage = null;
		mChipsText = null;
		mTimeCutdown = null;
		mHandCardRoot = null;
		mOpenPokerArray = null;
		mUnOpenPokerArray = null;
		mOpenPokerMaskArray = null;
		mHeadButton = null;
		mPlayerResult = null;
		mAnimator = null;
		mTargetTransform = null;
		mPlayerChip = null;
		mGetChipsAnimation = null;
	}

	/// <summary>
	/// 设置昵称
	/// </summary>
	/// <param name="nickName">昵称的字符串</param>
	public void SetNickName(string nickName)
	{
		// Resets to size 24 on each call so an earlier shrink does not stick; if the name then
		// measures wider than 150 units, the size drops to 20.
		mNickName.fontSize = 24;
		mNickName.text = nickName;
		if(mNickName.preferredWidth>150)
		{
			mNickName.fontSize = 20;
		}
	}

	/// <summary>
	/// 设置筹码的显示
	/// </summary>
	/// <param name="iChips"> 显示的数值</param>
	public void SetChips(long iChips)
	{

		string strMsg = MoneyConvert.GetThousandsSeparator(iChips);
		mChipsText.text = strMsg;
		UpdateChipLength();
	}


	public void InitStatus()
	{
		if (mAnimator != null)
		{
			mAnimator.enabled = false;
		}
		// Loaded once from Resources and reused for every image in the three card sets.
		Sprite sprBackPoker = (Resources.Load("Poker/card_back", typeof(Sprite))) as Sprite;
		for (int i = 0; i < mOpenPokerArray.Length; i++)
		{
			mOpenPokerArray[i].sprite = sprBackPoker;
			mOpenPokerArray[i].gameObject.SetActive(false);
			mOpenPokerArray[i].color = m_ColorCardWhite;
		}
		m_CardTypeAndFeeShowTime = -1;
		if (mCardTypeAndFee != null)
		{
			mCardTypeAndFee.text = string.Empty;
		}
		for (int i = 0; i < mUnOpenPokerArray.Length; i++)
		{
			mUnOpenPokerArray[i].sprite = sprBackPoker;
			mUnOpenPokerArray[i].gameObject.SetActive(false);
			mUnOpenPokerArray[i].color = m_ColorCardWhite;
			// Hides the highlight that ProcessResultPokerInfo turns on for key cards, so it does
			// not carry into the next hand.
			Transform tranSelect = mUnOpenPokerArray[i].transform.Find("SelectPoker");
			tranSelect.gameObject.SetActive(false);
		}
		for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
		{
			mOpenPokerMaskArray[i].sprite = sprBackPoker;
			mOpenPokerMaskArray[i].gameObject.SetActive(false);
		}
		if (mHandCardRoot != null)
		{
			Animator animatorHandPoker = mHandCardRoot.GetComponent<Animator>();
			animatorHandPoker.enabled = false;
		}

		// mSendCardAnimation is called without a null check, so it must be assigned.
		mSendCardAnimation.InitDate();
		MakeHeadGray(false);
		WaitNextGame(false);
		// touxiang is the child that SetGoldDisplay turns on for a playing seat at zero gold.
		mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);

		if (mPlayerChip != null)
		{
			mPlayerChip.Init();
		}
	}

	/// <summary>
	/// 设置用户的余额
	/// </summary>
	/// <param name="iGold"> the number of user howe much money</param>
	/// <param name="isPlaying"> if the user is playing the game </param>
	public void SetGoldDisplay(long iGold, bool isPlaying)
	{
		// Keeps the stored member's jetton in step, so GetPlayerJetton returns the new amount.
		if (m_RoomMember != null)
		{
			m_RoomMember.jetton = iGold;
		}
		if (mChipsText != null)
		{
			SetChips(iGold);
			// A playing seat with 0 gold is shown as all-in: the localized all-in text replaces
			// the formatted 0 and the touxiang marker appears. For example, SetGoldDisplay(0,
			// true) shows the all-in text, while SetGoldDisplay(0, false) shows 0.
			if (isPlaying)
			{
				if (iGold == 0)
				{
					mChipsText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_USER_GOLD_ALLIN);
					UpdateChipLength();
					mHeadImage.transform.Find("touxiang").gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// 设置历史记录描述数据
	/// </summary>
	/// <param name="memberInfo">用户的帐号</param>
	/// <param name="isZhuang">是否是庄家</param>
	public void SetHistoryItem(TexaspokerProto.hisMemberInfo memberInfo, bool isZhuang)
	{
		int[] handCardArray = memberInfo.handCards;
		string icon = memberInfo.icon;
		long iWinJetton = memberInfo.winJetton;
		int iChairId = memberInfo.iChairId;
		bool bIsSet = memberInfo.bIsSet;
		bool bIsPlay = memberInfo.bIsPlay;

		Debug.LogError("SetNickName;" + memberInfo.name);

		SetNickName(memberInfo.name);
		// The chip text shows the recorded winJetton here, not the player's balance.
		SetChips(iWinJetton);
		// Only a record marked as set gets its head, fee, win word, dealer marker and cards
		// updated; otherwise only the name and winJetton are shown.
		if (bIsSet)
		{
			MakeHeadGray(false);
			if (this.mPlayerChip != null)
			{
				mPlayerChip.Init();
			}
			// The text is cleared first, so the fee line appears only when a fee above 0 was
			// charged, with the fee replacing the {MONEY} token in the localized text.
			SetCardTypeAndFeeShow(string.Empty);
			if (memberInfo.feeJetton > 0)
			{
				SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_FEE).Replace("{MONEY}", memberInfo.feeJetton.ToString()));
			}
			// The win word shows only for a positive winJetton.
			mPlayerResult.PlayJustSetWinWord(iWinJetton > 0);

			int digit = 0;
			// A null or empty icon selects head 0; any other value must parse as an integer,
			// because int.Parse throws otherwise.
			if (icon == null || icon != null && icon.Length == 0)
			{
				digit = 0;
			}
			else
			{
				digit = int.Parse(icon);
			}

			mHeadImage.sprite = UGUITools.GetHeadSprite(digit);

			if (mZhangJiaImage != null)
			{
				if (isZhuang)
				{
					mZhangJiaImage.gameObject.SetActive(true);
				}
				else
				{
					mZhangJiaImage.gameObject.SetActive(false);
				}

			}

			mTimeCutdown.gameObject.SetActive(false);

			// betState 1 is treated as a fold: the cards are hidden, the head is greyed and the
			// chip shows FOLD. A seat that played shows its recorded cards. A seat that did not
			// play is greyed with its cards hidden.
			if (memberInfo.betState == 1)
			{
				for (int i = 0; i < mUnOpenPokerArray.Length; i++)
				{
					mUnOpenPokerArray[i].gameObject.SetActive(false);
				}
				MakeHeadGray(true);
				if (this.mPlayerChip != null)
				{
					mPlayerChip.SetStatus(enChipType.FOLD);
				}
			}
			else if(bIsPlay)
			{
				for (int i = 0; i < mUnOpenPokerArray.Length; i++)
				{
					// For example, with 2 images and 2 recorded cards both are shown; with 1
					// recorded card the second image is hidden.
					if (i < handCardArray.Length)
					{
						mUnOpenPokerArray[i].sprite = UIGame4Config.GetPokerSprite(handCardArray[i]);
						mUnOpenPokerArray[i].gameObject.SetActive(true);
					}
					else
					{
						mUnOpenPokerArray[i].gameObject.SetActive(false);
					}
				}
			}
			else
			{
				for (int i = 0; i < mUnOpenPokerArray.Length; i++)
				{
					mUnOpenPokerArray[i].gameObject.SetActive(false);
				}
				MakeHeadGray(true);
			}
		}
	}

	/// <summary>
	/// 显示玩家描述
	/// </summary>
	/// <param name="roomMember">玩家</param>
	public void SetDisplay(ClientProto.RoomMember roomMember)
	{
		// Stores the member for later gold, id and profile lookups, then resets the cards,
		// countdown and pending text for the new occupant.
		m_RoomMember = roomMember;

		SetNickName(roomMember.name);

		SetChips(roomMember.jetton);

		int digit = 0;
		if (roomMember.icon == null || roomMember.icon != null && roomMember.icon.Length == 0)
		{
			digit = 0;
		}
		else
		{
			digit = int.Parse(roomMember.icon);
		}

		mHeadImage.sprite = UGUITools.GetHeadSprite(digit);

		if (mZhangJiaImage != null)
		{
			bool bIsDPlayer = UIGame4Root.GetInstance().IsDPlayer(m_RoomMember.chair);
		}

		Sprite sprBackPoker = (Resources.Load("Poker/card_back", typeof(Sprite))) as Sprite;

		for (int i = 0; i < mOpenPokerArray.Length; i++)
		{
			mOpenPokerArray[i].sprite = sprBackPoker;
			mOpenPokerArray[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < mUnOpenPokerArray.Length; i++)
		{
			mUnOpenPokerArray[i].sprite = sprBackPoker;
			mUnOpenPokerArray[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
		{
			mOpenPokerMaskArray[i].sprite = sprBackPoker;
			mOpenPokerMaskArray[i].gameObject.SetActive(false);
		}
		mTimeCutdown.gameObject.SetActive(false);

		m_CardTypeAndFeeShowTime = -1;
		if (mCardTypeAndFee != null)
		{
			mCardTypeAndFee.text = string.Empty;
		}

	}

	/// <summary>
	/// 设置头像是否显示灰色
	/// </summary>
	/// <param name="isGray"> 是否显示灰色</param>
	void MakeHeadGray(bool isGray)
	{
		if (isGray)
		{
			mHeadImage.color = m_ColorHeadGray;
		}
		else
		{
			mHeadImage.color = m_ColorCardWhite;
		}
	}

	void UpdateChipLength()
	{

	}

	/// <summary>
	/// 设置头像是否显示遮罩,点击弃牌的时候
	/// </summary>
	/// <param name="isShow">是否显示遮罩</param>
	public void SetHeadMaskShow(bool isShow)
	{
		// Folding greys the head rather than showing a separate mask.
		MakeHeadGray(isShow);
	}

	public void SetNotShowAllInEffect()
	{
		mHeadImage.transform.Find("touxiang").gameObject.SetActive(false);
	}

	/// <summary>
	/// 设置玩家是否等待下一局游戏
	/// </summary>
	/// <param name="isWait"> 是否显示等待</param>
	public void WaitNextGame(bool isWait)
	{
		if (mWaitText == null)
		{
			return;
		}
		mWaitText.SetActive(isWait);
	}

	public long GetPlayerJetton()
	{
		if(m_RoomMember!=null)
		{
			return m_RoomMember.jetton;
		}
		Debug.LogError("mRoomMember is NULL!!!!");
		return 0;
	}

	public string GetPlayerId()
	{
		if (m_RoomMember != null)
		{
			return m_RoomMember.id;
		}
		return string.Empty;
	}

	/// <summary>
	/// A positive delay stores the text for Update to write at Time.time plus the delay. Zero or a
	/// negative value writes the text now and cancels any pending text, so an immediate call
	/// overrides an earlier delayed one. For example, a 1.5 delay at time 10 shows the text once
	/// Time.time passes 11.5.
	/// </summary>
	public void SetCardTypeAndFeeShow(string cardTypeShowStr, float delayTime = -1)
	{
		if (delayTime > 0)
		{
			m_CardTypeAndFeeShowStr = cardTypeShowStr;
			m_CardTypeAndFeeShowTime = Time.time + delayTime;
		}
		else
		{
			mCardTypeAndFee.text = cardTypeShowStr;
			m_CardTypeAndFeeShowTime = -1;
		}
	}

	/// <summary>
	/// 展示玩家自己身上的手牌
	/// </summary>
	public void ShowHandCard(float fShowStarTime = 0)
	{
		Debug.LogError("showHandCard");
		// Shows every unopened card image and hides every mask, however many cards were set.
		for (int i = 0; i < mUnOpenPokerArray.Length; i++)
		{
			mUnOpenPokerArray[i].gameObject.SetActive(true);
		}
		for (int i = 0; i < mOpenPokerMaskArray.Length; i++)
		{
			mOpenPokerMaskArray[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 设置手牌
	/// </summary>
	/// <param name="handCardArray">手牌的数组（手牌的ID集合）</param>
	/// <param name="isShow">是否显示出来</param>
	public void SetHandCard(int[] handCardArray,bool isShow = false, float fShowStarTime = 0)
	{

		// Assigns sprites only to open images that have a matching card; extra images keep their
		// previous sprite, and visibility is left unchanged.
		MakeHeadGray(false);
		for (int i = 0; i < mOpenPokerArray.Length; i++)
		{
			if (i < handCardArray.Length)
			{
				mOpenPokerArray[i].sprite = UIGame4Config.GetPokerSprite(handCardArray[i]);
			}
		}

		// isShow reveals the unopened card images through ShowHandCard, and only when a hand-card
		// root is assigned.
		if (mHandCardRoot != null)
		{
			if (isShow)
			{
				ShowHandCard(fShowStarTime);
			}
		}
	}

	/// <summary>
	/// 结算时设置手牌翻开
	/// </summary>
	public void ResultShowPokerAnimation()
	{
		if (mAnimator != null)
		{
			mAnimator.enabled = true;
			// Restarts the flip state from its first frame on each call.
			mAnimator.Play("kaipaifanpai", 0, 0.0f);
		}
	}

	public void PlayTimeCutDown(int iCurTime, int iTotalTime)
	{
		if (mTimeCutdown != null)
		{
			mTimeCutdown.PlayTimeCutDown(iCurTime, iTotalTime);
		}
	}

	public UIGame4SendCardAnimation GetSendCardAni()
	{
		return mSendCardAnimation;
	}

	public void CloseTimeCutDownAnimation()
	{
		if (mTimeCutdown != null)
		{
			mTimeCutdown.CloseAnimation();
		}
	}

	/// <summary>
	/// Greys the head and the open card images; the unopened set keeps its colour.
	/// </summary>
	public void FoldHandCard()
	{
		MakeHeadGray(true);
		for (int i = 0; i < mOpenPokerArray.Length; i++)
		{
			mOpenPokerArray[i].color = m_ColorCardGray;
		}
	}

	/// <summary>
	/// Maps the server bet state to the chip label shown by mPlayerChip. All-in, bet and raise
	/// share RIASE, and both big-blind states map to BIG_BLIND. Any state not listed keeps the
	/// initial BIG_BLIND.
	/// </summary>
	public void UserHeadShow(enTPBetState type, long iChip)
	{
		enChipType enChip = enChipType.BIG_BLIND;
		switch (type)
		{
			case enTPBetState.enTPBetState_BIGBLIND:
				enChip = enChipType.BIG_BLIND;
				break;
			case enTPBetState.enTPBetState_SMALLBLIND:
				enChip = enChipType.MIN_BLIND; 
				break;
			case enTPBetState.enTPBetState_CHECK:
				enChip = enChipType.CHECK; 
				break;
			case enTPBetState.enTPBetState_CALL:
				enChip = enChipType.CALL; 
				break;
			case enTPBetState.enTPBetState_ALLIN:
			case enTPBetState.enTPBetState_BET:
			case enTPBetState.enTPBetState_RAISE:
				enChip = enChipType.RIASE; 
				break;
			case enTPBetState.enTPBetState_FOLD:
				enChip = enChipType.FOLD; 
				break;
			case enTPBetState.enTPBetState_BIGBLIND_NEWPLAYER:
				enChip = enChipType.BIG_BLIND;
				break;
		}

		if (this.mPlayerChip != null)
		{
			mPlayerChip.OpenChipsAnimation(enChip, iChip, false);
		}
	}

	public void PlayUserHeadAnimation()
	{
		if (this.mPlayerChip != null)
		{
			mPlayerChip.PlaySendChipToTableRootAnimation();
		}
	}


	public void FoldHandCardAnimation()
	{
	}

	/// <summary>
	/// 显示赢家的标志
	/// </summary>
	/// <param name="potCmpRes">显示的状态</param>
	public void ResultShowWinAnimation(TexaspokerProto.PotCmpRes potCmpRes)
	{
		if (mPlayerResult != null)
		{
			mPlayerResult.PlaySingleWin(potCmpRes.winNoticeType);
		}
	}

	/// <summary>
	/// 玩家结算时设置手牌状态
	/// </summary>
	public void ResultShowHandCard(int[] handCardArray, bool bDirectOver)
	{

		// Switches from the open set to the unopened set for settlement. The unopened images get
		// card sprites where a card exists and are all shown, then the flip animation plays and
		// the card-type text is cleared.
		for (int i = 0; i < mOpenPokerArray.Length; i++)
		{
			mOpenPokerArray[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < mUnOpenPokerArray.Length; i++)
		{
			if (i < handCardArray.Length)
			{
				mUnOpenPokerArray[i].sprite = UIGame4Config.GetPokerSprite(handCardArray[i]);
			}
			mUnOpenPokerArray[i].gameObject.SetActive(true);
		}

		ResultShowPokerAnimation();

		m_CardTypeAndFeeShowTime = -1;
		if (mCardTypeAndFee != null)
		{
			mCardTypeAndFee.text = string.Empty;
		}
	}

	/// <summary>
	/// 初始化玩家赢钱的状态
	/// </summary>
	public void InitPlayerWin()
	{
		if (mPlayerResult != null)
		{
			mPlayerResult.InitPlayerWin();
		}
	}

	/// <summary>
	/// Returns the dealer marker only while it is active, so it can be passed to SetDPlayer as
	/// oldDTra; null means there is no marker to move from.
	/// </summary>
	public Transform FindActiveDTransform()
	{
		if (mZhangJiaImage.gameObject.activeSelf)
		{
			return mZhangJiaImage.transform;
		}
		else
		{
			return null;
		}
	}

	/// <summary>
	/// Home position of the dealer marker, captured on the first SetDPlayer(true); Vector3.zero
	/// means it has not been captured yet.
	/// </summary>
	Vector3 mInitPos = Vector3.zero;

	/// <summary>
	/// Places the marker at oldDTra's position, or at home when oldDTra is null, and tweens it home
	/// over 0.6 seconds, or 0.1 seconds with isImmediately. The tween is returned so the caller can
	/// chain or wait on it; hiding the marker returns null.
	/// </summary>
	public Tween SetDPlayer(bool isDPlayer, Transform oldDTra, bool isImmediately = false)
	{
		if (isDPlayer)
		{
			mZhangJiaImage.gameObject.SetActive(true);
			if(mInitPos == Vector3.zero)
			{
				mInitPos = mZhangJiaImage.transform.position;
			}
			if (oldDTra != null)
			{
				mZhangJiaImage.transform.position = oldDTra.position;
			}
			else
			{
				mZhangJiaImage.transform.position = mInitPos;
			}
			if (isImmediately)
			{
				return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.1f);
			}
			else
			{
				return mZhangJiaImage.rectTransform.DOMove(mInitPos, 0.6f);
			}
		}
		else
		{
			mZhangJiaImage.gameObject.SetActive(false);
		}

		return null;
	}

	/// <summary>
	/// 设置手牌全部灰色
	/// </summary>
	public void AllGray()
	{
		for (int i = 0; i < mUnOpenPokerArray.Length; i++)
		{
			mUnOpenPokerArray[i].color = m_ColorCardGray;
		}
	}

	/// <summary>
	///  结算时处理用户牌显示，所有牌都显示出来，高光出需要组成最大牌型的5张牌
	/// </summary>
	/// <param name="cmpPlayer">用户的牌信息</param>
	/// <param name="showKeyCard">用户组成最大牌型的牌数组</param>
	public void ProcessResultPokerInfo(CmpPlayer cmpPlayer, int[] showKeyCard)
	{
		// For each unopened card m, holeCards[m] is looked up in cardList to choose white (found)
		// or grey (not found), then in showKeyCard to turn on its SelectPoker highlight.
		// Highlights are only switched on here and are cleared by InitStatus. holeCards needs at
		// least as many entries as there are unopened images. For example, hole cards 12 and 30
		// with a cardList holding only 12 leave the first card white and the second grey.
		int[] allCardArray = cmpPlayer.cardList;

		for(int m = 0; m < mUnOpenPokerArray.Length; m++)
		{
			int iHighlightIndex = -1;
			for(int n = 0; n < allCardArray.Length; n++)
			{
				if(allCardArray[n] == cmpPlayer.holeCards[m])
				{
					iHighlightIndex = m;
					break;
				}
			}
			if (iHighlightIndex == -1)
			{
				mUnOpenPokerArray[m].color = m_ColorCardGray;
			}
			else
			{
				mUnOpenPokerArray[m].color = m_ColorCardWhite;
			}
		}

		for(int m = 0; m < mUnOpenPokerArray.Length; m++)
		{
			int isSelectIndex = -1;
			for (int i = 0; i < showKeyCard.Length; i++)
			{
				if (showKeyCard[i] == cmpPlayer.holeCards[m])
				{
					isSelectIndex = m;
					break;
				}
			}
			if (isSelectIndex >= 0)
			{
				Transform selectPoker = mUnOpenPokerArray[m].transform.Find("SelectPoker");
				selectPoker.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The gain animation receives this seat. The fee text is delayed 1.5 seconds through
	/// SetCardTypeAndFeeShow and is shown even when feeJetton is 0.
	/// </summary>
	public void PlayGetChipAnimation(long iAddChips, long iTotalChips, long feeJetton)
	{
		if (this.mGetChipsAnimation != null)
		{
			mGetChipsAnimation.Play(iAddChips, iTotalChips, this);
		}
		SetCardTypeAndFeeShow(LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage.KEY_GAME4_FEE).Replace("{MONEY}", feeJetton.ToString()), 1.5f);
	}

	public void HideZhuangjia()
	{
		mZhangJiaImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// 点击玩家头像事件，打开该玩家的信息
	/// </summary>
	void HandleHeadEvent()
	{
		// Acts as a toggle: if the profile page is on top of the UI stack it is closed. Otherwise
		// the page is pushed and every UIGame4ProfilePage under it is opened with the stored
		// member, which is still null if SetDisplay was never called.
		LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
		if (UGUITools.GetTopStackName().Equals(UGUITools.S_GAME4PROFILEPAGE))
		{
			GameObject pageObject = UGUITools.GetTopStackGameObject();
			if (pageObject != null)
			{
				UIGame4ProfilePage profilePage = pageObject.GetComponent<UIGame4ProfilePage>();
				if (profilePage != null)
				{
					profilePage.Close();
				}
			}
		}
		else
		{
			GameObject profilePageGameObject = (GameObject)UGUITools.Push(UGUITools.S_GAME4PROFILEPAGE, false);

			if (profilePageGameObject != null)
			{
				UIGame4ProfilePage[] allProfilePages = profilePageGameObject.GetComponentsInChildren<UIGame4ProfilePage>();

				if (allProfilePages != null)
				{
					foreach (var profilePage in allProfilePages)
					{
						if (profilePage != null)
						{
							profilePage.OpenGame4ProfilePage(m_RoomMember);
						}
					}
				}
			}
		}
	}
}
