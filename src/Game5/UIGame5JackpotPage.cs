/*
 * Shows the jackpot payout table: OpenJackpotPage writes four multipliers from the room info into
 * labels as "= Nx". The close button, wired only while the object is enabled, plays a sound and
 * pops the page.
 */
using DominoProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5JackpotPage : MonoBehaviour
    {
        [SerializeField] Button mCloseButton;
        [SerializeField] Text[] mTimesValuesWord;

        void Start()
        {

        }

        private void OnDestroy()
        {
            
        }


        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
        }

        public void OpenJackpotPage(FixRoomTexasInfo fixRoomInfo)
        {
            // A null room info leaves the labels from the previous open.
            if (fixRoomInfo == null)
            {
                return;
            }
            // mTimesValuesWord needs at least four labels, in the order below.
            mTimesValuesWord[0].text ="= "+ fixRoomInfo.royalFlushTimes + "x";
            mTimesValuesWord[1].text = "= " + fixRoomInfo.straightFlushTimes + "x";
            mTimesValuesWord[2].text = "= " + fixRoomInfo.fourKindTimes + "x";
            mTimesValuesWord[3].text = "= " + fixRoomInfo.fullHouseTimes + "x";
        }

        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(
                       LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enDominoSound.DOMINO_CLOSE));
            UGUITools.Pop(UGUITools.S_GAME5_JACKPOTPAGE);
        }
    }
}
