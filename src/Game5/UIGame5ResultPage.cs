/*
 * Shows the winning hand for one pot. All result items are hidden, then the first compared
 * player's cardType selects a hand sound and which result item displays the key cards. Finally the
 * root image is tweened to full height.
 */
using TexaspokerProto;
using DominoProto;
using DG.Tweening;
using UnityEngine;

namespace Game5
{
    public class UIGame5ResultPage : MonoBehaviour
    {
        [SerializeField] UIGame5ResultItem[] mResultItemArray;
        [SerializeField] UnityEngine.UI.Image mRootImage;

        void Start()
        {
        }

        private void OnDestroy()
        {
            mResultItemArray = null;
            mRootImage = null;
        }
        
        private void OnEnable()
        {
        }

        private void OnDisable()
        {

        }

        public void OpenResultPage(PotCmpRes potCmpRes, float fAnimationTime)
        {
            // Precondition: CmpPlayerList has at least one entry; only entry 0 is read.
            CmpPlayer[] cmpPlayer = potCmpRes.CmpPlayerList;
            int[] showCards = potCmpRes.ShowKeyCard;
            int winNoticeType = potCmpRes.winNoticeType;
            if (cmpPlayer[0].cardType == 0)
            {
                Debug.LogError("cardType is 0 !!!");
            }
            // Hiding every item first leaves only the one chosen below visible.
            for (int i = 0; i < mResultItemArray.Length; i++)
            {
                mResultItemArray[i].gameObject.SetActive(false);
            }
            // cardType 1 and any type above 5 play no sound here but can still show an item.
            if (cmpPlayer[0].cardType == 2)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_BI_SERIES));
            }
            else if (cmpPlayer[0].cardType == 3)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SMALL_SERIES));
            }
            else if (cmpPlayer[0].cardType == 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_TWIN_SERIES));
            }
            else if (cmpPlayer[0].cardType == 5)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                    LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_SIX_GOD));
            }
            // cardType is 1-based into mResultItemArray; a cardType of 0 gives index -1 and
            // is logged as missing.
            if (cmpPlayer[0].cardType >= 1 && cmpPlayer[0].cardType - 1 < mResultItemArray.Length)
            {
                mResultItemArray[cmpPlayer[0].cardType - 1].SetDisplay(showCards, winNoticeType);
            }
            else
            {
                Debug.LogError("类型 " + (cmpPlayer[0].cardType - 1) + " 不存在 ！！！！");
            }
            // The Y scale tweens to 1 over a quarter second, starting from whatever scale it has
            // now.
            mRootImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad).
                OnComplete(()=> 
                {                    
                });
        }
    }
}
