/*
 * Shows the payout multiplier for each of the four top poker hands from a room info message. Its
 * close button plays a click sound and pops this page off the shared UI stack.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame4JackpotPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Text[] mTimesValuesWord;

    private void Start()
    {

    }

    private void OnDestroy()
    {
    }

    private void OnEnable()
    {
        // Adding the listener here and removing it in OnDisable keeps repeated show and hide
        // cycles from stacking duplicate handlers.
        mCloseButton.onClick.AddListener(HandleCloseEvent);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(HandleCloseEvent);
    }

    public void OpenJackpotPage(DominoProto.FixRoomTexasInfo fixRoomInfo)
    {
        // A null message leaves the texts showing whatever they held before.
        if (fixRoomInfo == null)
            return;
        // Slots 0 to 3 run from royal flush down to full house, so the array needs at least four
        // entries; a multiplier of 5 shows as "= 5x".
        mTimesValuesWord[0].text = "= " + fixRoomInfo.royalFlushTimes + "x";
        mTimesValuesWord[1].text = "= " + fixRoomInfo.straightFlushTimes + "x";
        mTimesValuesWord[2].text = "= " + fixRoomInfo.fourKindTimes + "x";
        mTimesValuesWord[3].text = "= " + fixRoomInfo.fullHouseTimes + "x";
    }

    private void HandleCloseEvent()
    {
        SoundManager.GetInstance().PlaySound(SoundConfig.CLOSE);
        UGUITools.Pop(UGUITools.S_GAME4JACKPOTPAGE);
    }
}
