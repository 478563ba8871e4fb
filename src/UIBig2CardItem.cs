/*
 * Shows one recorded play as up to five card images, keeping the raw string and the item's index,
 * which is also used as its name.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2CardItem : MonoBehaviour
{
	//记录发过来的牌的数据，用于要不起点击打出时的发牌
	[HideInInspector]
	public string mFixPlayInfo;

	[HideInInspector]
	public int mCurNum;

	public void SetCardData (string cardData,int a)
	{
		mFixPlayInfo = cardData;
		this.mCurNum = a;
		name = a.ToString ();
		for (int i = 0; i < 5; i++) {
			transform.GetChild (i).gameObject.SetActive (false);
		}

		string[] cardInfo = cardData.Split ('?');
		gameObject.SetActive (true);
		// The data is '?'-terminated, so the last split piece is skipped. For example, "5?21?"
		// shows cards 5 and 21 on children 0 and 1.
		for (int i = 0; i < cardInfo.Length - 1; i++) {
			transform.GetChild (i).gameObject.SetActive (true);
			int pokerId = int.Parse (cardInfo [i]);
			transform.GetChild (i).GetComponent<Image> ().sprite = UIGame14Root.GetInstance ().GetPokerSprite (pokerId);
		}
	}
		


}
