/*
 * Manages a bar of pre-selected betting actions that slides up and down. Open chooses which
 * actions are offered for a given situation, rewrites a stored pre-selection that no longer fits,
 * refreshes visibility and highlights, then animates the bar up. Close and CloseImmediately move
 * it back down. Taps toggle an item and record its index in the RootForIxlaRio singleton, where 0
 * means nothing is pre-selected; ProcessSelect and UnSelectCallBtn adjust highlights from outside,
 * while each item keeps its own highlight state.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using TexaspokerProto;
using DominoProto;

namespace IxlaRio
{
    /// <summary>
    /// Bar of pre-selected actions; slot i of mUserBarItemArray must be the item for enPreSelection value
    /// i, since Open, ProcessSelect and the tap handler all index the array by that enum.
    /// </summary>
    public class UIPointUserBar : MonoBehaviour
    {
        /// <summary>
        /// Situation codes accepted by Open. Bet offers fold, check-and-fold, check and call-any;
        /// call offers fold, call-any and call; all-in offers fold and all-in. Any other value
        /// offers nothing and hides the first eight items.
        /// </summary>
        public const int TYPE_OPEN_BET      = 0;
        public const int TYPE_OPEN_CALL     = 1;
        public const int TYPE_OPEN_ALLIN    = 2;

    [SerializeField]
    private UIPointUserBarItem[] mUserBarItemArray;
    [SerializeField]
    private Image mRootImage;

    // Private
    private Tween mCloseTween = null;

    void Start()
    {

    }

    void OnDestroy()
    {
        mUserBarItemArray  = null;
        mRootImage         = null;
    }

    /// <summary>
    /// Tap handlers are attached through EventTriggerListener here and detached in OnDisable, so
    /// the subscription count stays balanced across enable cycles.
    /// </summary>
    void OnEnable()
    {
        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick += HandleTurnTapEvent;
            }
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                EventTriggerListener.Get(mUserBarItemArray[i].gameObject).onClick -= HandleTurnTapEvent;
            }
        }
    }

    /// <summary>
    /// Only sets highlights: every item is cleared, then the selectRes slot is highlighted when
    /// selectRes is above 0. The stored pre-select index in RootForIxlaRio is not changed, and
    /// selectRes must be a valid array index.
    /// </summary>
    public void ProcessSelect(SC_SUBS_PRE_SELECTION preSelection)
    {
        // 处理UI选择效果
        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                mUserBarItemArray[i].UnSelcet();
            }
        }

        int iValue = preSelection.selectRes;
        if (iValue > 0)
        {
            mUserBarItemArray[iValue].Selcet();
        }
    }

    public void Open(int iType)
    {
        // Read once before the switch, so every remapping test below compares against the original
        // choice and one rewrite cannot trigger another.
        int iCurSelect = RootForIxlaRio.GetInstance().GetPreSelectIndex();
        // Eight slots, one per enPreSelection index; the display loop below reads mUserBarItemArray up to
        // index 7, so the array needs at least eight entries.
        bool[] bValidate = new bool[8];

        switch (iType)
        {
            case TYPE_OPEN_BET:
            {
                bValidate[(int)enPreSelection.enFold] = true;
                bValidate[(int)enPreSelection.enCheckAndFold] = true;
                bValidate[(int)enPreSelection.enCheck] = true;
                bValidate[(int)enPreSelection.enCallAny] = true;
                break;
            }
            // When facing a call, a stored check-and-fold becomes fold and a stored check is
            // cleared to 0, because check is not offered in this case.
            case TYPE_OPEN_CALL:
            {
                bValidate[(int)enPreSelection.enFold] = true;
                bValidate[(int)enPreSelection.enCallAny] = true;
                bValidate[(int)enPreSelection.enCall] = true;

                // 过渡变化
                if (iCurSelect == (int)enPreSelection.enCheckAndFold)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex((int)enPreSelection.enFold);
                }
                if (iCurSelect == (int)enPreSelection.enCheck)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex(0);
                }
                break;
            }
            // For all-in, check-and-fold becomes fold, call-any becomes all-in, and check or call
            // is cleared. Example: a stored call-any ends up with the all-in item highlighted
            // after Open(TYPE_OPEN_ALLIN).
            case TYPE_OPEN_ALLIN:
            {
                // 判断以前操作
                bValidate[(int)enPreSelection.enFold] = true;
                bValidate[(int)enPreSelection.enAllIn] = true;

                // 过渡变化
                if (iCurSelect == (int)enPreSelection.enCheckAndFold)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex((int)enPreSelection.enFold);
                }
                if (iCurSelect == (int)enPreSelection.enCheck)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex(0);
                }
                if (iCurSelect == (int)enPreSelection.enCallAny)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex((int)enPreSelection.enAllIn);
                }
                if (iCurSelect == (int)enPreSelection.enCall)
                {
                    RootForIxlaRio.GetInstance().SetPreSelectIndex(0);
                }
                break;
            }
            default: break;
        }

        // 处理UI选择效果
        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                mUserBarItemArray[i].UnSelcet();
            }
        }

        // 根据不同出现枚举进行显示
        for (int i = 0; i < bValidate.Length; ++i)
        {
            // Visibility follows bValidate for slots 0–7 only; items past index 7 keep their
            // current active state.
            if (mUserBarItemArray[i] != null)
            {
                if (bValidate[i] == true)
                {
                    mUserBarItemArray[i].gameObject.SetActive(true);
                }
                else
                {
                    mUserBarItemArray[i].gameObject.SetActive(false);
                }
            }
        }

        // 随后继续选中上一使用按钮
        if (RootForIxlaRio.GetInstance().GetPreSelectIndex() > 0)
        {
            // Highlights the stored choice after remapping. The index is read again instead of
            // using iCurSelect, so the rewritten value is used.
            mUserBarItemArray[RootForIxlaRio.GetInstance().GetPreSelectIndex()].Selcet();
        }

        // Any running slide is killed first, so Open after Close does not compete with the pending
        // downward move. The bar rises to local Y 0 over 0.4 s after a 0.1 s delay. Unlike Close,
        // completion does not clear mCloseTween, so the finished tween stays referenced until the
        // next Open or Close kills it.
        if (mCloseTween != null)
        {
            mCloseTween.Kill();
        }
        // 动画
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(0.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
        {

        });
    }

    public void Close()
    {
        if (mCloseTween != null)
        {
            mCloseTween.Kill();
        }
        // Slides down to local Y -110, the same resting height CloseImmediately jumps to.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110.0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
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
        // Keeps X and Z and sets only Y, with no animation.
        mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -110.0f, mRootImage.rectTransform.localPosition.z);
    }
    
    public void UnSelectCallBtn()
    {
        // Acts only when call is the stored pre-selection, clearing both the stored index and the
        // call highlight; any other choice is left alone.
        if (RootForIxlaRio.GetInstance().GetPreSelectIndex() == (int)enPreSelection.enCall)
        {
            RootForIxlaRio.GetInstance().SetPreSelectIndex(0);
            mUserBarItemArray[(int)enPreSelection.enCall].UnSelcet();
        }
    }

    private void HandleTurnTapEvent(GameObject obj, UnityEngine.EventSystems.PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLICK));

        UIPointUserBarItem curScript = obj.GetComponent<UIPointUserBarItem>();
        if (curScript != null)
        {
            curScript.PlayAnimation();
        }

        // 判断点击目标
        string strObjName = obj.name;
        // The tapped item is identified by its GameObject name, so renaming an item in the scene
        // breaks this mapping. A name not in this list leaves iIndex at 0.
        int iIndex = 0;
        if (strObjName.Equals("FoldButton"))
        {
            iIndex = (int)enPreSelection.enFold;
        }
        else if (strObjName.Equals("CheckFoldButton"))
        {
            iIndex = (int)enPreSelection.enCheckAndFold;
        }
        else if (strObjName.Equals("CheckButton"))
        {
            iIndex = (int)enPreSelection.enCheck;
        }
        else if (strObjName.Equals("CallAnyButton"))
        {
            iIndex = (int)enPreSelection.enCallAny;
        }
        else if (strObjName.Equals("CallButton"))
        {
            iIndex = (int)enPreSelection.enCall;
        }
        else if (strObjName.Equals("AllInButton"))
        {
            iIndex = (int)enPreSelection.enAllIn;
        }

        // 其他按钮复位
        for (int i = 1; i < mUserBarItemArray.Length; ++i)
        {
            // The loop starts at 1, so slot 0 is never cleared here; every other item except the
            // tapped one loses its highlight.
            if (i != iIndex )
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].UnSelcet();
                }
            }
        }

        // 点中按钮点击选中动画
        if (iIndex < mUserBarItemArray.Length)
        {
            // 若选中则变为取消状态
            if (mUserBarItemArray[iIndex].IsSelect())
            {
                // Tapping the highlighted item again clears it and stores 0; tapping an
                // unhighlighted one highlights it and stores its index. Example: tapping
                // CallButton twice ends with no pre-selection.
                Debug.Log("UnSelcet:" + iIndex);
                mUserBarItemArray[iIndex].UnSelcet();
                RootForIxlaRio.GetInstance().SetPreSelectIndex(0);
            }
            else
            {
                mUserBarItemArray[iIndex].Selcet();
                Debug.Log("Select:" + iIndex);
                RootForIxlaRio.GetInstance().SetPreSelectIndex(iIndex);
            }
        }
    }
}
}
