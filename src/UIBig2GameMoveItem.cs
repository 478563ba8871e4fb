/*
 * Shows one history entry from a '/'-separated string: either a game-start line alone, or a head
 * icon with a move text.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2GameMoveItem : MonoBehaviour
{
	[SerializeField] private Text gameStart;
	[SerializeField] private Text playMove;
	[SerializeField] private Image head;
	[SerializeField] private GameObject infoParent;

	[HideInInspector]
	public string mFixPlayInfo;

	[HideInInspector]
	public int mCurNum;

	public void SetDisplay (string data,int name)
	{
		this.transform.name = name.ToString();
		this.mCurNum = name;
		mFixPlayInfo = data;
		// A first field of "*" shows only field 1 as game-start text. A first field of "*1" takes
		// the head icon from field 1 and the text from field 2. Otherwise, e.g. "7/abc", field 0
		// gives the icon and field 1 the text.
		string[] a = data.Split ('/');
		if (a [0] == "*") {
			infoParent.SetActive (false);
			gameStart.gameObject.SetActive (true);
			gameStart.text = a [1];
		} else {
			infoParent.SetActive (true);
			gameStart.gameObject.SetActive (false);
			if (a [0] == "*1") {
				this.head.sprite = UGUITools.GetHeadSprite(int.Parse (a [1]));
				playMove.text = a [2];
			} else {
				this.head.sprite = UGUITools.GetHeadSprite(int.Parse (a [0]));
				playMove.text = a [1];
			}
		}
	}
}
