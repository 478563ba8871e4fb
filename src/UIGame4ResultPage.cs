/*
 * Shows the result of one pot comparison. It hides every result row, fills only the row matching
 * the first player's hand type, plays a spoken hand name for the four strongest types, and scales
 * the panel open vertically.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4ResultPage : MonoBehaviour
{
    [SerializeField]
    private UIGame4ResultItem[] mResultItemArray;
    [SerializeField]
    private Image mRootImage;

    private void Start()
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

    public void OpenResultPage(TexaspokerProto.PotCmpRes potCmpRes, float fAnimationTime)
    {
        // The first entry in the player list decides everything shown, so the list must hold at
        // least one player.
        TexaspokerProto.CmpPlayer[] pPlayer = potCmpRes.CmpPlayerList;
        int[] showCard = potCmpRes.ShowKeyCard;
        int showCardType = potCmpRes.winNoticeType;

        if (pPlayer[0].cardType == 0)
        {
            Debug.LogError("cardType is 0 !!!");
        }

        // Clearing all rows first keeps a row from an earlier result from staying visible next to
        // the new one.
        for ( int i = 0; i < mResultItemArray.Length; i++)
        {
            mResultItemArray[i].gameObject.SetActive(false);
        }
        if ( pPlayer[0].cardType == 10)
        {
            SoundManager.GetInstance().PlaySound("Texas_cardtype_royalflush");
        }
        else if( pPlayer[0].cardType == 9)
        {
            SoundManager.GetInstance().PlaySound("Texas_cardtype_straightflush");
        }
        else if (pPlayer[0].cardType == 8)
        {
            SoundManager.GetInstance().PlaySound("Texas_cardtype_fourofakind");
        }
        else if (pPlayer[0].cardType == 7)
        {
            SoundManager.GetInstance().PlaySound("Texas_cardtype_fullhouse");
        }

        // Rows are indexed by hand type minus one, so type 10 maps to row 9. A type of 0, or one
        // past the array length, is only logged.
        if ( pPlayer[0].cardType - 1 >= 0 && pPlayer[0].cardType - 1 < mResultItemArray.Length)
        {
            mResultItemArray[pPlayer[0].cardType - 1].SetDisplay(showCard, showCardType);
        }
        else
        {
            Debug.LogError("类型 " + (pPlayer[0].cardType - 1) + " 不存在 ！！！！");
        }
        
        // Tweens the Y scale to 1 over a quarter second with an ease-out curve.
        mRootImage.rectTransform.DOScaleY(1.0f, 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
        });
    }
}
