/*
 * Fills the Text component on the same GameObject with localized text whenever the object is
 * enabled or its ID is set. The numeric ID is used when it is positive, and the enum field
 * otherwise.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Game19
{
    public class UGUIGame19LocText : MonoBehaviour
    {
        public int locID;
        public  enLanguage_SUPERDRAGON locType;

        void Start ()
        {

        }

        void OnEnable ()
        {
            changeText();
        }

        public void changeText()
        {
            string locText = string.Empty;
            // A positive locID is cast to the enum and takes priority over locType. Zero or a
            // negative value falls back to locType.
            if(locID > 0)
            {
                locText = LMMonoSingleton<LocManager>.GetInstance().GetText((enLanguage_SUPERDRAGON)locID);
            }
            else
            {
                locText = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
            }
            if (locText != null && locText.Length > 0)
            {
                // A <br> tag from the text table becomes a newline, and {CM} becomes a literal
                // comma.
                locText = locText.Replace("<br>", "\n");
                locText = locText.Replace("{CM}", ",");
                if (this.GetComponent<Text>() != null)
                    this.GetComponent<Text>().text = locText;
                else
                    Debug.Log("-------------loc error---------" + this.gameObject.name);
            }
            else
            {
                this.GetComponent<Text>().text = string.Empty;
            }
            return;

        }

        public void SetLocId(int locID)
        {
            this.locID = locID;
            changeText();
        }

        public void SetLocId(enLanguage_SUPERDRAGON locLan)
        {
            this.locID = (int)locLan;
            changeText();
        }
    }
}
