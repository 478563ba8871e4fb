/*
 * Drives the pre-selection action bar, whose items are addressed by index 1–6 with 0 meaning no
 * choice. Open shows the items allowed for a bet, call or all-in type and rewrites the
 * pre-selection stored on UIGame4Root to one that is still valid. It then highlights that choice
 * and slides the bar up; Close and CloseImmediately move it down to local y -110. Taps reach
 * HandleTurnTapEvent through EventTriggerListener, which maps the button name to an index and
 * toggles that item. It stores the index or 0 on UIGame4Root and mirrors it onto an optional
 * paired bar through ProcessSelect.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;
using ClientProto;


/**
 * 德州扑克动作栏
 */

public class UIGame4UserBar : MonoBehaviour
{
    /// <summary>
    /// Passed to Open to choose which items are visible.
    /// </summary>
    public const int TYPE_OPEN_BET = 0;         //下注
    public const int TYPE_OPEN_CALL = 1;        //跟注
    public const int TYPE_OPEN_ALLIN = 2;       //ALLIN

    /// <summary>
    /// Indexed by the numbers HandleTurnTapEvent assigns, from 1 for FoldButton to 6 for
    /// AllInButton; slots may be null, but the direct lookups by selected index do not skip nulls.
    /// </summary>
    [SerializeField] private UIGame4UserBarItem[] mUserBarItemArray; //动作
    [SerializeField] private Image mRootImage;                       //动画逻辑
    [SerializeField] private UIGame4UserBar mSyncAnotherUserBar;     //另一个同步的脚本

    /// <summary>
    /// Killed before each new slide so an open and a close never run at once.
    /// </summary>
    private Tween mCloseTween;

    // Use this for initialization
    void Start()
	{

    }

    void OnDestroy()
	{
        mUserBarItemArray = null;
        mRootImage = null;
	}

	void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable keeps one tap handler per item; null
        // slots are skipped.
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
    /// 改变选择
    /// </summary>
    public void ProcessSelect(TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection)
	{
        // Clears every item, then selects selectRes only when it is above 0; it does not write
        // UIGame4Root, which the caller has already done.
        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                mUserBarItemArray[i].UnSelcet();
            }
        }


        int iSelect = preSelection.selectRes;
        if (iSelect > 0)
        {
            mUserBarItemArray[iSelect].Selcet();
        }
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void Open(int iType)
    {
        // Read once for the coercion below; the highlight step re-reads UIGame4Root so it sees the
        // rewritten value.
        int index = UIGame4Root.GetInstance().GetPreSelectIndex();
        // The loop below indexes the item array by these eight flags, so the array needs at least
        // eight entries.
        bool[] isOpen = new bool[8]; 

        // A bet opening shows items 1 to 4 and keeps whatever pre-selection exists.
        if (iType == TYPE_OPEN_BET)   //下注
        {
            //可点击的区域
            isOpen[1] = true;   //弃牌
            isOpen[2] = true;   //过牌/弃牌
            isOpen[3] = true;   //过牌
            isOpen[4] = true;   //跟任意注
        }
        else if (iType == TYPE_OPEN_CALL)   //跟注
        {
            isOpen[1] = true;
            isOpen[4] = true;
            isOpen[5] = true;



            //跟注的弃牌和加注互斥
            if (index == 2)
            {
                // Items 2 and 3 are hidden for a call, so a stored 2 becomes 1 and a stored 3 is
                // cleared to 0.
                UIGame4Root.GetInstance().SetPreSelectIndex(1);
            }
            if (index == 3)
            {
                UIGame4Root.GetInstance().SetPreSelectIndex(0);
            }

        }
        else if (iType == TYPE_OPEN_ALLIN)
        {
            // Only items 1 and 6 stay visible: 2 becomes 1, 4 becomes 6, and 3 or 5 are cleared. A
            // stored CallAnyButton choice (4) is thus highlighted as AllInButton (6).
            isOpen[1] = true;
            isOpen[6] = true;

            //跟注的弃牌和加注互斥
            if (index == 2)
            {
                UIGame4Root.GetInstance().SetPreSelectIndex(1);
            }
            if (index == 3)
            {
                UIGame4Root.GetInstance().SetPreSelectIndex(0);
            }

            //allin 不能选择跟任意注，及过牌
            if (index == 4)
            {
                UIGame4Root.GetInstance().SetPreSelectIndex(6);
            }
            if (index == 5)
            {
                UIGame4Root.GetInstance().SetPreSelectIndex(0);
            }
        }

        

        for (int i = 0; i < mUserBarItemArray.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                //打开之前先把置为未选中
                mUserBarItemArray[i].UnSelcet();
            }
        }

        // Every slot from 0 to 7 is shown or hidden by its flag, so slot 0 and slot 7 are always
        // hidden.
        for (int i = 0; i < isOpen.Length; ++i)
        {
            if (mUserBarItemArray[i] != null)
            {
                if (isOpen[i])
                {
                    mUserBarItemArray[i].gameObject.SetActive(true);
                }
                else
                {
                    mUserBarItemArray[i].gameObject.SetActive(false);
                }
            }
        }

        //置顶选中的选项
        if (UIGame4Root.GetInstance().GetPreSelectIndex() > 0)
        {
            // All items were unselected just above, so only the stored choice is lit.
            mUserBarItemArray[UIGame4Root.GetInstance().GetPreSelectIndex()].Selcet();
        }

        if (mCloseTween != null)
        {
            mCloseTween.Kill();
        }
        // Slides to local y 0 over 0.4 s after a 0.1 s delay; unlike Close, the field keeps the
        // tween after it finishes.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(0, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuint).OnComplete(() =>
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
        // Clearing the field on completion lets the next Open or Close skip the kill.
        mCloseTween = mRootImage.rectTransform.DOLocalMoveY(-110, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuint).OnComplete(() =>
        {
            mCloseTween = null;
        });

    }


    /// <summary>
    /// 强制关闭
    /// </summary>
    public void CloseImmediately()
    {
        if(mCloseTween != null)
        {
            mCloseTween.Kill();
            mCloseTween = null;
        }

        // Keeps x and z and sets y straight to the closed position, with no tween left running.
        mRootImage.rectTransform.localPosition = new Vector3(mRootImage.rectTransform.localPosition.x, -110, mRootImage.rectTransform.localPosition.z);

    }

    void HandleTurnTapEvent(GameObject obj, PointerEventData eventData)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);

        UIGame4UserBarItem itemScript = obj.GetComponent<UIGame4UserBarItem>();
        if (itemScript != null)
        {
            itemScript.PlayAnimation();
        }

        //状态0：未选中 1：选中

        string name = obj.name;
        // An unrecognized name leaves 0, and both toggle branches then store 0 as the
        // pre-selection.
        int iIndex = 0;
        if (name.Equals("FoldButton"))
        {
            iIndex = 1;
        }
        else if (name.Equals("CheckFoldButton"))
        {
            iIndex = 2;
        }
        else if (name.Equals("CheckButton"))
        {
            iIndex = 3;
        }
        else if (name.Equals("CallAnyButton"))
        {
            iIndex = 4;
        }
        else if (name.Equals("CallButton"))
        {
            iIndex = 5;
        }
        else if(name.Equals("AllInButton"))
        {
            iIndex = 6;
        }

        // Starts at 1, so every other choice is cleared and at most one of items 1–6 stays
        // selected.
        for (int i = 1; i < mUserBarItemArray.Length; i++)
        {
            if (i != iIndex)
            {
                if (mUserBarItemArray[i] != null)
                {
                    mUserBarItemArray[i].UnSelcet();
                }

            }

        }

        if (iIndex < mUserBarItemArray.Length)
        {
            // Tapping a selected item clears it and stores 0; otherwise it is selected and its
            // index stored. Tapping CheckButton once stores 3 and mirrors 3, and a second tap
            // stores 0.
            if (mUserBarItemArray[iIndex].IsSelect())
            {
                Debug.Log("UnSelcet:" + iIndex);

                mUserBarItemArray[iIndex].UnSelcet();
                UIGame4Root.GetInstance().SetPreSelectIndex(0);


                if (mSyncAnotherUserBar != null)
                {
                    TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection = new TexaspokerProto.SC_SUBS_PRE_SELECTION();
                    preSelection.selectRes = 0;
                    mSyncAnotherUserBar.ProcessSelect(preSelection);
                }

            }
            else
            {
                mUserBarItemArray[iIndex].Selcet();
                Debug.Log("Select:" + iIndex);

                UIGame4Root.GetInstance().SetPreSelectIndex(iIndex);

                if (mSyncAnotherUserBar != null)
                {
                    TexaspokerProto.SC_SUBS_PRE_SELECTION preSelection = new TexaspokerProto.SC_SUBS_PRE_SELECTION();
                    preSelection.selectRes = iIndex;
                    mSyncAnotherUserBar.ProcessSelect(preSelection);
                }
                
            }
        }

    }

}
