/*
 * Collects cards into a pending selection by click or by dragging a touch across them, showing
 * each card's overlay. When the first touch ends or is cancelled, each collected card toggles its
 * height and the selection list is emptied. cardList and cardNum are added to and removed from
 * together.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SelectManager : MonoBehaviour
{
    public static SelectManager Instance;
    private List<Transform> cardList = new List<Transform>();
    private float initYValue;
    private bool  isHold;
    private bool isCard;
    private List<int> cardNum = new List<int>();
    private float outYValue = 34;

    private void Awake()
    {
        Instance = this;
    }
    void Start ()
    {
        cardList = new List<Transform>();
        isHold = false;
        cardList.Clear();
    }
	
	void Update ()
	{
        if (Input.touchCount == 0)
        {
            return;
        }

        // Only the first touch is read; a Moved phase turns on drag collection in SmoothAddCards.
        if (Input.GetTouch(0).phase == TouchPhase.Moved)
	    {
	        isHold = true;
	    }

        if(Input.GetTouch(0).phase==TouchPhase.Ended||Input.GetTouch(0).phase==TouchPhase.Canceled)
	    {
	        isHold = false;
            MouseEnterCard();
	        cardList.Clear();
	    }
    }

    public void SmoothAddCards(Transform cardTrans)
    {
        Debug.Log("当前拖拽状态"+isHold);
        if (isHold)
        {
            if (!cardList.Contains(cardTrans))
            {
                cardList.Add(cardTrans);
                cardNum.Add(int.Parse(cardTrans.name));
                cardTrans.GetComponent<CardMove>().SetBlack(true);
            }
            else
            {
                // Entering a card that is already collected removes the most recent addition, so
                // dragging back over cards unselects them in reverse order.
                cardList[cardList.Count - 1].GetComponent<CardMove>().SetBlack(false);
                cardList.RemoveAt(cardList.Count-1);
                cardNum.RemoveAt(cardNum.Count-1);
            }
            
        }
    }

    public void ClickAddCards(Transform cardTrans)
    {
        cardList.Add(cardTrans);
        cardNum.Add(int.Parse(cardTrans.name));
        cardTrans.GetComponent<CardMove>().SetBlack(true);
        Debug.Log("当前点击起来的卡组为"+cardList.Count);
        isCard = true;
    }

    private void MouseEnterCard()
    {
        isCard = false;
        for (int i = 0; i < cardList.Count; i++)
        {
            // A card exactly at initYValue rises to outYValue (34) over 0.3 seconds; a card at any
            // other height, such as 34, drops back to initYValue.
            float yValue = cardList[i].localPosition.y == initYValue ? outYValue : initYValue;
            cardList[i].DOLocalMoveY(yValue, 0.3f);
            cardList[i].GetComponent<CardMove>().SetBlack(false);
        }
    }
}
