/*
 * Shows localized text on the sibling Text component and looks it up again each time the object is
 * enabled or given a new ID. A positive locID takes precedence over the locType field.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game18
{
	/// <summary>
	/// Lanugage Text field
	/// </summary>
	public class UGUIGame18LocText : MonoBehaviour {

		/// <summary>
		/// Lanugage ID
		/// </summary>
		public int locID;
		public enLanguage_CASHCOVE locType;
		void Start () {
		}

		void OnEnable()
		{
			changeText ();
		}

		public void changeText()
		{
			string locText = string.Empty;
			if (locID > 0) {
				locText = LMMonoSingleton<LocManager>.GetInstance ().GetText ((enLanguage_CASHCOVE)locID);
			}
			else {
				locText = LMMonoSingleton<LocManager>.GetInstance ().GetText (locType);
			}

			if(locText != null && locText.Length > 0)
			{
				// Translation strings carry <br> for line breaks and {CM} for commas, so
				// "A{CM}B<br>C" is shown as "A,B" followed by "C" on a new line.
				locText = locText.Replace ("<br>", "\n");
				locText = locText.Replace ("{CM}", ",");
				if(GetComponent<Text>()!=null)
					GetComponent<Text>().text = locText;
				else
					Debug.Log ("-------------loc error---------" + this.gameObject.name);
			}
			else{
				GetComponent<Text> ().text = string.Empty;
			}
		}

		public void SetLocId(int locID)
		{
			this.locID = locID;
			changeText ();
		}

		public void SetLocId(enLanguage_CASHCOVE locLan)
		{
			locID = (int)locLan;
			changeText ();
		}
	}
}
