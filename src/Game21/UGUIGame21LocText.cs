/*
 * Shows a localized string in the UI Text on the same object, refreshing whenever the object is
 * enabled or a new id is set. A positive locID, cast to the language enum, is looked up first;
 * otherwise locType is used. Before display, "<br>" becomes a newline and "{CM}" a comma, and a
 * null or empty result blanks the text.
 */
using System;
using UnityEngine;

namespace Game21
{
    /// <summary>
    /// 和语言管理器配合实现在游戏内实现 语言动态切换的小工具
    /// </summary>
    public class UGUIGame21LocText : MonoBehaviour
    {
        public int locID;
        public enLanguage_BirdsParty locType;


        void Start()
        {
        }

        private void OnEnable()
        {
            changeText();
        }


        public void changeText()
        {
            string locText = string.Empty;
            // Zero or a negative locID lets the inspector-set locType decide; SetLocId overwrites
            // locID, so after it any positive id wins.
            if (locID > 0)
            {
                locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_BirdsParty)locID);
            }
            else
            {
                locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
            }

            //<br> 实现 special char
            if (locText != null && locText.Length > 0)
            {
                locText = locText.Replace("<br>", "\n");
                locText = locText.Replace("{CM}", ",");

                if (GetComponent<UnityEngine.UI.Text>() != null)
                {
                    GetComponent<UnityEngine.UI.Text>().text = locText;
                }
                else
                {
                    Debug.Log("-------------loc error---------" + this.gameObject.name);
                }
            }
            else
            {
                GetComponent<UnityEngine.UI.Text>().text = string.Empty;
            }
        }

        public void SetLocId(int locID)
        {
            this.locID = locID;
            changeText();
        }

        public void SetLocId(enLanguage_BirdsParty locLan)
        {
            locID = (int)locLan;
            changeText();
        }
    }
}
