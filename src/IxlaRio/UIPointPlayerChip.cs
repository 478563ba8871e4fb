/*
 * Shows one seat's bet next to a player: a type icon from mTypeArray chosen by the enChipType
 * value, an amount text, a root image revealed by scaling Y from 0 to 1, and a few flying chip
 * images moved with DOTween. InitLocalPostion places the widget for the table size, and Init
 * resets it and, once, caches each flying chip's anchored start position. OpenChipsAnimation flies
 * chips from those start positions to this widget and then shows the type and amount;
 * PlaySendChipToTableRootAnimation flies them on to the table pile or back from it.
 * OpenChipsAnimation, OpenPlayerAllINAnimation and PlaySendChipToTableRootAnimation (through Init)
 * first call StopTween, and tweens killed there skip their completion callbacks, so an interrupted
 * flight never updates the text.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace IxlaRio
{
    public class UIPointPlayerChip : MonoBehaviour
    {
        [SerializeField]
        private Text m_ChipsFor3DText;
        [SerializeField]
        GameObject[] mTypeArray;                             // 筹码类型     check fold  ...
        [SerializeField]
        Text mValueText;                                     // 筹码数量
        [SerializeField]
        Transform mTableChipRootTrans;                       // 桌子上的筹码抛物尽头
        [SerializeField]
        Image mPlayerChipRootImage;                          // 玩家下注筹码特效上部分父节点
        [SerializeField]
        GameObject[] mFlyingChips;                           // 飞行的筹码

        int textInt = -1;

        /// <summary>
        /// Indexed by (int)enChipType in ChangeChipsType and by 3 in StartUp, so its order must
        /// follow the enum and mTypeArray.
        /// </summary>
        Color[] mTypeColor = new Color[] { new Color(0.11372549f, 0.78039217f, 0.7411765f), // #1DC7BD
                                               new Color(0.98039216f, 0.7647059f, 0.1882353f), // #FAC330
                                               new Color(0.11372549f, 0.78039217f, 0.7411765f), // #1DC7BD
                                               new Color(1f, 0.2784314f, 0.2784314f), // #FF4747  
                                               new Color(0.11372549f, 0.78039217f, 0.7411765f), // #1DC7BD
                                               new Color(0.98039216f, 0.7647059f, 0.1882353f),}; // #FAC330

        [SerializeField]
        Transform chipsFivePosition;
        [SerializeField]
        Transform chipsSevenPosition;
        [SerializeField]
        Transform mChipsAniFather;
        [SerializeField]
        Vector3[] mChipsOriginPostion = new Vector3[3];    // 筹码动画坐标
        /// <summary>
        /// Flight tweens created by DoChipsFly; StopTween kills and clears them.
        /// </summary>
        List<Tweener> mTweeners = new List<Tweener>();

        /// <summary>
        /// World position of mPlayerChipRootImage, taken the first time chips are sent to the
        /// table; zero means not taken yet, and StopTween moves the image back to it.
        /// </summary>
        private Vector3 mCachePos = Vector3.zero;

        Tween chipTween;                                      // 筹码移动动画

        /// <summary>
        /// Last bet given to OpenChipsAnimation; PlaySendChipToTableRootAnimation uses type and
        /// count to decide whether to fly and which sprite to show.
        /// </summary>
        enChipType mChipType;                                 // 类型
        long mChipCount;                                      // 当前数量

        const int mFlyingChipsCount = 3;                      // 飞行筹码的数量
        [SerializeField]
        int mTweenCount = 0;                                  // 当前在tween的个数

        [SerializeField]
        RootForIxlaRio mGameRoot;

        /// <summary>
        /// Sum of amounts passed to OpenChipsAnimation since the last Init or CloseChips;
        /// OpenPlayerAllINAnimation flies it as a separate chip.
        /// </summary>
        [SerializeField]
        long curTurnChips = 0;

        /// <summary>
        /// Moves the widget onto the anchor for a 5- or 7-seat table and copies that anchor's
        /// pivot; a missing anchor hides the widget, and any other count logs an error and leaves
        /// the widget active where it was.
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
                    GetComponent<RectTransform>().pivot = (chipsFivePosition as RectTransform).pivot;
                    break;
                case 7:
                    if (chipsSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                        return;
                    }
                    transform.position = chipsSevenPosition.position;
                    GetComponent<RectTransform>().pivot = (chipsSevenPosition as RectTransform).pivot;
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
            mValueText.text = "0";
        }

        /// <summary>
        /// Drops references on destruction; running tweens are not killed here.
        /// </summary>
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
            mTweeners = null ;
            mGameRoot = null;
            mChipsAniFather = null;
    }


        /// <summary>
        /// Stops only the reveal tween and collapses the root image to zero height; flight tweens
        /// and text are left as they are.
        /// </summary>
        public void ClearChips()
        {
            if (mChipsImgTween!=null)
                mChipsImgTween.Kill(false);
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        }
        // 初始化状态
        public void Init(bool isResetChips = true)
        {
            // Stops all tweens, hides every icon and the amount, resets curTurnChips, and
            // collapses the root image while making it almost transparent (alpha 1/255).
            StopTween();
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255.0f);
            mValueText.gameObject.SetActive(false);

            mValueText.text = "0";
            curTurnChips = 0;

            // Start positions are cached only while the first one is still zero and the caller
            // allows it, so later Init(false) calls from PlaySendChipToTableRootAnimation keep
            // them; a chip whose real anchored position is zero is re-cached on each such call.
            if (mChipsOriginPostion[0] == new Vector3(0,0,0) && isResetChips)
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
                        // Each flying chip is renamed after this widget's grandparent.
                        mFlyingChips[i].transform.name = transform.parent.parent.name;
                    }
                }
            }
        }
        public void StartUp()
        {
            Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
            // Acts only while the amount is visible: hides all icons, collapses the root image and
            // shows icon 3 with text colour 3.
            if (mValueText.gameObject.activeSelf)
            {
                for (int i = 0; i < mTypeArray.Length; i++)
                {
                    mTypeArray[i].gameObject.SetActive(false);
                }
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 0, 1);
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255.0f);
                mTypeArray[3].gameObject.SetActive(true);
                mValueText.color = mTypeColor[3];
            }
        }
        public void SetStatus(enChipType type)
        {
            // Shows the type icon and sets the root image to full height, but disables the Image
            // component so it is not drawn.
            mTypeArray[(int)type].gameObject.SetActive(true);
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
            mPlayerChipRootImage.enabled = false;
        }

        // 开始筹码下注动画
        public void OpenChipsAnimation(enChipType type, long iChips, bool isImmediately = false)
        {
            mChipType = type;
            mChipCount = iChips;

            // Accumulates on every path, so repeated bets in one turn add up here while mChipCount
            // keeps only the last amount.
            curTurnChips += iChips;

            // 停止之前的Twen
            StopTween();

            // 立即开始
            if (isImmediately)
            {
                // Shows the final amount and type at once, with no flight and no reveal tween.
                mValueText.text = MoneyConvert.GetThousandsSeparator(iChips);
                UpdateHeadChipLength();
                ChangeChipsType(type, iChips, true);
                return;
            }
            //筹码到桌面动画
            if (mChipType != enChipType.FOLD && mChipType != enChipType.CHECK && iChips != 0)
            {
                // Chips fly only for a real bet; CHECK, FOLD or a zero amount just update text and
                // icon. The flight starts from the cached start positions and ends at this widget;
                // only then does the icon change and the root count the text up to iChips,
                // resizing through UpdateHeadChipLength.
                LetChipsFly(transform.position, false, iChips, delegate
                {
                    ChangeChipsType(type, iChips);
                    RootForIxlaRio.GetInstance().ChangeTextCount(iChips, mValueText, false, true, UpdateHeadChipLength);
                }, true);
            }
            else
            {
                mValueText.text = MoneyConvert.GetThousandsSeparator(iChips);
                UpdateHeadChipLength();
                ChangeChipsType(type, iChips);
            }
        }
        // 改变筹码类型
        void ChangeChipsType(enChipType type, long iChips , bool isImmediately = false)
        {
            // A blind of zero leaves the previous icon and amount untouched.
            if (type == enChipType.BIG_BLIND || type == enChipType.MIN_BLIND)
            {
                if (iChips == 0)
                {
                    return;
                }
            }

            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }

            // When the 3D label is assigned, the enum name replaces icon and amount and nothing
            // below runs.
            if (m_ChipsFor3DText != null)
            {
                m_ChipsFor3DText.text = type.ToString();
                mValueText.gameObject.SetActive(false);
                return;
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

            // The icon sits a quarter of the widget width left without an amount and half with
            // one; for a width of 100 that is x = -25 or x = -50. The root image is nearly
            // transparent for zero and opaque otherwise.
            if (iChips == 0)
            {
                Vector2 pSprite = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pSprite.x = -1 * ((RectTransform)transform).GetComponent<RectTransform>().sizeDelta.x / 4;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pSprite;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255.0f);
            }
            else
            {
                Vector2 pSprite = mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition;
                pSprite.x = -1 * ((RectTransform)transform).GetComponent<RectTransform>().sizeDelta.x / 2;
                mTypeArray[(int)type].GetComponent<RectTransform>().anchoredPosition = pSprite;
                mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            }
            if (isImmediately)
            {
                mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
                return;
            }
            // Reveals the root image over 0.4 s; StopTween and ClearChips kill this tween.
            mChipsImgTween = mPlayerChipRootImage.rectTransform.DOScaleY(1f, 0.4f);
        }

        Tween mChipsImgTween;

        /// <summary>
        /// If chips were already bet this turn, a copy of the first flying chip carries
        /// curTurnChips to the amount's parent and is destroyed on arrival. The regular chips then
        /// fly from their start positions to the same spot, and the root updates the all-in text.
        /// </summary>
        void OpenPlayerAllINAnimation(long iChips , bool isImmediately = false)
        {
            StopTween();

            Text chipsText = mValueText;
            if (curTurnChips != 0)
            {
                GameObject ga = GameObject.Instantiate(mFlyingChips[0]);
                ga.transform.position = mFlyingChips[0].transform.position;
                ga.transform.parent = mFlyingChips[0].transform.parent;
                DoChipsFly(ga, curTurnChips, chipsText.transform.parent.position, 0.6f, delegate
                {
                    mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
                    GameObject.Destroy(ga);
                });
            }
            LetChipsFly(chipsText.transform.parent.position, false, iChips, delegate
            {
                RootForIxlaRio.GetInstance().UpdateAllinChipsText(iChips, chipsText);
            }, true);
        }
        void UpdateHeadChipLength()
        {
            // Text wider than 66 sets the text box to 45 plus its width and the widget to 44 plus
            // its width, so 80 gives 125 and 124; otherwise the text box is 66 and the widget 100.
            if (mValueText.preferredWidth > 66)
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth + 1, mValueText.GetComponent<RectTransform>().sizeDelta.y);
                GetComponent<RectTransform>().sizeDelta = new Vector2(44 + mValueText.preferredWidth, GetComponent<RectTransform>().sizeDelta.y);
            }
            else
            {
                mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66 , mValueText.GetComponent<RectTransform>().sizeDelta.y);
                GetComponent<RectTransform>().sizeDelta = new Vector2(100, GetComponent<RectTransform>().sizeDelta.y);
            }
        }

        /// <summary>
        /// Flies this seat's chips to the table pile (isBack false) or from it back to the cached
        /// start positions (isBack true); the pile position is the parent of the text from
        /// GetLastAllinTableChips, taken from mGameRoot when assigned or else from the root
        /// singleton.
        /// </summary>
        public void PlaySendChipToTableRootAnimation(bool isBack = false, long chips = 0, ChipsAnimOnCompleteDo onCompleteDo = null, bool isMustFly = true )
        {
            float flyTime = 0.6f;
            // A widget closed by CloseChips has Y scale 0 and is skipped unless chips are coming
            // back.
            if ((transform.localScale == new Vector3(1, 0, 1)) && !isBack)
            { // 未开始时 脱离执行流程
                return;
            }
            // Stops running tweens and resets state but keeps the cached start positions.
            Init(false);

            if (mCachePos == Vector3.zero)
            {
                mCachePos = mPlayerChipRootImage.transform.position;
            }
            // check or fold without chips or allin
            if ((mChipType == enChipType.CHECK || (mChipCount == 0 && mChipType == enChipType.FOLD) || mChipType == enChipType.ALLIN) && !isBack && !isMustFly)
            {
                return;
            }


            if (!isBack)
            {
                // Outgoing flights start from the root image position.
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].transform.position = mPlayerChipRootImage.transform.position;
                }
                Vector3 targetPos = Vector3.zero;
                if (mGameRoot != null)
                {
                    targetPos = mGameRoot.GetLastAllinTableChips(false).transform.parent.position;
                }
                else
                {
                    targetPos = RootForIxlaRio.GetInstance().GetLastAllinTableChips(false).transform.parent.position;
                }
                // With chips 0 the last bet amount picks the sprite. On arrival the callback runs,
                // then CloseChips hides the widget; with isMustFly false the amount text is
                // counted down to 0.
                LetChipsFly(targetPos, isBack, chips == 0?mChipCount: chips, delegate
                {
                    if (onCompleteDo != null)
                    {
                        onCompleteDo();
                    }
                    CloseChips();
                    if (!isMustFly)
                    {
                        RootForIxlaRio.GetInstance().ChangeTextCount(0, mValueText, false, true, UpdateHeadChipLength);
                    }
                }, false, flyTime);
            }
            else
            {
                Text chipsText = null;
                if (mGameRoot != null)
                {
                    chipsText = mGameRoot.GetLastAllinTableChips(false);
                }
                else
                {
                    chipsText = RootForIxlaRio.GetInstance().GetLastAllinTableChips(false);
                }
                if (chipsText != null)
                {
                    // Positive amounts are replaced by 0 here, so only zero or negative values
                    // reach the sprite choice in DoChipsFly.
                    chips = chips > 0 ? 0 : chips;
                    LetChipsFly(chipsText.transform.parent.position, isBack, chips, delegate
                    {
                        if (onCompleteDo != null)
                        {
                            onCompleteDo();
                        }
                        if (!isMustFly)
                        {
                            RootForIxlaRio.GetInstance().ChangeTextCount(0, mValueText, false, true, UpdateHeadChipLength);
                        }
                    }, false, flyTime);
                }
            }
        }

        // 停止twen
        void StopTween()
        {
            // Kill(false) stops a tween without running its OnComplete, so callbacks of
            // interrupted flights never fire; the root image is moved back to mCachePos once it is
            // known.
            if (chipTween != null)
            {
                chipTween.Kill(false);
                if (mCachePos != Vector3.zero)
                {
                    mPlayerChipRootImage.transform.position = mCachePos;
                }
            }
            if (mTweeners.Count != 0)
            {
                for (int i = 0; i < mTweeners.Count; i++)
                {
                    if (mTweeners[i] != null)
                    {
                        mTweeners[i].Kill(false);
                    }
                }
                mTweeners.Clear();
                // Flying chips are hidden only when flights were pending.
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    mFlyingChips[i].SetActive(false);
                }
            }
            // Killing the reveal tween snaps the root image to full height rather than leaving it
            // part way.
            if (mChipsImgTween != null)
            {
                mChipsImgTween.Kill(false);
                mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 1, 1);
            }

        }
       

        public delegate void ChipsAnimOnCompleteDo();

        /// <summary>
        /// All flying chips target one point, or, when isBack, start at that point and return to
        /// their own cached starts; isChipToOrigin first resets them to their starts. Only the last
        /// chip carries onCompleteDo, so it runs once, and at least one flying chip is needed.
        /// </summary>
        void LetChipsFly(Vector3 centralizedPostion, bool isBack, long iChip, ChipsAnimOnCompleteDo onCompleteDo = null, bool isChipToOrigin = false, float flyTime = 0.6f)
        {
            Vector3[] targetPostion = new Vector3[mFlyingChips.Length];

            for (int i = 0; i < mFlyingChips.Length; i++)
            {
                targetPostion[i] = centralizedPostion;
                if (isChipToOrigin)
                {
                    (mFlyingChips[i].transform as RectTransform).anchoredPosition = mChipsOriginPostion[i];
                }
            }
            if (isBack)
            {
                for (int i = 0; i < mFlyingChips.Length; i++)
                {
                    RectTransform p = (mFlyingChips[i].transform as RectTransform);
                    p.anchoredPosition = mChipsOriginPostion[i];
                    targetPostion[i] = p.position;
                    mFlyingChips[i].transform.position = centralizedPostion;
                }

            }
            int i1 = 0;
            for (; i1 < mFlyingChips.Length - 1; i1++)
            {
                DoChipsFly(mFlyingChips[i1], iChip, targetPostion[i1], flyTime, null);
            }
            DoChipsFly(mFlyingChips[i1], iChip, targetPostion[i1], flyTime, onCompleteDo);
        }

        void DoChipsFly( GameObject chip, long iChip, Vector3 targetPosition,float flyTime, ChipsAnimOnCompleteDo onCompleteDo)
        {
            // The sprite comes from the chip level the root gives for iChip; the chip shows during
            // an OutQuad move and hides on arrival before the callback runs, and the tween is
            // stored so StopTween can cancel it.
            int targetLevel = RootForIxlaRio.GetInstance().GetTargetChipsLevel(iChip);
            chip.GetComponent<Image>().sprite = RootForIxlaRio.GetInstance().GetChipsImage(targetLevel);
            chip.SetActive(true);
            mTweeners.Add(chip.transform.DOMove(targetPosition, flyTime).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                chip.SetActive(false);
                if (onCompleteDo != null)
                {
                    onCompleteDo();
                }
            }));
        }
        /// <summary>
        /// 隐藏筹码
        /// </summary>
        public void CloseChips()
        {
            // Collapses the whole widget to Y scale 0, which PlaySendChipToTableRootAnimation
            // treats as not in play, and resets the text and turn total.
            StopTween();
            transform.localScale = new Vector3(1, 0, 1);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1 / 255.0f);
            mValueText.gameObject.SetActive(false);
            mValueText.text = "0";
            curTurnChips = 0;
        }
    }
}
