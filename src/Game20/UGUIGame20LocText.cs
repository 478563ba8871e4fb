/*
 * Writes a localized string from LocManager into the Text component on the same GameObject
 * whenever the object is enabled or a new ID is set. changeText picks the lookup key, converts
 * markup tokens, then writes or clears the text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game20
{
    /// <summary>
    /// 文字多語言設定.
    /// </summary>
    public class UGUIGame20LocText : MonoBehaviour {

        /// <summary>
        /// 語系 id
        /// 大於 0 時,使用這個值取得字串
        /// </summary>
        public int locID;
        /// <summary>
        /// 语言类型
        /// locID 不大於 0 時,使用這個值取得字串
        /// </summary>
        public enLanguage_SDDELUXE locType;

        // Use this for initialization
        void Start () {
	      
        }
        /// <summary>
        /// On Enable
        /// </summary>
        void OnEnable()
        {
          
                // Runs on every enable, so the text is read from LocManager again each time.
                changeText();
        }
        /// <summary>
        /// 设定字串
        /// </summary>
        public void changeText()
        {
            string strValue = string.Empty;
            // A positive locID wins; e.g. locID 12 looks up enum value 12 and ignores locType,
            // while 0 or less uses locType.
            if (locID > 0)
            {
                strValue = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_SDDELUXE)locID);
            }
            else
            {
                strValue = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
                
            }

            // A null or empty result clears the text rather than keeping old content.
            if (strValue != null && strValue.Length > 0)
            {

                // "<br>" becomes a line break and "{CM}" a comma.
                strValue = strValue.Replace("<br>", "\n");
                strValue = strValue.Replace("{CM}", ",");

                if (GetComponent<Text>() != null)
                {
                    GetComponent<Text>().text = strValue;
                }
                else
                {
                    Debug.Log("-------------loc error---------" + gameObject.name);
                }
                
            }
            else
            {
                GetComponent<Text>().text = string.Empty;
            }
        }
        /// <summary>
        /// 设定 locID 字串
        /// </summary>
        /// <param name="locID"></param>
        public void SetLocId(int locID)
        {
            this.locID = locID;
            changeText();
        }
        /// <summary>
        /// 設定locID字串
        /// </summary>
        /// <param name="locLan"></param>
        public void SetLocId(enLanguage_SDDELUXE locLan)
        {
            // An enum value of 0 or less makes changeText fall back to locType.
            locID = (int)locLan;
            changeText();
        }
     
    }
}
