/*
 * Plays the end-of-round results panel for Big Two. ShowAnimation sizes the background, sorts the
 * players and starts one ShowPep coroutine for each named player. After 0.2 s, ShowPep slides that
 * row in and fills its head, name, win or loss styling and remaining-card count. CoinAnimat waits
 * 1.1 s, then reveals each row's arrow and coin amount and shows the OK button. OnEnable resets
 * the rows and OnDisable hides OK, so each showing starts from the same layout.
 */
using System;
using System.Collections;
using Big2Proto;
using ClientProto;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIGame14Result : MonoBehaviour
{
	[SerializeField]
	private Button okBtn;

	/// <summary>
	/// One row object per player, indexed by sorted result position rather than by seat.
	/// </summary>
	[SerializeField]
	private GameObject[] people;

	[SerializeField]
	private Sprite[] arraw;

	[SerializeField]
	private Sprite[] cardN;

	[SerializeField]
	private Sprite[] AddOrDown;

	[SerializeField]
	private Font[] winOrLose;

	[SerializeField]
	private Transform bkgBlack;

	[SerializeField]
	private Transform myOBj;

	private void Start()
	{
	}

	private void Update()
	{
		// Portrait doubles the panel's scale. A square screen counts as portrait.
		if (Screen.width > Screen.height)
		{
			myOBj.localScale = new Vector3(1f, 1f, 1f);
		}
		else
		{
			myOBj.localScale = new Vector3(2f, 2f, 1f);
		}
	}

	private void OnEnable()
	{
		okBtn.onClick.AddListener(ClosepPage);
		for (int i = 0; i < 4; i++)
		{
			// Resets row i to x 621 and y 142 - 90i (142, 52, -38, -128) with its arrow and coin
			// hidden, ready for ShowPep to slide it in.
			people[i].transform.localPosition = new Vector3(621f, (float)(142 - i * 90));
			people[i].transform.Find("ImageAr").gameObject.SetActive(false);
			people[i].transform.Find("Coin").gameObject.SetActive(false);
		}
	}

	private void OnDisable()
	{
		// Hiding OK here means it reappears only when CoinAnimat finishes during the next showing.
		okBtn.gameObject.SetActive(false);
		okBtn.onClick.RemoveListener(ClosepPage);
	}

	public void ShowAnimation(Big2Proto.CmpPlayer[] gameStart, SC_CMD_ROOM_ENTER_body roomEnterBody, int mCurSitNum, int mCardN)
	{
		// Background height is 100 per room member plus 80; 4 members give a 490 by 480 box.
		bkgBlack.GetComponent<RectTransform>().sizeDelta = new Vector2(490f, (float)(roomEnterBody.memberlist.Length * 100 + 80));
		// Entries with a nickName sort by winJetton, highest first. Entries without one sort after
		// them. Row index i follows this sorted order.
		Array.Sort(gameStart, delegate(Big2Proto.CmpPlayer p1, Big2Proto.CmpPlayer p2)
		{
			// Example: named players with winJetton 50, -20 and -30 land in rows 0, 1 and 2 in
			// that order.
			if (p1.nickName != null && p2.nickName != null)
			{
				return p2.winJetton.CompareTo(p1.winJetton);
			}
			return (p1.nickName == null).CompareTo(p2.nickName == null);
		});
		for (int i = 0; i < gameStart.Length; i++)
		{
			if (gameStart[i].nickName != null)
			{
				// Rows without a nickName get no ShowPep call, so their head, name and card fields
				// are not updated.
				StartCoroutine(ShowPep(i, gameStart[i], roomEnterBody, mCurSitNum, mCardN));
			}
		}
		StartCoroutine(CoinAnimat(gameStart));
	}

	private IEnumerator CoinAnimat(Big2Proto.CmpPlayer[] gameStart)
	{
		yield return new WaitForSeconds(1.1f);
		for (int i = 0; i < gameStart.Length; i++)
		{
			people[i].transform.Find("ImageAr").gameObject.SetActive(true);
			people[i].transform.Find("Coin").gameObject.SetActive(true);
			UIGame14Root.GetInstance().ChangeTextCount(gameStart[i].winJetton, people[i].transform.Find("Coin/Text").GetComponent<Text>(), false, true, null, 0L, false, 0.5f);
		}
		okBtn.gameObject.SetActive(true);
	}

	private IEnumerator ShowPep(int i, Big2Proto.CmpPlayer pop, SC_CMD_ROOM_ENTER_body roomEnterBody, int mCurSitNum, int mCardN)
	{
		yield return new WaitForSeconds(0.2f);
		people[i].transform.DOLocalMoveX(-129f, 0.1f);
		for (int j = 0; j < roomEnterBody.memberlist.Length; j++)
		{
			if (pop.playerid == roomEnterBody.memberlist[j].id)
			{
				// Head and name come from the room member whose id equals the result's playerid.
				// The member's icon string is parsed into a head sprite index.
				people[i].transform.Find("ImageHead").GetComponent<Image>().sprite = UGUITools.GetHeadSprite(int.Parse(roomEnterBody.memberlist[j].icon));
				people[i].transform.Find("TextName").GetComponent<Text>().text = pop.nickName;
			}
		}
		people[i].transform.Find("ImageBack").gameObject.SetActive(false);
		// ImageBack is turned on only for the row whose CharId matches the mCurSitNum argument.
		if (pop.CharId == mCurSitNum)
		{
			people[i].transform.Find("ImageBack").gameObject.SetActive(true);
		}
		// A positive winJetton uses index 0 of the arrow, coin-sprite and font arrays and shows
		// the crown. Zero or a negative amount uses index 1 and hides the crown.
		if (pop.winJetton > 0)
		{
			people[i].transform.Find("ImageCrown").gameObject.SetActive(true);
			people[i].transform.Find("ImageAr/ImageA").GetComponent<Image>().sprite = arraw[0];
			people[i].transform.Find("Coin").GetComponent<Image>().sprite = AddOrDown[0];
			people[i].transform.Find("Coin/Text").GetComponent<Text>().font = winOrLose[0];
		}
		else
		{
			people[i].transform.Find("Coin/Text").GetComponent<Text>().font = winOrLose[1];
			people[i].transform.Find("Coin").GetComponent<Image>().sprite = AddOrDown[1];
			people[i].transform.Find("ImageCrown").gameObject.SetActive(false);
			people[i].transform.Find("ImageAr/ImageA").GetComponent<Image>().sprite = arraw[1];
		}
		for (int k = 0; k < 4; k++)
		{
			// The local seat is matched against UIGame14Root.mCurSitNum and shows the mCardN
			// argument. Other seats take myCardNum from the mGame14PlayerArray entry whose
			// mCurPosition equals CharId.
			if (pop.CharId == UIGame14Root.GetInstance().mCurSitNum)
			{
				// Counts above 9 show ImageD with cardN[count - 10], e.g. 13 uses cardN[3]. Counts
				// 1 to 9 show Image with cardN[count], e.g. 7 uses cardN[7]. A count of 0 hides
				// the card box.
				if (mCardN > 9)
				{
					people[i].transform.Find("ImageCard/ImageD").gameObject.SetActive(true);
					people[i].transform.Find("ImageCard/Image").gameObject.SetActive(false);
					people[i].transform.Find("ImageCard/ImageD/Image").GetComponent<Image>().sprite = cardN[mCardN - 10];
				}
				else if (mCardN == 0)
				{
					people[i].transform.Find("ImageCard").gameObject.SetActive(false);
				}
				else
				{
					people[i].transform.Find("ImageCard/ImageD").gameObject.SetActive(false);
					people[i].transform.Find("ImageCard/Image").gameObject.SetActive(true);
					people[i].transform.Find("ImageCard/Image").GetComponent<Image>().sprite = cardN[mCardN];
				}
			}
			else if (pop.CharId == UIGame14Root.GetInstance().mGame14PlayerArray[k].mCurPosition)
			{
				people[i].transform.Find("ImageCard").gameObject.SetActive(true);
				Debug.Log("当前的剩余卡牌数为+++++++++++++" + UIGame14Root.GetInstance().mGame14PlayerArray[k].myCardNum);
				int myCardNum = UIGame14Root.GetInstance().mGame14PlayerArray[k].myCardNum;
				Debug.Log("当前的座位号是" + pop.CharId + "   剩余牌数为" + myCardNum);
				// Same display rule as the local seat: above 9 uses ImageD and cardN[count - 10],
				// 1 to 9 uses cardN[count], and 0 hides ImageCard.
				if (myCardNum > 9)
				{
					people[i].transform.Find("ImageCard/ImageD").gameObject.SetActive(true);
					people[i].transform.Find("ImageCard/Image").gameObject.SetActive(false);
					people[i].transform.Find("ImageCard/ImageD/Image").GetComponent<Image>().sprite = cardN[myCardNum - 10];
				}
				else if (myCardNum == 0)
				{
					people[i].transform.Find("ImageCard").gameObject.SetActive(false);
				}
				else
				{
					people[i].transform.Find("ImageCard/ImageD").gameObject.SetActive(false);
					people[i].transform.Find("ImageCard/Image").gameObject.SetActive(true);
					people[i].transform.Find("ImageCard/Image").GetComponent<Image>().sprite = cardN[myCardNum];
				}
			}
		}
	}

	private void ClosepPage()
	{
		UGUITools.Pop(UGUITools.S_GAME14_BIG2Result);
	}
}
