/*
 * Room-list row that adds striping: the background image shows on even rows, such as 0 and 2, and
 * is hidden on odd ones.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game19
{
    internal class UIRoomSuperDragonPageItem : Game20.UIRoomSDDeluxePageItem
    {
        internal override bool SetData(int index, int roomId, string nickName)
        {
            bool result = base.SetData(index, roomId, nickName);
            m_BkgImage.enabled = index % 2 == 0;

            return result;
        }
    }
}
