/*
 * Drives one seat's bet display at a card table: a chip box image that scales in on the Y axis,
 * one status icon per enChipType taken from mTypeArray, a thousands-separated amount text, and
 * flying chip sprites moved with DOTween between the seat and a table chip position.
 * OpenChipsAnimation records the bet, stops running tweens, then either sets the box at once or
 * flies chips out first, after which ChangeChipsType shows the icon and UIGame5Root animates the
 * text. PlaySendChipToTableRootAnimation flies chips toward the table's last all-in chip text or
 * back from it, and CloseChips then collapses the box. Most entry points call StopTween first,
 * which kills every tracked tween so a new animation never overlaps an older one. Init captures
 * the flying chips' anchored start positions once, and later flights reset the chips to those
 * positions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Random = UnityEngine.Random;


namespace Game5
{
    public class UIGame5PlayerChip : MonoBehaviour
    {
        /// <summary>
        /// Status icons indexed by (int)enChipType; ChangeChipsType hides all of them and shows
        /// one, and StartUp shows index 3.
        /// </summary>
        [SerializeField]
        private GameObject[] mTypeArray;
        [SerializeField]
        private Text mValueText;
        [SerializeField]
        private Transform mTableChipRootTrans;

        [SerializeField]
        private Image mPlayerChipRootImage;

        /// <summary>
        /// Flying chip sprites; LetChipsFly gives the completion callback only to the last element
        /// of this array.
        /// </summary>
        [SerializeField]
        private GameObject[] mFlyingChips;

        /// <summary>
        /// Seat anchors for the five-seat and seven-seat layouts, read by InitLocalPostion.
        /// </summary>
        [SerializeField]
        private Transform chipsFivePosition;
        [SerializeField]
        private Transform chipsSevenPosition;

        [SerializeField]
        private Transform mChipsAniFather;

        [SerializeField]
        private UIGame5Root mGameRoot = null;

        private Tween chipTween;
        private enChipType mChipType;
        private long mChipCount;
        private int textInt = -1;

        /// <summary>
        /// Sizes mChipsOriginPostion, while Init writes one entry for each element of mFlyingChips.
        /// </summary>
        private const int mFlyingChipsCount = 3;

        /// <summary>
        /// 一次下注动画执行几个XX个换行
        /// </summary>
        [SerializeField]
        int mTweenCount = 0;
        /// <summary>
        /// Text colour per chip type, indexed like mTypeArray; entries 0, 2 and 4 are the same, 1
        /// and 5 are the same, and 3 differs from both.
        /// </summary>
        private Color[] mTypeColor = new Color[]{
        new Color(0.1137255f, 0.78039217f, 0.7411765f, 1f),
        new Color(0.98039216f, 0.7647059f, 0.1882353f, 1f),
        new Color(0.1137255f, 0.78039217f, 0.7411765f, 1f),
        new Color(1f, 0.2784314f, 0.2784314f, 1f),
        new Color(0.1137255f, 0.78039217f, 0.7411765f, 1f),
        new Color(0.98039216f, 0.7647059f, 0.1882353f, 1f),
    };
        /// <summary>
        /// Anchored start positions of the flying chips, filled by Init; an all-zero first entry
        /// means they have not been captured yet.
        /// </summary>
        private Vector3[] mChipsOriginPostion = new Vector3[mFlyingChipsCount];

        //当前轮投入的所有筹码
        [SerializeField]
        private long curTurnChips = 0;

        /// <summary>
        /// Every DOMove created by DoChipsFly is added here, so StopTween can kill all in-flight
        /// chips and clear the list.
        /// </summary>
        private List<Tweener> mTweeners = new List<Tweener>();

        /// <summary>
        /// World position of the chip box image, captured on the first
        /// PlaySendChipToTableRootAnimation call; StopTween moves the image back here after killing
        /// chipTween.
        /// </summary>
        private Vector3 mCachePos = Vector3.zero;

        /// <summary>
        /// 跟随筹码图标的文字tween
        /// </summary>
        private Tween mChipsImgTween;

        /// <summary>
        /// Moves the seat's chip box to the five-seat or seven-seat anchor and copies that anchor's
        /// pivot. A missing anchor hides the whole object; any other count logs an error and leaves
        /// the position as it was.
        /// </summary>
        public void InitLocalPostion(int curRoomCount)
        {
            gameObject.SetActive(true);
            switch (curRoomCount)
            {
                case 5:
                    if (chipsFivePosition == null)
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                    transform.position = chipsFivePosition.position;
                    this.GetComponent<RectTransform>().pivot = (chipsFivePosition as RectTransform).pivot;
                    break;
                case 7:
                    if (chipsSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                    transform.position = chipsSevenPosition.position;
                    this.GetComponent<RectTransform>().pivot = (chipsSevenPosition as RectTransform).pivot;
                    break;

                default:
                    Debug.LogError("error player postion count :" + curRoomCount);
                    break;
            }
        }

        void Start()
        {

        }

        void OnEnable()
        {
            // Each time the object is enabled the amount text restarts at "0".
            mValueText.text = "0";
        }

        void OnDestroy()
        {
            mTypeArray = null;

            mValueText = null;
            mTableChipRootTrans = null;
            mPlayerChipRootImage = null;

            chipTween = null;
            mFlyingChips = null;
            chipsFivePosition = null;
            chipsSevenPosition = null;
            mChipsOriginPostion = null;
            mTweeners = null;

            mGameRoot = null;

            mChipsAniFather = null;
        }



        /// <summary>
        /// 清理Image筹码值以及换行
        /// </summary>
        public void ClearChips()
        {
            // The scale tween is killed without completing, and the image's Y scale is set to 0 so
            // the box stays hidden until ChangeChipsType scales it back in.
            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill(false);

            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1.0f, 0f, 1.0f);
        }
        public void Init(bool isResetChips = true)
        {
            // Tweens are stopped first so that a flight or scale finishing later cannot overwrite
            // the reset state set below.
            StopTween();

            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }

            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1.0f, 0f, 1.0f);
            // An alpha of 1/255 keeps the image almost invisible; ChangeChipsType raises it to 1
            // for nonzero amounts.
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";

            curTurnChips = 0;

            // Positions are captured only while the first origin is still zero and isResetChips is
            // true. PlaySendChipToTableRootAnimation passes false, so chip positions left over
            // from a flight are never recorded as origins.
            if (mChipsOriginPostion[0] == new Vector3(0f, 0f, 0f) && isResetChips)
            {
                if (mChipsAniFather == null)
                {
                    mChipsAniFather = transform.root.Find("Canvas/PlayerRoot/ChipAniFather");
                }
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    if (mFlyingChips[i]!=null)
                    {
                        mChipsOriginPostion[i] = (mFlyingChips[i].transform as RectTransform).anchoredPosition;
                        // Each flying chip takes the name of this object's grandparent.
                        mFlyingChips[i].transform.name = transform.parent.parent.name;
                    }

                }
            }
        }

        public void StartUp()
        {
            // An active value text is read as "this seat has chips"; in that case the icons are
            // reset, the box is collapsed, and the type-3 icon is shown with its colour.
            var ass_kind = mValueText.gameObject.activeSelf;//是有筹码
            Debug.LogError("StartUp:" + ass_kind);
            if (ass_kind)
            {
                for (int i = 0; i < mTypeArray.Length; i++)
                {
                    mTypeArray[i].gameObject.SetActive(false);
                }

                mPlayerChipRootImage.transform.localScale = new Vector3(1.0f, 0f, 1.0f);
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);

                mTypeArray[3].gameObject.SetActive(true);
                mValueText.color = mTypeColor[3];
            }
        }
        //设置玩家状态（跟注 弃牌）等
        public void SetStatus(enChipType type)
        {
            // Adds the icon for this type without hiding the others, and shows the box at full
            // height with its image component disabled.
            mTypeArray[(int)type].gameObject.SetActive(true);
            mPlayerChipRootImage.transform.localScale = new Vector3(1.0f, 1f, 1.0f);
            mPlayerChipRootImage.enabled = false;


        }

        //播放筹码动画
        public void OpenChipsAnimation(enChipType type, long iChips, bool isImmediately = false)
        {
            // Type and amount are kept for PlaySendChipToTableRootAnimation, which uses them as
            // its default chip amount and to decide whether to skip the flight.
            this.mChipType = type;
            this.mChipCount = iChips;

            // The running total grows before StopTween, so an interrupted earlier bet still counts
            // toward curTurnChips.
            curTurnChips += iChips;
            StopTween();
            // There are three paths: an immediate set; a chip flight for a nonzero bet that is
            // neither FOLD nor CHECK; and a direct text set for everything else.
            if (isImmediately)
            {
                mValueText.text = MoneyConvert.GetThousandsSeparator(iChips);
                UpdateHeadChipLength();
                ChangeChipsType(type, iChips, true);
            }
            else if (mChipType != enChipType.FOLD && mChipType != enChipType.CHECK && iChips != 0)
            {
                // With isChipToOrigin true, each chip is reset to its captured origin and flies to
                // this object's position. The callback runs once, when the last chip lands: the
                // box scales in, then UIGame5Root animates the text and resizes it through
                // UpdateHeadChipLength.
                LetChipsFly(this.transform.position, false, iChips, () =>
                {
                    ChangeChipsType(type, iChips);
                    UIGame5Root.GetInstance().ChangeTextCount(iChips, mValueText, false, true, UpdateHeadChipLength);
                }, true);
            }
            else//fold chanck
            {
                mValueText.text = MoneyConvert.GetThousandsSeparator(iChips);
                UpdateHeadChipLength();
                ChangeChipsType(type, iChips);
            }


        }

        //更换筹码动画
        private void ChangeChipsType(enChipType type, long iChips, bool isImmediately = false)
        {
            //第一次下注，筹码大于零是更新玩家筹码，否则不改变一次换行的属性字段
            if (type == enChipType.BIG_BLIND || type == enChipType.RIASE)//最开始
            {
                // BIG_BLIND or RIASE with zero chips returns before any icon or text changes, so
                // the previous display stays as it was.
                if (iChips == 0)//刚开始
                {
                    return;
                }
            }

            // All icons are hidden before one is shown, so only one icon is visible afterwards.
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }

            mTypeArray[(int)type].gameObject.SetActive(true);

            if (iChips == 0)
            {
                mValueText.gameObject.SetActive(false);
            }
            else
            {
                mValueText.color = mTypeColor[(int)type];
                mValueText.gameObject.SetActive(true);
            }

            //起始值 下注值不同换行的Anchor有区别，平常是一半空间 棋盘的是4分之1
            if (iChips == 0)
            {
                // A zero amount moves the icon left by a quarter of the box width and makes the
                // image nearly transparent; a nonzero amount uses half the width and full opacity.
                // For a box 100 wide the icon's x is -25 or -50.
                Vector2 pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 4f;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);
            }
            else
            {
                Vector2 pos = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pos.x = -1 * transform.GetComponent<RectTransform>().sizeDelta.x / 2f;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pos;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            }
            // An immediate call sets full height directly. Otherwise a 0.4 s DOScaleY is stored in
            // mChipsImgTween so that ClearChips or StopTween can kill it.
            if (isImmediately)
            {
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            }
            else
            {
                mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(1f, 0.4f);
            }
        }
        /// <summary>
        /// 座位上玩家ALLIN特效
        /// </summary>
        /// <param name="iChips"></param>
        /// <param name="isImmediately"></param>
        private void OpenPlayerAllINAnimation(long iChips, bool isImmediately = false)
        {
            // If chips were already bet this turn, a clone of the first flying chip carries
            // curTurnChips to the text's parent and is destroyed when it arrives. The regular
            // chips then fly iChips to the same spot, and UIGame5Root updates the text.
            StopTween();
            var chipsAfterSend = mValueText;
            if (curTurnChips != 0)
            {
                var secondChipGo = Instantiate(mFlyingChips[0]);
                secondChipGo.transform.position = mFlyingChips[0].transform.position;
                secondChipGo.transform.parent = mFlyingChips[0].transform.parent;

                DoChipsFly(secondChipGo, curTurnChips, chipsAfterSend.transform.parent.position, 0.6f, () =>
                {
                    mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
                    Destroy(secondChipGo);
                });
            }

            LetChipsFly(chipsAfterSend.transform.parent.position, false, iChips, () =>
            {
                UIGame5Root.GetInstance().UpdateAllinChipsText(iChips, chipsAfterSend);
            }, true);
        }

        /// <summary>
        /// 头像筹码文本自适应长度
        /// </summary>
        private void UpdateHeadChipLength()
        {

            // The widths follow the text's preferred width. At a preferred width of 80, the text
            // becomes 125 wide and the box 124; at 66 or less, the text is fixed at 66 and the box
            // at 100.
            if (mValueText.preferredWidth > 66)
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth+1, mValueText.gameObject.GetComponent<RectTransform>().sizeDelta.y);
                transform.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth, transform.GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, mValueText.gameObject.GetComponent<RectTransform>().sizeDelta.y);
                transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, transform.GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        //筹码飞行动画///////////////////////////////////////////////////////////////////////////////
        public void PlaySendChipToTableRootAnimation(bool isBack = false, long chips = 0, ChipsAnimOnCompleteDo onCompleteDo = null, bool isMustFly = true)
        {
            float timeV = 0.6f;
            // A box collapsed by CloseChips (Y scale 0) has nothing to send, so the call does
            // nothing unless chips are coming back.
            if (transform.localScale == new Vector3(1, 0, 1) && !isBack)
            {
                return;
            }
            // Init(false) clears the display and curTurnChips without capturing the chip origins
            // again.
            Init(false);


            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.transform.position;
            }

            // Because && binds tighter than ||, the flight is skipped when the call is not going
            // back and not forced, and the type is CHECK, FOLD with a zero count, or ALLIN.
            if ((this.mChipType == enChipType.CHECK || (this.mChipCount == 0 && this.mChipType == enChipType.FOLD || this.mChipType == enChipType.ALLIN)) && !isBack && !isMustFly)
            {
            }
            else
            {
                //初始位置=筹码框位置
                if (!isBack)
                {
                    // Every chip starts from the chip box's current world position.
                    for (int i = 0; i < mFlyingChips.Length; i++)
                    {
                        mFlyingChips[i].transform.position = mPlayerChipRootImage.transform.position;
                    }
                    Vector3 defaultPos = Vector3.zero;
                    if (mGameRoot != null)
                    {
                        // The target is the parent of the table's last all-in chip text, taken
                        // from the assigned mGameRoot or, if none is assigned, from the
                        // UIGame5Root instance.
                        defaultPos = mGameRoot.GetLastAllinTableChips(false).transform.parent.position;

                    }
                    else
                    {
                        defaultPos = UIGame5Root.GetInstance().GetLastAllinTableChips(false).transform.parent.position;
                    }

                    // A chips value of 0 falls back to the stored bet. When the flight ends, the
                    // caller's callback runs, then CloseChips hides the box, and if the flight was
                    // not forced the text is animated to 0.
                    LetChipsFly(defaultPos, isBack, chips == 0 ? this.mChipCount : chips, () =>
                    {
                        if (onCompleteDo != null)
                        {
                            onCompleteDo();
                        }
                        CloseChips();
                        if (!isMustFly)
                        {
                            UIGame5Root.GetInstance().ChangeTextCount(0, mValueText, false, true, UpdateHeadChipLength);
                        }
                    }, false, timeV);
                }
                else
                {
                    // The reverse flight starts at the table chip text and ends at the chips'
                    // origin positions on this seat.
                    Text chipText = null;
                    if (mGameRoot != null)
                    {
                        chipText = mGameRoot.GetLastAllinTableChips(false);

                    }
                    else
                    {
                        chipText = UIGame5Root.GetInstance().GetLastAllinTableChips(false);
                    }
                    // With no table chip text, nothing flies and onCompleteDo is never called.
                    if (chipText != null)
                    {
                        // Positive amounts become 0 here, so the sprite level is looked up for 0
                        // or for the given non-positive value.
                        chips = (chips > 0) ? 0 : chips;
                        LetChipsFly(chipText.transform.parent.position, isBack, chips, () =>
                        {
                            if (onCompleteDo != null)
                            {
                                onCompleteDo();
                            }
                            if (!isMustFly)
                            {
                                UIGame5Root.GetInstance().ChangeTextCount(0, mValueText, false, true, UpdateHeadChipLength);
                            }
                        }, false, timeV);
                    }
                }
            }
        }

        public delegate void ChipsAnimOnCompleteDo();


        /// <summary>
        /// Kills the chip box tween, every chip flight and the scale tween, putting the box back at
        /// its cached position and at full height so a new animation starts from a known state.
        /// </summary>
        private void StopTween()
        {

            if (chipTween != null)
            {
                chipTween.Kill(false);

                if (mCachePos != Vector3.zero)
                {
                    mPlayerChipRootImage.transform.position = mCachePos;
                }
            }

            if (mTweeners.Count != 0)//需要等 上一个筹码动画 结束 否则会有筹码bug
            {
                for (int i = 0; i < mTweeners.Count; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        mTweeners[i].Kill(false);
                    }

                }

                // After the kill pass the list is emptied and every flying chip is hidden,
                // including chips that had not yet landed.
                mTweeners.Clear();

                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].SetActive(false);
                }
            }

            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill(false);
                // An interrupted scale-in finishes shown at full height instead of staying partly
                // scaled.
                mPlayerChipRootImage.rectTransform.localScale = new Vector3(1.0f, 1f, 1.0f);
            }


        }

        //放筹码动画     centralizedPostion:集中的位置飞向 原来的柜子
        private void LetChipsFly(Vector3 centralizedPostion, bool isBack, long iChip, ChipsAnimOnCompleteDo onCompleteDo = null, bool isChipToOrigin = false, float flyTime = 0.6f)//集中位置，是否乡倒退方向  筹码数量  完成回调()
        {
            // By default every chip gets the same target, the given central position.
            Vector3[] targetPosition = new Vector3[mFlyingChips.Length];

            //默认从身上飞向目的筹码
            for (int i = 0; i < mFlyingChips.Length; i++)
            {
                targetPosition[i] = centralizedPostion;
                if (isChipToOrigin)
                {
                    (mFlyingChips[i].transform as RectTransform).anchoredPosition = mChipsOriginPostion[i];
                }
            }
            //倒退的筹码返回身上
            if (isBack)
            {
                // For a return flight, setting the anchored origin first and then reading the
                // world position turns each origin into a world target; the chip is then moved to
                // the central position to start from there.
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    RectTransform  trans = (mFlyingChips[i].transform as RectTransform);
                    //我的筹码必须我的动画去动画一次位置，延迟重置，否则掉落位置错位
                    trans.anchoredPosition = mChipsOriginPostion[i];
                    targetPosition[i] = trans.position;//筹码精灵自身的位置
                    mFlyingChips[i].transform.position = centralizedPostion;
                }
            }
            // All chips but the last get no callback, so onCompleteDo runs exactly once; every
            // chip uses the same flyTime, so the last chip lands together with the others.
            int i2 = 0;
            for (; i2 < mFlyingChips.Length - 1; i2++)
            {
                DoChipsFly(mFlyingChips[i2], iChip, targetPosition[i2], flyTime, null);
            }
            DoChipsFly(mFlyingChips[i2], iChip, targetPosition[i2], flyTime, onCompleteDo);
        }

        private void DoChipsFly(GameObject chip, long iChip, Vector3 targetPosition, float flyTime, ChipsAnimOnCompleteDo onCompleteDo)
        {
            // The chip sprite is chosen by UIGame5Root from the level it gives for the amount. The
            // chip is shown, moved with OutQuad easing, and hidden on arrival before the callback
            // runs.
            int tempInt = UIGame5Root.GetInstance().GetTargetChipsLevel(iChip);
            chip.GetComponent<Image>().sprite = UIGame5Root.GetInstance().GetChipsImage(tempInt);
            chip.SetActive(true);
            mTweeners.Add(chip.transform.DOMove(targetPosition, flyTime).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                chip.SetActive(false);
                if (onCompleteDo != null)
                {
                    onCompleteDo();
                }

            }));
        }


        public void CloseChips()
        {
            StopTween();
            // Collapsing this object's Y scale to 0 is the state that
            // PlaySendChipToTableRootAnimation checks before it sends chips.
            this.transform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";

            curTurnChips = 0;
        }

    }
}
