/*
 * Drives the betting action bar. Open picks which items to show from the server's bet notice,
 * slides the bar into view and, once it is in place, may fire a preselected action. Every click,
 * real or preselected, goes through HandleTurnTapEvent, which lets only the first action per Open
 * through, plays the item's animation and calls PClose. PClose slides the bar out and, when that
 * slide ends, sends a bet request chosen by the object's name or opens the raise confirm page.
 * mCloseTween holds the slide started by Open or Close, so either one can stop the other.
 */
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
namespace IxlaRio
{
    /// <summary>
    /// UIPoint turn bar.
    /// </summary>
    public class UIPointTurnBar : MonoBehaviour
    {
        /// <summary>
        /// 根部 图片.
        /// </summary>
        [SerializeField]
        private Image mTurnRootImage;

		/// <summary>
		/// 操作按钮列表.
		/// </summary>
		[SerializeField]
		private UIPointTurnBarItem[] mTurnOperTapArray;


		/// <summary>
		/// Notice bet.
		/// </summary>
		private SC_SUBS_NOTICE_BET mNoticeBet;

		/// <summary>
		/// 筹码 数值.
		/// </summary>
		private long mTurnBet;

		/// <summary>
		/// 我的筹码 数值.
		/// </summary>
		private long mMyJetton;
        /// <summary>
        /// 关闭动画
        /// </summary>
        private Tween mCloseTween;
        /// <summary>
        /// Set by the first handled tap and cleared only by Open. A preselected action plus a tap,
        /// or a double tap, therefore sends one request per turn.
        /// </summary>
        private bool mActionTaken = false;


		/// <summary>
		/// Start this instance.
		/// </summary>
		private void Start()
		{

		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		private void OnDestroy()
		{
			mTurnRootImage = null;
			mTurnOperTapArray = null;
		}
		/// <summary>
		/// Raises the enable event.
		/// </summary>
		private void OnEnable()
		{

			for (int i = 0; i < mTurnOperTapArray.Length; i++)
			{
				EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick += HandleTurnTapEvent;
			}


		}
		/// <summary>
		/// Raises the disable event.
		/// </summary>
		private void OnDisable()
		{

			for (int i = 0; i < mTurnOperTapArray.Length; i++)
			{
				EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick -= HandleTurnTapEvent;
			}
		}
		/// <summary>
		/// 打开
		/// </summary>
		  public void Open(SC_SUBS_NOTICE_BET noticeBet, long iTurnBet, long iMyJetton)
		{
			mNoticeBet = noticeBet;
			mActionTaken = false;

			mTurnBet = iTurnBet;

			mMyJetton = iMyJetton;

			bool bShowCheck = noticeBet.bShowCheck;
			bool bShowBet = noticeBet.bShowBet;

            long iCallValue = noticeBet.callValue;
            long iAllInVal = noticeBet.iAllInVal;

            // Item 3 is always shown; the preselect handling below uses it as fold.
            mTurnOperTapArray[3].gameObject.SetActive(true);
			if (bShowCheck)
			{
				mTurnOperTapArray[1].gameObject.SetActive(true);
			}
			else
			{
				mTurnOperTapArray[1].gameObject.SetActive(false);
			}
			// Item 2, which shows the call amount, appears only when check isn't offered and there
			// is something to call.
			if (!bShowCheck && iCallValue > 0)
			{
				mTurnOperTapArray[2].gameObject.SetActive(true);
				mTurnOperTapArray[2].SetValue(iCallValue);
			}
			else
			{
				mTurnOperTapArray[2].gameObject.SetActive(false);
			}

			if (bShowBet)
			{
				mTurnOperTapArray[0].gameObject.SetActive(true);
			}
			else
			{
				mTurnOperTapArray[0].gameObject.SetActive(false);
			}



			// Item 5 appears only when no bet is offered and the all-in value is 0.
			if (!bShowBet && iAllInVal == 0)
			{
				mTurnOperTapArray[5].gameObject.SetActive(true);
			}
			else
			{
				mTurnOperTapArray[5].gameObject.SetActive(false);
			}

			if (iAllInVal > 0)
			{
				mTurnOperTapArray[4].gameObject.SetActive(true);
				mTurnOperTapArray[4].SetValue(iAllInVal);
			}
			else
			{
				mTurnOperTapArray[4].gameObject.SetActive(false);
			}



			// An all-in offer with nothing to call hides item 2 again, overriding the choice made
			// above.
			if (iAllInVal > 0 && iCallValue == 0)
			{
				mTurnOperTapArray[2].gameObject.SetActive(false);
			}


            // When the most the player can put in, minus what is already in this turn, does not
            // exceed the call value, items 0, 4 and 5 are hidden. For example, iAllInMost 500,
            // iTurnJetton 300 and callValue 200 gives 200 ≤ 200, which leaves at most items 1, 2
            // and 3.
            if(noticeBet.iAllInMost-noticeBet.iTurnJetton<=noticeBet.callValue)
            {
                mTurnOperTapArray[0].gameObject.SetActive(false);
                mTurnOperTapArray[4].gameObject.SetActive(false);
                mTurnOperTapArray[5].gameObject.SetActive(false);
            }

            #region DOTween
            // Stops a running close slide so it can't pull the bar back down during this open
            // slide.
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(0.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                // The preselected choice is read and reset to 0 once, so it applies to this turn
                // only; 0 means none.
                int iIndex = RootForIxlaRio.GetInstance().GetPreSelectIndex();

                RootForIxlaRio.GetInstance().SetPreSelectIndex(0);

                // Maps the preselect value to an item. 1 taps item 3. 2 taps item 1 if shown, else
                // item 3. 3 taps item 1 only if shown. 4 taps item 4 when an all-in value exists,
                // else item 2 when there is a call, else item 1. 5 taps item 2 when there is a
                // call. 6 tries item 4, then item 2. Other values do nothing.
                if (iIndex > 0)
                {
                    if (iIndex == 1)
                    {
                        //fold
                        HandleTurnTapEvent(mTurnOperTapArray[3].gameObject, null);
                    }else if(iIndex == 2)
                    {
                        //check
                        //fold 
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                        else
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[3].gameObject, null);
                        }

                    }else if(iIndex == 3)
                    {
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                    }else if(iIndex == 4)
                    {
                        //allin
                        Debug.LogError("iAllInvaue:"+iAllInVal+":"+iCallValue);
                        if (iAllInVal>0 )
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[4].gameObject, null);
                        }else if(iCallValue>0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                        }else
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                    }else if(iIndex == 5)
                    {
                        if (iCallValue > 0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                        }
                    }else if(iIndex == 6)
                    {
                        if (iAllInVal > 0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[4].gameObject, null);
                        }
                        else if (iCallValue > 0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                        }
                    }
                    
                }
        
            });
            #endregion


        }
        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            // Slides the bar down to Y -110, replacing any running open or close slide, and clears
            // mCloseTween when the slide finishes.
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                mCloseTween = null;

            });
        }

        /// <summary>
        /// 立即关闭
        /// </summary>
        public void CloseImmediately()
        {
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
                mCloseTween = null;
            }
            mTurnRootImage.rectTransform.localPosition = new Vector3(mTurnRootImage.rectTransform.localPosition.x,-110.0f, mTurnRootImage.rectTransform.localPosition.z);
        }
        /// <summary>
        /// Slides the bar out in 0.2s, half the time Close takes, and then maps the tapped object's
        /// name to an action. Check sends 2 with amount 0, call sends 4 with the notice's call
        /// value, fold sends 1 and all-in sends 3, while bet or raise opens the confirm page. Any
        /// other name only hides the bar. This slide isn't stored in mCloseTween.
        /// </summary>
        public void PClose(string strName)
        {
            #region DOTween
            mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.2f).SetDelay(0.1f).SetEase(Ease.OutCubic).OnComplete(() =>
            {
                if (strName.Equals("CheckButton"))
                {
                    //check
                    LobbyManager.GetInstance().SendSendBet_Game5(2, 0);
                }
                else if (strName.Equals("CallButton"))
                {
                    //call
                    LobbyManager.GetInstance().SendSendBet_Game5(4, mNoticeBet.callValue);
                }
                else if (strName.Equals("FoldButton"))
                {
                    //fold
                    LobbyManager.GetInstance().SendSendBet_Game5(1, 0);
                }
                else if (strName.Equals("AllInButton"))
                {
                    //allin
                    LobbyManager.GetInstance().SendSendBet_Game5(3, 0);
                }
                else if (strName.Equals("BetButton") || strName.Equals("RaiseButton"))
                {
                    //bet/raise
                    OpenConfirmPage(strName,mNoticeBet);
                }
            });
            #endregion
        }

        /// <summary>
        /// Opens the confirm page.
        /// </summary>
        /// <param name="strDes">String diesc.</param>
        /// <param name="noticeBet">Notice bet.</param>
        private void OpenConfirmPage(string strDes, SC_SUBS_NOTICE_BET noticeBet)
        {
            // The confirm page is pushed first. Only if it was created does the code fill it with
            // the notice and send the server an empty CS_SUBS_OPEN_RAISE body as JSON with value
            // 11.
            GameObject go = UGUIHelper.Push(UGUIHelper.GetInstance().S_IXLARIO_CONFIRMPAGE);
            if (go != null)
            {
                Debug.LogError("send CS_SUBS_OPEN_RAISE");
                UIPointConfirmPage uiPConfirm = go.GetComponent<UIPointConfirmPage>();
                if (uiPConfirm != null)
                {
                    uiPConfirm.OpenConfirmPage(strDes, noticeBet);
                }
                //发送界面已经打开
                Debug.LogError("send CS_SUBS_OPEN_RAISE");
                CS_SUBS_OPEN_RAISE requestCBody = new CS_SUBS_OPEN_RAISE();
                string strMessage = JsonUtility.ToJson(requestCBody);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, RootForIxlaRio.GetInstance().mGameID, 11, strMessage);
            }
        }

		/// <summary>
		/// Handles the turn tap event.
		/// </summary>
		/// <param name="obj">Object.</param>
		/// <param name="eventData">Event data.</param>
		private void HandleTurnTapEvent(GameObject obj, PointerEventData eventData)
		{
            Debug.LogError("Handler:" + obj.name);
            if (mActionTaken)
            {
                return;
            }
            mActionTaken = true;
            UIPointTurnBarItem uiPTurnItem = obj.GetComponent<UIPointTurnBarItem>();
            if (uiPTurnItem != null)
            {
                // Plays the tapped item's animation when it has a UIPointTurnBarItem; PClose runs
                // either way.
                uiPTurnItem.PlayAnimation();
            }
            PClose(obj.name);
        }
	}

}
