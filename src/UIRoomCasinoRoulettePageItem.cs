/*
 * List entry for a roulette room: it shows the room's value text, player count and recent ball
 * history, and reports clicks through the onClick delegate with the serialized table type.
 * SetRoomItemData is the public entry point that fills all three parts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using Game7;

///<summary>
///房间用
///</summary>
public class UIRoomCasinoRoulettePageItem : MonoBehaviour, IPointerClickHandler
{
    public delegate void OnClickEvent(Game7.enTableType tableType);

    public struct RoomData
    {
        public string idrValue;
        public int playerCount;
        public int[] Historys;
        public int roomId;
    }

    [SerializeField] private Text mIDRValueText;
    [SerializeField] private Text mPlayerNumText;
    [SerializeField] private Text[] mHistoryText;
    [SerializeField] private enTableType mTableType;

    public OnClickEvent onClick;
    private void OnDestroy()
    {
        mIDRValueText = null;
        mPlayerNumText = null;
        mHistoryText = null;
        onClick = null;
    }
    void SetHistoryData(int[] data)
    {
        if (mHistoryText == null)
        {
            return;
        }
        for (int i = 0; i < mHistoryText.Length; i++)
        {
            // Slots past the end of data, or all slots when data is null, are cleared so stale
            // history is not shown.
            if (data != null && i < data.Length)
            {
                Color c = UIGame7Config.GetNumberColor(mTableType, data[i]);
                //设置颜色 投注区颜色需要黑白
                mHistoryText[i].text = data[i] + string.Empty;
                // Example: a number whose table color is black is drawn in white; any other color
                // is used as returned.
                mHistoryText[i].color = c == Color.black ? Color.white : c;
            }
            else
            {
                mHistoryText[i].text = string.Empty;
            }
        }
    }

    void SetIDRValue(string val)
    {
        mIDRValueText.text = val;
    }

    void SetPlayerNum(int num)
    {
        mPlayerNumText.text = num + string.Empty;
        mPlayerNumText.rectTransform.sizeDelta = new Vector2(mPlayerNumText.preferredWidth, mPlayerNumText.rectTransform.sizeDelta.y);
    }

    public void SetRoomItemData(string idr, int playerCount, int[] balls)
    {
        // A null or empty value or a negative count leaves the previous display in place, while
        // the history is always rewritten.
        if (!string.IsNullOrEmpty(idr))
        {
            SetIDRValue(idr);
        }
        if (playerCount >= 0)
        {
            SetPlayerNum(playerCount);
        }
        SetHistoryData(balls);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (onClick != null)
        {
            onClick(mTableType);
        }
    }
}
