/*
 * Fills one history row widget. SetHistoryItem copies the item's card codes into a new list, sets
 * one image per card and hides the unused slots. SetInfo then fills the text fields from constant
 * values, independent of the item passed in. Card codes are used directly as indexes into
 * mCardSprite.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    public class UIGame6HistoryPageItem : MonoBehaviour
    {
        [SerializeField]
        private Sprite[] mCardSprite;
        [SerializeField]
        private Image[] mCardImage;
        [SerializeField]
        private Text mPlayerText;
        [SerializeField]
        private Text mTypeText;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mScoreText;
        [SerializeField]
        private Text mDateText;

        /// <summary>
        /// Rebuilt on each SetHistoryItem call and cleared in OnDestroy.
        /// </summary>
        private List<int> mCardList;

        void Start()
        {

        }

        private void OnDestroy()
        {
            mCardSprite = null;
            mCardImage = null;
            mCardList = null;
        }

        public void SetHistoryItem(UIGame6HistoryPage.HistoryItem item)
        {
            mCardList = new List<int>();
            // With a null Card array neither the cards nor the texts are updated.
            if (item.Card != null)
            {
                for(int i = 0; i < item.Card.Length; i++)
                {
                    mCardList.Add(item.Card[i]);
                }

                SetCard(mCardList);
                SetInfo();
            }
        }

        void SetCard(List<int> cardList)
        {
            for (int i = 0; i < mCardImage.Length; i++)
            {
                if (i < cardList.Count)
                {
                    mCardImage[i].gameObject.SetActive(true);
                    // The card code must lie within mCardSprite's bounds, or the index throws.
                    mCardImage[i].sprite = mCardSprite[cardList[i]];
                }
                else
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Every value written here is a constant, so each row shows the same text.
        /// </summary>
        void SetInfo()
        {
            mPlayerText.text = "我dsankdjlsndjksahcxznnfosia";
            mTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_TIPE) + LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORY_4Kf);
            mBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_BET) + MoneyConvert.GetThousandsSeparator(20181123);
            mScoreText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_SCORE) + MoneyConvert.GetThousandsSeparator(2200);
            mDateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(enLanguage_7Poker.KEY_GAME6_HISTORYPAGE_DATE) + "8102/9/28";
            // Fits the player name box to its preferred text width and keeps its height.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
}
