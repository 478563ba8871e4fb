/*
 * Keeps a UI Text in step with the localized string for locID. The text is refreshed on every
 * enable and each time SetLocId changes the ID. changeText looks the ID up through the LocManager
 * singleton using Game17NewLocManager. It then turns the inline tags into real characters before
 * writing the result to the Text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
	/// <summary>
	/// Multilingual-Text
	/// </summary>
	public class UGUIGame17NewLocText : MonoBehaviour {

        public int locID;
        public enLanguage_FIVEDRAGONNEW locType;

        // Use this for initialization
        void Start () {

		}

        void OnEnable(){
        	changeText();
        }
		
        /// <summary>
        /// 文字切換
        /// </summary>
	    public void changeText()
	    {
			string locText = string.Empty;

			// An ID of zero or below skips the lookup, so the Text ends up cleared.
			if ( locID > 0 )
			{
		        locText = LMMonoSingleton<LocManager>.GetInstance().GetText<Game17NewLocManager>(locID);
			}

		    if(locText != null && locText.Length > 0)
		    {
		        // "<br>" becomes a newline and "<cm>" becomes a comma.
		        locText = locText.Replace("<br>", "\n");
		        locText = locText.Replace("<cm>", ",");
		        if(GetComponent<Text>() != null)
		        {
		            GetComponent<Text>().text = locText;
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

        ///<summary>
        ///轉換要翻譯的對象。(2016/10/20 added)
        ///</summary>
        public void SetLocId(int locID)
        {
            this.locID = locID;
            changeText();
        }

        ///<summary>
        ///轉換要翻譯的對象。(2016/10/20 added)
        ///</summary>
        public void SetLocId(enLanguage_FIVEDRAGON locLan)
        {
            // The enum's numeric value is stored as the ID and then looked up like any other
            // locID.
            this.locID = (int)locLan;
            changeText();
        }
		
	}

}
