/*
 * Drives the pre-selection bar: the player's advance choice is stored in UIGame5Root and shown by
 * highlighting one UIGame5UserBarItem. Open picks which slots are visible from the open type,
 * rewrites a stored choice that the new type cannot offer, restores the highlight and slides the
 * bar up. Close and CloseImmediately send the bar back to y -110. A tap maps the tapped object's
 * name to a slot index, toggles that slot and writes the result back to UIGame5Root, while
 * ProcessSelect only redraws the highlight from a server result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TexaspokerProto;
using DominoProto;
using ClientProto;
using UnityEngine.EventSystems;

namespace Game5
{
    /// <summary>
    /// Pre-selection bar for the player's next action; each slot of mUserBarItemArray is indexed by
    /// an enPreSelection value, so slot order in the inspector must match that enum.
    /// </summary>
    public class UIGame5UserBar : MonoBehaviour
    {
        // class const
        public const int TYPE_OPEN_BET = 0;
        public const int TYPE_OPEN_CALL = 1;
        public const int TYPE_OPEN_ALLIN = 2;

        [SerializeField]
        private UIGame5UserBarItem[] mUserBarItemArray;
        [SerializeField]
        private Image mRootImage;

        /// <summary>
        /// Holds the running slide tween of Open or Close; Open, Close and CloseImmediately each
        /// kill it first, so two moves do not drive the bar at once.
        /// </summary>
        private Tween mCloseTween = null;

        // Use this for initialization
        private void Start()
        {

        }

        private void OnDestroy()
        {
            mUserBarItemArray = null;
            mRootImage = null;
        }

        /// <summary>
        /// The handler is subscribed here and unsubscribed in OnDisable, so each enable adds one
        /// tap handler per item; null slots are skipped in both loops.
        /// </summary>
        private void OnEnable()
        {
            // 监听按钮事件
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick += this.HandleTurnTapEvent;
                }
            }
        }

        private void OnDisable()
        {
            // 取消监听按钮事件
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick -= this.HandleTurnTapEvent;
                }
            }
        }


        /// <summary>
        /// 设置预选返回
        /// </summary>
        public void ProcessSelect(SC_SUBS_PRE_SELECTION preSelection)
        {
            // 未选中
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].UnSelcet();
                }
            }

            // 选中
            int selectIndex = preSelection.selectRes;
            // Only values above 0 get a highlight; unlike a tap, this does not change the choice
            // stored in UIGame5Root.
            if (selectIndex > 0)
            {
                mUserBarItemArray[selectIndex].Selcet();
            }
        }

        /// <summary>
        /// 打开
        /// 先隐藏不需要项
        /// 再打开
        /// </summary>
        public void Open(int iType)
        {
            // The stored choice is read once, before any rewrite, so every check below tests the
            // original value and one rewrite cannot trigger a later check.
            int iSaveBtnStatus = UIGame5Root.GetInstance().GetPreSelectIndex();
            // One visibility flag per slot index. The display loop below reads mUserBarItemArray
            // at each of these 8 indexes, so the array needs at least 8 slots. An iType other than
            // the three constants leaves every flag false and hides all slots.
            bool[] pBtnShowStatus = new bool[8];

            // 先隐藏
            if (iType == TYPE_OPEN_BET)
            {
                pBtnShowStatus[(int)enPreSelection.enCheck] = true;
                pBtnShowStatus[(int)enPreSelection.enFold] = true;
                pBtnShowStatus[(int)enPreSelection.enCheckAndFold] = true;
                pBtnShowStatus[(int)enPreSelection.enCallAny] = true;
            }
            else if (iType == TYPE_OPEN_CALL)
            {
                // A call round offers no check, so a stored check-and-fold becomes fold and a
                // stored check is cleared.
                pBtnShowStatus[(int)enPreSelection.enFold] = true;
                pBtnShowStatus[(int)enPreSelection.enCallAny] = true;
                pBtnShowStatus[(int)enPreSelection.enCall] = true;
                if (iSaveBtnStatus == (int)enPreSelection.enCheckAndFold)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enFold);
                }
                if (iSaveBtnStatus == (int)enPreSelection.enCheck)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enSelectNull);
                }
            }
            else if (iType == TYPE_OPEN_ALLIN)
            {
                // Only fold and all-in are offered. A stored call-any becomes all-in, so a player
                // who pre-chose call-any sees all-in highlighted; check and call are cleared, and
                // check-and-fold becomes fold.
                pBtnShowStatus[(int)enPreSelection.enFold] = true;
                pBtnShowStatus[(int)enPreSelection.enAllIn] = true;
                if (iSaveBtnStatus == (int)enPreSelection.enCheckAndFold)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enFold);
                }
                if (iSaveBtnStatus == (int)enPreSelection.enCheck)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enSelectNull);
                }
                if (iSaveBtnStatus == (int)enPreSelection.enCallAny)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enAllIn);
                }
                if (iSaveBtnStatus == (int)enPreSelection.enCall)
                {
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enSelectNull);
                }
            }

            // 未选中
            for (int i = 0; i < mUserBarItemArray.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].UnSelcet();
                }
            }

            // 先隐藏不要需显示项
            for (int i = 0; i < pBtnShowStatus.Length; i++)
            {
                if (mUserBarItemArray[i] != null)
                {
                    if (pBtnShowStatus[i])
                    {
                        mUserBarItemArray[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        mUserBarItemArray[i].gameObject.SetActive(false);
                    }
                }
            }

            // The index is read again after the rewrites above, so the highlight follows the
            // adjusted choice.
            if (UIGame5Root.GetInstance().GetPreSelectIndex() > 0)
            {
                mUserBarItemArray[UIGame5Root.GetInstance().GetPreSelectIndex()].Selcet();
            }

            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            // Slides the bar to local y 0 over 0.4 s, after a 0.1 s delay, with an OutBack ease.
            mCloseTween = mRootImage.rectTransform.DOLocalMoveY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(() =>
            {
            });
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
            }
            // Slides the bar to y -110 with the same timing and ease as Open, and clears
            // mCloseTween when the move finishes.
            mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110, 0.4f).SetDelay(0.1f).SetEase(Ease.OutBack).OnComplete(() =>
            {
                mCloseTween = null;
            });
        }

        public void CloseImmediately()
        {
            if (mCloseTween != null)
            {
                mCloseTween.Kill();
                mCloseTween = null;
            }
            // Jumps straight to the closed y used by Close, keeping x and z unchanged.
            mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -1 * 110, mRootImage.rectTransform.localPosition.z);
        }

        /// <summary>
        /// 玩家叫牌提示后，不操作
        /// </summary>
        public void UnSelectCallBtn()
        {
            // Drops only a pending call pre-selection; any other stored choice is kept.
            if (UIGame5Root.GetInstance().GetPreSelectIndex() == (int)enPreSelection.enCall)
            {
                UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enSelectNull);
                mUserBarItemArray[(int)enPreSelection.enCall].UnSelcet();
            }
        }

        /// <summary>
        /// 处理点击
        /// </summary>
        private void HandleTurnTapEvent(GameObject obj, PointerEventData eventData)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));
            UIGame5UserBarItem tempBar = obj.GetComponent<UIGame5UserBarItem>();
            if (tempBar != null)
            {
                tempBar.PlayAnimation();
            }

            // The slot is chosen by the tapped object's name, so the scene object names must match
            // these strings exactly; an unknown name keeps enSelectNull.
            string tempName = obj.name;

            int index = (int)enPreSelection.enSelectNull;
            if (tempName.Equals("FoldButton"))
            {
                index = (int)enPreSelection.enFold;
            }
            else if (tempName.Equals("CheckFoldButton"))
            {
                index = (int)enPreSelection.enCheckAndFold;
            }
            else if (tempName.Equals("CheckButton"))
            {
                index = (int)enPreSelection.enCheck;
            }
            else if (tempName.Equals("CallAnyButton"))
            {
                index = (int)enPreSelection.enCallAny;
            }
            else if (tempName.Equals("CallButton"))
            {
                index = (int)enPreSelection.enCall;
            }
            else if (tempName.Equals("AllInButton"))
            {
                index = (int)enPreSelection.enAllIn;
            }

            // Every other slot from enFold upward loses its highlight, so among those slots only
            // the tapped one can stay highlighted.
            for (int i = (int)enPreSelection.enFold; i < mUserBarItemArray.Length; i++)
            {
                if (i != index && mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].UnSelcet();
                }
            }

            // Tapping the highlighted slot again clears both its highlight and the stored choice;
            // tapping any other slot highlights it and stores its index. For example, a second tap
            // on CallButton leaves nothing selected.
            if (index < mUserBarItemArray.Length)
            {
                if (mUserBarItemArray[index].IsSelect())
                {
                    Debug.Log("UnSelcet:" + index);
                    mUserBarItemArray[index].UnSelcet();
                    UIGame5Root.GetInstance().SetPreSelectIndex((int)enPreSelection.enSelectNull);
                }
                else
                {
                    mUserBarItemArray[index].Selcet();
                    Debug.Log("Select:" + index);
                    UIGame5Root.GetInstance().SetPreSelectIndex(index);
                }
            }
        }
    }
}
