/*
 * Shows one player's bet beside their seat: a badge for the bet kind, a formatted amount whose
 * length stretches the holder, and a chip image that grows in and later flies to the table. Init
 * hides everything and flattens the image. OpenChipsAnimation then picks the badge, sizes the
 * holder and scales the image in. PlaySendChipToTableRootAnimation moves the image to the table
 * and resets it. Every tween is held in chipTween, and StopTween kills it before a new one starts.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4PlayerChip : MonoBehaviour {

    //type index : 0 小盲 1大盲 2看牌 3一般 4梭哈 5 全下 6棄牌 
    //type 結構：小盲注→大盲注→看牌→一般下注（跟注&下注）→梭哈→全下→棄牌 屬於按鈕形態下注狀態
    [SerializeField] GameObject[] mTypeArray;
    [SerializeField] Text mValueText;
    [SerializeField] Transform mTableChipRootTrans;

    // 就只有跟注過或加注過的才會有用
    // 但是不是看牌這兩個狀態
    [SerializeField] Image mPlayerChipRootImage;

    /// <summary>
    /// Anchored start position of the chip image; zero means not yet captured, so a real zero
    /// position is read again on each send.
    /// </summary>
    Vector3 mCachePos = Vector3.zero;

    Tween chipTween;

    /// <summary>
    /// Stored by OpenChipsAnimation so the send animation can decide whether anything flies.
    /// </summary>
    enChipType mChipType;
    long mChipCount;

    void Start() {

    }

    void OnEnable() {

    }

    void OnDisable() {

    }

    void OnDestroy() {
        mTypeArray = null;
        mValueText = null;
        mTableChipRootTrans = null;
        mPlayerChipRootImage = null;
    }

    /// <summary>
    /// 遊戲一開始的初始化設定
    /// </summary>
    public void Init() {
        StopTween();
        for (int i = 0; i < mTypeArray.Length; i++) {
            mTypeArray[i].gameObject.SetActive(false);
        }

        // A Y scale of zero hides the image, so DOScaleY later grows it from nothing.
        mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        mValueText.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public void StartUp()
    {
        Debug.LogError("StartUp:"+ mValueText.gameObject.activeSelf);
        if (mValueText.gameObject.activeSelf)
        {
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            // Replaces whatever badge is shown with the one at index 3, but only while an amount
            // is visible.
            mTypeArray[3].gameObject.SetActive(true);
        }
    }

    public void SetStatus(enChipType type)
    {
        // Only switches this badge on; badges already showing stay as they are.
        mTypeArray[(int)type].gameObject.SetActive(true);
    }

    /// <summary>
    /// 注碼方塊開啟動畫
    /// </summary>
    public void OpenChipsAnimation(enChipType type, long iChips, bool isImmediately = false) {
        mChipType = type;
        mChipCount = iChips;

        for (int i = 0; i < mTypeArray.Length; i++) {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mTypeArray[(int)type].gameObject.SetActive(true);

        if (iChips == 0)
        {
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            mValueText.gameObject.SetActive(true);
        }

        // The text must be set before UpdateHeadChipLength, which reads its preferred width.
        mValueText.text = MoneyConvert.GetThousandsSeparator(iChips);  // 金額
        gameObject.SetActive(true);

        UpdateHeadChipLength();

        if (iChips == 0)
        {
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(0, mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            // With no chips the image stays active but is nearly transparent, and the badge is
            // centred.
            mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 1f / 255f);
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            // Depends on the width set just above; for a width of 100 the badge sits at x = -(50 -
            // 6) = -44.
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(-1 * (transform.GetComponent<RectTransform>().sizeDelta.x / 2 - 6),
                mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1f, 1f, 1f, 1f / 1f);
            mValueText.gameObject.SetActive(true);
        }

        StopTween();

        if (isImmediately) {
            mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
        } else {
            chipTween = mPlayerChipRootImage.rectTransform.DOScaleY(1f, 0.4f);
        }

    }
    void UpdateHeadChipLength() {
        // Example: preferred width 80 gives text width 44+80+1 = 125 and holder width 124;
        // anything up to 66 gives fixed widths 66 and 100.
        if (mValueText.preferredWidth > 66)
        {  // rect transform width = 66
            mValueText.GetComponent<RectTransform>().sizeDelta 
                = new Vector2(44+mValueText.preferredWidth+1, mValueText.GetComponent<RectTransform>().sizeDelta.y);
            transform.GetComponent<RectTransform>().sizeDelta 
                = new Vector2(44+mValueText.preferredWidth, transform.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66, mValueText.GetComponent<RectTransform>().sizeDelta.y);
            transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100, transform.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// 玩家個人下注飛向植發托盤的桌面根
    /// </summary>
    public void PlaySendChipToTableRootAnimation() {
        StopTween();

        if (mCachePos == Vector3.zero) {
            mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
        }

        // A check, or a fold with no chips, has nothing to move, so the image is only hidden and
        // put back.
        if (mChipType == enChipType.CHECK ||
            (mChipCount == 0 && mChipType == enChipType.FOLD)) {
            mPlayerChipRootImage.gameObject.SetActive(false);
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            return;
        }

        mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        // The tween moves in world space toward the table root, while the reset uses the cached
        // anchored position.
        chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f).SetEase(Ease.OutQuad).OnComplete(() => {
            mPlayerChipRootImage.gameObject.SetActive(false);
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        });
    }

    void StopTween() {
        if (chipTween != null) {
            // DOTween's Kill does not run OnComplete by default, so the image is not hidden here.
            // Only its position is restored, because a move killed partway would leave it off its
            // start point.
            chipTween.Kill();
            chipTween = null;
            if (mCachePos != Vector3.zero) {
                mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            }
        }
    }
}
