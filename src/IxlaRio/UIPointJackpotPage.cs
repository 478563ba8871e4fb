/*
 * Shows the jackpot payout multipliers for a fixed room. OpenJackpotPage writes four values from
 * the room info into the text slots. The close button, wired only while the page is enabled, plays
 * a sound and pops the page.
 */
using UnityEngine;
using UnityEngine.UI;

using ClientProto;
using DominoProto;

namespace IxlaRio
{
    /// <summary>
    /// 4张卡牌样式的信息
    /// </summary>
    public class UIPointJackpotPage : MonoBehaviour
    {
        [SerializeField]
        private Button mCloseButton;
        [SerializeField]
        private Text[] mTimesValuesWord;

        void Start()
        {

        }
        void OnDestroy()
        {

        }
        void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }
        void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }

        #region Public methods
        public void OpenJackpotPage(DominoProto.FixRoomTexasInfo fixRoomInfo)
        {
            if (fixRoomInfo == null)
            {
                return;
            }
            // Slots 0 to 3 must be ordered royal flush, straight flush, four of a kind, full
            // house. Each reads "= Nx", so 50 gives "= 50x". A null info returns early and leaves
            // the previous text in place.
            mTimesValuesWord[0].text = "= " + fixRoomInfo.royalFlushTimes + "x";
            mTimesValuesWord[1].text = "= " + fixRoomInfo.straightFlushTimes + "x";
            mTimesValuesWord[2].text = "= " + fixRoomInfo.fourKindTimes + "x";
            mTimesValuesWord[3].text = "= " + fixRoomInfo.fullHouseTimes + "x";
        }
        #endregion

        #region Event handle
        private void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            UGUIHelper.Pop(LMMonoSingleton<UGUIHelper>.GetInstance().S_IXLARIO_JACKPOTPAGE);
        }
        #endregion
    }
}
