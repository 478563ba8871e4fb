/*
 * Shows the winning hand type for one pot. OpenResultPage hides every result item and, for four
 * card types, plays a matching sound. It then shows the item for the first player's card type,
 * with the key cards and the notice type, and tweens the root image's Y scale to 1.
 */
using DG.Tweening;

using UnityEngine;
using UnityEngine.UI;

using DominoProto;

namespace IxlaRio
{
    public class UIPointResultPage : MonoBehaviour
    {
        [SerializeField]
        private UIPointResultItem[] mResultItemArray;
        [SerializeField]
        private Image mRootImage;

        void Start()
        {
        }
        void OnDestroy()
        {
            mResultItemArray = null;
            mRootImage = null;
        }
        void OnEnable()
        {
        }

        void OnDisable()
        {
        }

        #region Public methods
        public void OpenResultPage(TexaspokerProto.PotCmpRes potCmpRes, float fAnimationTime)
        {
            // Only the first CmpPlayerList entry is read, so the list needs at least one player.
            TexaspokerProto.CmpPlayer[] mComPlayer = potCmpRes.CmpPlayerList;
            int[] key = potCmpRes.ShowKeyCard;
            int noticeType = potCmpRes.winNoticeType;
            if (mComPlayer[0].cardType == 0)
            {
                Debug.LogError("cardType is 0 !!!");
            }
            for (int i = 0; i < mResultItemArray.Length; i++)
            {
                mResultItemArray[i].gameObject.SetActive(false);
            }
            if (mComPlayer[0].cardType == (int)enTPCardType.CT_BIG_CARDS)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BI_SERIES));
            }
            else if (mComPlayer[0].cardType == (int)enTPCardType.CT_SMALL_CARDS)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SMALL_SERIES));
            }
            else if (mComPlayer[0].cardType == (int)enTPCardType.CT_TWIN_CARDS)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TWIN_SERIES));
            }
            else if (mComPlayer[0].cardType == (int)enTPCardType.CT_SIX_DEVIL)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SIX_GOD));
            }

            // The item index is cardType − 1, so cardType 3 shows mResultItemArray[2]. A cardType
            // of 0 or above the item count shows no item and logs an error.
            if (mComPlayer[0].cardType - 1 >= 0 && mComPlayer[0].cardType - 1 < mResultItemArray.Length)
            {
                mResultItemArray[mComPlayer[0].cardType - 1].SetDisplay(key, noticeType);
            }
            else
            {
                Debug.LogError("类型 " + (mComPlayer[0].cardType - 1) + " 不存在 ！！！！");
            }

            // The Y scale reaches 1 over 0.25 s with OutQuad easing, starting from whatever scale
            // the root currently has.
            DG.Tweening.Tweener tweener = mRootImage.rectTransform.DOScaleY(1, 0.25f).SetEase(DG.Tweening.Ease.OutQuad).OnComplete(() => { });
        }
        #endregion
    }
}
