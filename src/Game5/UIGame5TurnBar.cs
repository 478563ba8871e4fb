/*
 * Drives the betting action bar for a turn. Open decides which buttons are visible from the bet
 * notice and slides the bar in. When the slide finishes, it takes the action index preselected in
 * UIGame5Root and taps the matching button for the player. Every tap goes through
 * HandleTurnTapEvent, which lets only the first tap after each Open through and then calls PClose.
 * PClose slides the bar out and then either sends a bet code chosen by the button's GameObject
 * name or opens the confirm page. mCloseTween holds the current slide in or out so the next one
 * can cancel it.
 */
using TexaspokerProto;
using DominoProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
namespace Game5
{
    public class UIGame5TurnBar : MonoBehaviour
    {
        [SerializeField]
        private Image mTurnRootImage;

        [SerializeField]
        private UIGame5TurnBarItem[] mTurnOperTapArray;
        /// <summary>
        /// Kept so PClose can send callValue and hand the notice to the confirm page.
        /// </summary>
        private SC_SUBS_NOTICE_BET mNoticeBet;
        private long mTurnBet;//每次跟注的金额
        private long mMyJetton;//我身上的筹码

        /// <summary>
        /// The slide started by Open or Close; killing it also skips its OnComplete.
        /// </summary>
        private Tween mCloseTween = null;
        /// <summary>
        /// Reset by Open and set on the first tap, so double taps or a preselect plus a tap send
        /// only one action.
        /// </summary>
        private bool mActionTaken = false;
        void Start()
        {
        }

        void OnDestroy()
        {
            mTurnRootImage = null;
            mTurnOperTapArray = null;
        }

        /// <summary>
        /// Subscribed on enable and removed on disable, so the handler is never attached twice.
        /// </summary>
        void OnEnable()
        {
            for (int i = 0; i < mTurnOperTapArray.Length; i++)
            {
                EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick += HandleTurnTapEvent;
            }
        }

        void OnDisable()
        {
            for (int i = 0; i < mTurnOperTapArray.Length; i++)
            {
                EventTriggerListener.Get(mTurnOperTapArray[i].gameObject).onClick -= HandleTurnTapEvent;
            }
        }
        /// <summary>
        /// 有下注
        /// </summary>
        public void Open(SC_SUBS_NOTICE_BET noticeBet, long iTurnBet, long iMyJetton)
        {
            mNoticeBet = noticeBet;
            mActionTaken = false;
            mTurnBet = iTurnBet;
            mMyJetton = iMyJetton;
            bool bShowCheck = noticeBet.bShowCheck;//是否有过牌
            bool bShowBet = noticeBet.bShowBet;//是否有加注
            long iCallValue = noticeBet.callValue;
            long iAllInVal = noticeBet.iAllInVal;//是否有ALLIN的值
                                           //弃牌是肯定有的
            mTurnOperTapArray[3].gameObject.SetActive(true);
            if (bShowCheck)
            {
                mTurnOperTapArray[1].gameObject.SetActive(true);
            }
            else
            {
                mTurnOperTapArray[1].gameObject.SetActive(false);
            }
            // Index 2 is shown with the call amount only when check is not offered and the amount
            // is positive.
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
            // Index 5 is shown only when the bet option is off and iAllInVal is 0.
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

            if (iAllInVal > 0 && iCallValue == 0)
            {
                mTurnOperTapArray[2].gameObject.SetActive(false);
            }
            // If the headroom iAllInMost minus iTurnJetton is no more than callValue, indices 0, 4
            // and 5 are hidden. Example: 500 - 300 = 200, and 200 ≤ 200, so they are hidden.
            if (noticeBet.iAllInMost - noticeBet.iTurnJetton <= noticeBet.callValue)
            {
                mTurnOperTapArray[0].gameObject.SetActive(false);
                mTurnOperTapArray[4].gameObject.SetActive(false);
                mTurnOperTapArray[5].gameObject.SetActive(false);
            }
            // The previous slide is killed so its OnComplete cannot fire after this Open.
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            // Slides to local y 0 after a 0.1 s delay, and only then applies the preselect.
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                // The preselect is read and then cleared to 0, so it applies to one turn only.
                int id= UIGame5Root.GetInstance().GetPreSelectIndex();
                UIGame5Root.GetInstance().SetPreSelectIndex(0);
                // Indices: 1 taps 3; 2 taps 1 if visible, else 3; 3 taps 1 only if visible; 4 taps
                // 4, else 2, else 1; 5 taps 2 if there is a call value; 6 taps 4, else 2. Cases 4
                // to 6 test the captured iAllInVal and iCallValue, not button visibility.
                if (id > 0)
                {
                    if (id == 1)
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[3].gameObject, null);
                    }
                    else if (id == 2)
                    {
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                        else
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[3].gameObject, null);
                        }
                    }
                    else if(id == 3)
                    {
                        if (mTurnOperTapArray[1].gameObject.activeSelf)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                    }
                    else if (id == 4)
                    {
                        Debug.LogError("iAllInvaue:"+ iAllInVal+":"+ iCallValue);
                        if (iAllInVal>0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[4].gameObject, null);
                        }
                        else if(iCallValue>0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                        }
                        else
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                        }
                    }
                    else if (id == 5)
                    {
                        if (iCallValue > 0)
                        {
                            HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                        }
                    }
                    else if (id == 6)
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
        }
        /// <summary>
        /// Slides the bar to y -110 and clears mCloseTween once it arrives.
        /// </summary>
        public void Close()
        {
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(-110, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                mCloseTween = null;
            });
        }
        /// <summary>
        /// 立即关闭操作条
        /// </summary>
        public void CloseImmediately()
        {
            // Killed without completing, so the pending OnComplete does not run before the bar is
            // placed at y -110 directly.
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
                mCloseTween = null;
            }
            mTurnRootImage.rectTransform.localPosition = new Vector3(mTurnRootImage.rectTransform.localPosition.x, -110, mTurnRootImage.rectTransform.localPosition.z);
        }
        /// <summary>
        /// 操作操作条每个子物体的Close动作
        /// </summary>
        /// <param name="strName"></param>
        public void PClose(string strName)
        {
            // This 0.2 s slide is not stored in mCloseTween. After it, Check sends code 2, Call
            // sends 4 with callValue, Fold sends 1 and AllIn sends 3. Bet and Raise open the
            // confirm page, and any other name does nothing.
            mTurnRootImage.rectTransform.DOLocalMoveY(-110, 0.2f).SetDelay(0.1f).SetEase(Ease.OutQuart).OnComplete(() =>
            {
                if (strName.Equals("CheckButton"))
                {
                    LobbyManager lobbyManager = LMMonoSingleton<LobbyManager>.GetInstance();
                    lobbyManager.SendSendBet_Game5(2, 0);
                }
                else if (strName.Equals("CallButton"))
                {
                    LobbyManager lobbyManager = LMMonoSingleton<LobbyManager>.GetInstance();
                    lobbyManager.SendSendBet_Game5(4, mNoticeBet.callValue);
                }
                else if (strName.Equals("FoldButton"))
                {
                    LobbyManager lobbyManager = LMMonoSingleton<LobbyManager>.GetInstance();
                    lobbyManager.SendSendBet_Game5(1, 0);
                }
                else if (strName.Equals("AllInButton"))
                {
                    LobbyManager lobbyManager = LMMonoSingleton<LobbyManager>.GetInstance();
                    lobbyManager.SendSendBet_Game5(3, 0);
                }
                else if (strName.Equals("BetButton") || strName.Equals("RaiseButton"))
                {
                    OpenConfirmPage(strName, mNoticeBet);
                }
            });
        }
        /// <summary>
        /// Pushes the confirm page and, if it was created, gives it the name and notice, then sends
        /// an empty CS_SUBS_OPEN_RAISE as JSON. If the push returns null, nothing is sent.
        /// </summary>
        void OpenConfirmPage(string strDes, SC_SUBS_NOTICE_BET noticeBet)
        {
            GameObject go = UGUITools.Push(UGUITools.S_GAME5_CONFIRMPAGE, false);
            if (go != null)
            {
                Debug.LogError("send CS_SUBS_OPEN_RAISE");
                UIGame5ConfirmPage confirmPage = go.GetComponent<UIGame5ConfirmPage>();
                if (confirmPage != null)
                {
                    confirmPage.OpenConfirmPage(strDes, noticeBet);
                }
                Debug.LogError("send CS_SUBS_OPEN_RAISE");
                CS_SUBS_OPEN_RAISE game5Message = new CS_SUBS_OPEN_RAISE();
                string json = JsonUtility.ToJson(game5Message);
                UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, UIGame5Root.GetInstance().mGameID, (int)DominoProto.command.SUBS_OPEN_RAISE, json);
            }
        }

        /// <summary>
        /// Called for user taps and by Open's preselect with null eventData, which is never read.
        /// obj.name must match one of PClose's names for an action to be sent.
        /// </summary>
        void HandleTurnTapEvent(GameObject obj, PointerEventData eventData)
        {
            Debug.LogError("Handler:" + obj.name);
            if (mActionTaken)
            {
                return;
            }
            mActionTaken = true;
            UIGame5TurnBarItem item = obj.GetComponent<UIGame5TurnBarItem>();
            if (item != null)
            {
                item.PlayAnimation();
            }
            PClose(obj.name);
        }
    }
}
