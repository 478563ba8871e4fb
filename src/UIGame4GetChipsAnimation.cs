/*
 * Plays a chip-gain effect in which the amount flies from a target transform back to the image's
 * resting spot, after which the player's chip total is updated. Play must be given the
 * UIGame4PlayerPoker whose chips change.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 得到金幣的動畫
/// </summary>
public class UIGame4GetChipsAnimation : MonoBehaviour {

    [SerializeField]
    private Transform mFather;
    [SerializeField]
    private Transform mTargetTrans;
    [SerializeField]
    private Image mRootImage;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private Text mRealChipsText;
    private string mPlayerId = string.Empty;
    private Vector3 mInitPos = Vector3.zero;

    void Start () {

	}
	
    void OnDestroy()
    {
        mTargetTrans = null;
        mRootImage = null;
        mChipsText = null;
    }

    /// <summary>
    /// 播放動畫
    /// </summary>
    public void Play(long iAddChips, long iRealChips, UIGame4PlayerPoker gamePoker)
    {
        mPlayerId = gamePoker.GetPlayerId();

        // Moves this object under mFather first, so the animation draws inside that parent.
        if (!this.transform.IsChildOf(mFather))
        {
            this.GetComponent<RectTransform>().SetParent(mFather);
        }

        // The resting position is captured on the first Play while it is still zero, and then
        // reused.
        if (mInitPos == Vector3.zero)
            mInitPos = mRootImage.transform.position;

        mRootImage.transform.position = mTargetTrans.position;
        mChipsText.text = MoneyConvert.GetThousandsSeparator(iAddChips);
        UpdateChipLength();
        mRootImage.gameObject.SetActive(true);
        // After 1.5 seconds of OutQuad easing, the image hides and is put back at the resting spot
        // for the next call.
        mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(()=>{
            mRootImage.gameObject.SetActive(false);
            mRootImage.transform.position = mInitPos;
            // mPlayerId is overwritten by each Play, so this compares against the id from the
            // latest call; a seat whose player changed meanwhile keeps its chips unchanged.
            if(gamePoker.GetPlayerId() == mPlayerId)
            {
                gamePoker.SetChips(iRealChips);
            }
        });
    }

    /// <summary>
    /// 根據字串長度調整大小。
    /// </summary>
    private void UpdateChipLength()
    {
        // The width becomes the text's preferred width plus 1 with the height unchanged, so the
        // label fits the formatted amount.
        mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(
            mChipsText.preferredWidth + 1, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
    }
}
