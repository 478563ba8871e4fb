/*
 * Exposes eight Inspector-assigned page prefabs through read-only properties and forwards page
 * push and pop to UGUITools. Each property reads its serialized field on every call, so changing a
 * slot in the Inspector changes what the property returns. Push and Pop are static, so callers use
 * them without fetching the singleton instance.
 */
using UnityEngine;

namespace IxlaRio
{
    /// <summary>
    /// Scene singleton that holds the ixlario page prefabs assigned in the Inspector. Each
    /// property returns null if its slot was left empty.
    /// </summary>
    public class UGUIHelper : LMMonoSingleton<UGUIHelper>
    {
        /// <summary>
        /// Each serialized slot backs exactly one S_IXLARIO property below.
        /// </summary>
        [SerializeField] private GameObject m_IxlaRioPagePrefab;
        [SerializeField] private GameObject m_IxlaRioChatPagePrefab;
        [SerializeField] private GameObject m_IxlaRioConfirmPagePrefab;
        [SerializeField] private GameObject m_IxlaRioHistoryPagePrefab;
        [SerializeField] private GameObject m_IxlaRioJackpotPagePrefab;
        [SerializeField] private GameObject m_IxlaRioProfilePagePrefab;
        [SerializeField] private GameObject m_IxlaRioTopTipPagePrefab;
        [SerializeField] private GameObject m_IxlaRioRulesPagePrefab;

        //页面资源
        public GameObject S_IXLARIO_BACKPAGE          { get { return m_IxlaRioPagePrefab; } }
        public GameObject S_IXLARIO_CHATPAGE          { get { return m_IxlaRioChatPagePrefab; } }
        public GameObject S_IXLARIO_CONFIRMPAGE       { get { return m_IxlaRioConfirmPagePrefab; } }
        public GameObject S_IXLARIO_HISTORYPAGE       { get { return m_IxlaRioHistoryPagePrefab; } }
        public GameObject S_IXLARIO_JACKPOTPAGE       { get { return m_IxlaRioJackpotPagePrefab; } }
        public GameObject S_IXLARIO_PROFILEPAGE       { get { return m_IxlaRioProfilePagePrefab; } }
        public GameObject S_IXLARIO_TOPTIPSPAGE       { get { return m_IxlaRioTopTipPagePrefab; } }
        public GameObject S_IXLARIO_RULESPAGE         { get { return m_IxlaRioRulesPagePrefab; } }

        //界面处理
        public static GameObject Push(GameObject dialog)
        {
            // Returns whatever UGUITools.Push gives back for the dialog.
            return UGUITools.Push(dialog);
        }

        public static void Pop(GameObject dialog)
        {
            // Pops by the dialog's name rather than by the object, so a null dialog throws
            // NullReferenceException before UGUITools is called.
            UGUITools.Pop(dialog.name);
        }


        //界面名称
        public static string S_ROOMPAGE_IXLARIO = "IxlaRioRoomPage";
    }

}
