/*
 * Draws one history list entry: the player's own member record in a small seat widget, plus the
 * hand's time as month, day, hour and minute.
 */
using TexaspokerProto;
using DominoProto;
using UnityEngine;

namespace Game5
{
    public class UIGame5HistoryPageItem : MonoBehaviour
    {
        [SerializeField] UnityEngine.UI.Image mSelectImage;
        [SerializeField] UnityEngine.UI.Text mDateText;
        [SerializeField] UIGame5Player mPlayer;

        private void OnDestroy()
        {
            mSelectImage = null;
            mDateText = null;
        }

        public void SetDisplay(string strData)
        {
            // memList is indexed by selfChair here, so each record needs at least selfChair + 1
            // members in chair order; a shorter list throws.
            GameHistory historyItemData = JsonUtility.FromJson<GameHistory>(strData);
            mPlayer.SetHistoryItem(historyItemData.memList[historyItemData.selfChair],
                historyItemData.memList[historyItemData.selfChair].iChairId == historyItemData.Button, false);
            // time is read as seconds since the Unix epoch, and a fixed seven-hour offset is added
            // before formatting.
            System.DateTime date = new System.DateTime(1970, 1, 1);
            date = date.AddSeconds(historyItemData.time);
            date = date.AddHours(7);
            mDateText.text = date.ToString("MM-dd    HH:mm");
        }

        public void Selected()
        {
            mSelectImage.gameObject.SetActive(true);
        }

        public void UnSelected()
        {
            mSelectImage.gameObject.SetActive(false);
        }
    }
}
