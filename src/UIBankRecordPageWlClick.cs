/*
 * Handles a click on a history row by reading the sibling "time" text, keeping only the part
 * before its first space, and sending a transaction detail query. CurPageType, set through
 * SetCurIsNumberGame, chooses between the lobby command and the number-game command.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

sealed class UIBankRecordPageWlClick :MonoBehaviour, IPointerClickHandler
{
    internal enum enCurPageType
    {
        Lobby,
        NumberGame,
    }

    /// <summary>
    /// Until SetCurIsNumberGame is called this holds the first member, Lobby.
    /// </summary>
    enCurPageType CurPageType;

    internal void SetCurIsNumberGame(enCurPageType pageType)
    {
        CurPageType = pageType;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
       
        // Clicks that report no entered pointer object are ignored.
        if (eventData.pointerEnter != null)
        {
            string time = gameObject.transform.parent.Find("time").GetComponent<Text>().text;

            LMMonoSingleton<SoundManager>.GetInstance().PlaySound(SoundConfig.CLICK);
            // Only the text before the first space is sent, so any part after it is dropped.
            time = time.Split(new char[] { ' ' })[0];
            switch (CurPageType)
            {
                case enCurPageType.Lobby:
                    LMMonoSingleton<LobbyManager>.GetInstance().SendQueryTransWl(67, time, 1);
                    break;
                case enCurPageType.NumberGame:
                    Debug.Log("cur is number game 。。。。 ");
                    LMMonoSingleton<LobbyManager>.GetInstance().SendQueryTransWlNumbergame(88, time, 1);
                    break;
                default:
                    break;
            }
        }
    }
}
