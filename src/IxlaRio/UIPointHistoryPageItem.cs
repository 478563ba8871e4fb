/*
 * Is one history list entry. SetDisplay parses a record's JSON and shows the viewer's own member
 * through mPlayer, together with the time of the hand. Selected and UnSelected toggle the
 * highlight image.
 */
using ClientProto;
using DominoProto;

using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>
    /// 历史
    /// </summary>
    public class UIPointHistoryPageItem : MonoBehaviour
    {
        [SerializeField]
        private Image mSelectImage;
        [SerializeField]
        private Text mDateText;
        [SerializeField]
        private UIPointPlayer mPlayer;

        void OnDestroy()
        {
            mSelectImage = null;
            mDateText = null;
        }

        #region Public methods
        public void SetDisplay(string strData)
        {
            TexaspokerProto.GameHistory gameHistory = JsonUtility.FromJson<TexaspokerProto.GameHistory>(strData);

            // memList is indexed by selfChair, so it must be ordered by chair. The flag tells
            // whether that chair held the Button.
            mPlayer.SetHistoryItem(gameHistory.memList[gameHistory.selfChair], gameHistory.memList[gameHistory.selfChair].iChairId == gameHistory.Button, false);

            // time is read as Unix seconds; a fixed seven-hour offset is added before it is
            // formatted as month-day and hour:minute.
            System.DateTime dt = new System.DateTime(1970, 1, 1);
            dt = dt.AddSeconds(gameHistory.time);
            dt = dt.AddHours(7);
            mDateText.text = dt.ToString("MM-dd    HH:mm");

        }
        public void Selected()
        {
            mSelectImage.gameObject.SetActive(true);
        }
        public void UnSelected()
        {
            mSelectImage.gameObject.SetActive(false);
        }
        #endregion
    }
}
