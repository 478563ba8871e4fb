/*
 * Runs the player's action bar for one betting turn. Open stores the server's bet notice, chooses
 * which of the six slots in mTurnOperTapArray to show, slides the bar up, and on arrival replays
 * any pre-selected action stored in UIGame4Root. Every tap, real or replayed, goes through
 * HandleTurnTapEvent, which accepts only the first tap after each Open. PClose then slides the bar
 * down and, on completion, either sends the bet message matching the button's GameObject name or
 * opens the confirm page. mCloseTween holds the slide started by Open or Close so a new one can
 * kill it.
 */
using UnityEngine;
using ClientProto;
using TexaspokerProto;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UIGame4TurnBar : MonoBehaviour
{
    [SerializeField]
    private Image mTurnRootImage;

    [SerializeField]
    private UIGame4TurnBarItem[] mTurnOperTapArray;

    private Tween mCloseTween;

    /// <summary>
    /// Set by the first tap after each Open and cleared only by Open, so a double tap or a replayed
    /// pre-selection cannot act twice in one turn.
    /// </summary>
    private bool mActionTaken = false;

    /// <summary>
    /// Kept so that PClose can send the call amount, and pass the notice to the confirm page, after
    /// the tap.
    /// </summary>
    private SC_SUBS_NOTICE_BET mNoticeBet;

    private long mTurnBet;

    private long mMyJetton;

    void Start()
    {
    }

    private void OnDestroy()
    {
        mTurnRootImage = null;

        mTurnOperTapArray = null;
    }

    void OnEnable()
    {
        for (int i = 0; i < mTurnOperTapArray.Length; i++)
        {
            // Handlers are added on enable and removed on disable, so showing and hiding the bar
            // repeatedly never runs a tap twice.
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

    public void Open(SC_SUBS_NOTICE_BET noticeBet, long iTurnBet, long iMyJetton)
    {
        mNoticeBet = noticeBet;

        mActionTaken = false;

        mTurnBet = iTurnBet;

        mMyJetton = iMyJetton;

        bool bCheck = noticeBet.bShowCheck;
        bool bBet = noticeBet.bShowBet;
        long iCallValue = noticeBet.callValue;
        long iAllInVal = noticeBet.iAllInVal;

        // Slot 3 is shown on every turn. Slots 0, 1, 2, 4 and 5 depend on the notice values below,
        // and later tests can hide a slot that an earlier test showed.
        mTurnOperTapArray[3].gameObject.SetActive(true);

        if (bCheck)
        {
            mTurnOperTapArray[1].gameObject.SetActive(true);
        }
        else
        {
            mTurnOperTapArray[1].gameObject.SetActive(false);
        }

        // Slot 2 shows only when checking is not offered and there is an amount to call, and it
        // takes the call amount as its value.
        if (!bCheck && iCallValue > 0)
        {
            mTurnOperTapArray[2].gameObject.SetActive(true);
            mTurnOperTapArray[2].SetValue(iCallValue);
        }
        else
        {
            mTurnOperTapArray[2].gameObject.SetActive(false);
        }

        if (bBet)
        {
            mTurnOperTapArray[0].gameObject.SetActive(true);
        }
        else
        {
            mTurnOperTapArray[0].gameObject.SetActive(false);
        }

        // Slot 5 shows only when betting is not offered and the all-in value is 0. Slot 4 shows,
        // with its amount, whenever the all-in value is positive.
        if (!bBet && iAllInVal == 0)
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

        // With an all-in value and nothing to call, slot 2 is hidden even if the earlier test
        // showed it.
        if (iAllInVal > 0 && iCallValue == 0)
        {
            mTurnOperTapArray[2].gameObject.SetActive(false);
        }

        // If the room under iAllInMost after this turn's chips is no more than the call, slots 0,
        // 4 and 5 are all hidden. For example, 1000 − 600 = 400 with a call of 400 hides them.
        if (noticeBet.iAllInMost - noticeBet.iTurnJetton <= noticeBet.callValue)
        {
             mTurnOperTapArray[0].gameObject.SetActive(false);
              mTurnOperTapArray[4].gameObject.SetActive(false);
               mTurnOperTapArray[5].gameObject.SetActive(false);
        }

        // The previous slide is killed first so that an unfinished close does not fight this open.
        if (mCloseTween != null)
        {
            mCloseTween.Kill(false);
        }
        mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            // The stored pre-selection is read and reset to 0 before acting, so it is used at most
            // once. Index 1 taps slot 3. Index 2 taps slot 1 if it is visible, otherwise slot 3.
            // Index 3 taps slot 1 only if it is visible. Index 4 tries slot 4, then 2, then 1.
            // Index 5 taps slot 2 when there is a call. Index 6 tries slot 4, then slot 2.
            int iPreIndex = UIGame4Root.GetInstance().GetPreSelectIndex();

            UIGame4Root.GetInstance().SetPreSelectIndex(0);

            if (iPreIndex > 0)
            {
                if (iPreIndex == 1)
                {
                    // Null event data is passed because HandleTurnTapEvent uses only the
                    // GameObject.
                    HandleTurnTapEvent(mTurnOperTapArray[3].gameObject, null);
                }
                else if (iPreIndex == 2)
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
                else if (iPreIndex == 3)
                {
                    if (mTurnOperTapArray[1].gameObject.activeSelf)
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                    }
                }
                else if (iPreIndex == 4)
                {
                    Debug.LogError("iAllInvaue:"+iAllInVal+":"+iCallValue);
                    if (iAllInVal > 0)
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[4].gameObject, null);
                    }
                    else if (iCallValue > 0)
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                    }
                    else
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[1].gameObject, null);
                    }
                }
                else if (iPreIndex == 5)
                {
                    if (iCallValue > 0)
                    {
                        HandleTurnTapEvent(mTurnOperTapArray[2].gameObject, null);
                    }
                }
                else if (iPreIndex == 6)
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

    public void Close()
    {
        if (mCloseTween != null)
        {
            mCloseTween.Kill(false);
        }
        mCloseTween = mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            mCloseTween = null;
        });
    }

    /// <summary>
    /// Unlike Close, this skips the tween and jumps straight to the hidden Y of −110, clearing
    /// mCloseTween.
    /// </summary>
    public void CloseImmediately()
    {
        if (mCloseTween != null)
        {
            mCloseTween.Kill(false);
            mCloseTween = null;
        }

        // Only Y changes, and X and Z keep their current values.
        mTurnRootImage.rectTransform.localPosition = new Vector3(mTurnRootImage.rectTransform.localPosition.x, -110f, mTurnRootImage.rectTransform.localPosition.z);
    }

    /// <summary>
    /// The button's GameObject name selects the action, so renaming a button in the scene changes
    /// what is sent. A name that matches nothing sends nothing.
    /// </summary>
    public void PClose(string strName)
    {
        mTurnRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.2f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(delegate
        {
            if (strName.Equals("CheckButton"))
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4(2, 0);
            }
            else if (strName.Equals("CallButton"))
            {
                // Only the call path sends an amount, read from the stored notice. The other
                // direct actions send 0.
                LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4(4, mNoticeBet.callValue);
            }
            else if (strName.Equals("FoldButton"))
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4(1, 0);
            }
            else if (strName.Equals("AllInButton"))
            {
                LMMonoSingleton<LobbyManager>.GetInstance().SendSendBet_Game4(3, 0);
            }
            else if (strName.Equals("BetButton") || strName.Equals("RaiseButton"))
            {
                // Bet and raise send no bet here and open the confirm page instead.
                OpenConfirmPage(strName, mNoticeBet);
            }
        });
    }

    private void OpenConfirmPage(string strDes, SC_SUBS_NOTICE_BET noticeBet)
    {
        GameObject confirmPage = UGUITools.Push(UGUITools.S_GAMECONFIRMPAGE, false);
        
        if (confirmPage != null)
        {
            Debug.LogError("send CS_SUBS_OPEN_RAISE");
            UIGame4ConfirmPage confirmComponent = confirmPage.GetComponent<UIGame4ConfirmPage>();
            if (confirmComponent != null)
            {
                confirmComponent.OpenConfirmPage(strDes, noticeBet);
            }

            Debug.LogError("send CS_SUBS_OPEN_RAISE");
            // Once the confirm page exists, an empty CS_SUBS_OPEN_RAISE is serialized with
            // JsonUtility and sent as a game message for game "4". Nothing is sent if Push
            // returned null.
            CS_SUBS_OPEN_RAISE svrMessageOrg = new CS_SUBS_OPEN_RAISE();
            string svrMessage = JsonUtility.ToJson(svrMessageOrg);
            UGUITools.SendGameMessageReq(ClientProto.command.CMD_GAME_MESSAGE, "4", 11, svrMessage);
        }
    }

    private void HandleTurnTapEvent(GameObject obj, PointerEventData eventData)
    {
        Debug.LogError("Handler:"+obj.name);
        if (mActionTaken)
        {
            return;
        }
        mActionTaken = true;

        // The press animation plays only if the tapped object has a UIGame4TurnBarItem. PClose
        // always gets the object's name.
        UIGame4TurnBarItem item = obj.GetComponent<UIGame4TurnBarItem>();
        
        if (item != null)
        {
            item.PlayAnimation();
        }

        this.PClose(obj.name);
    }

}
