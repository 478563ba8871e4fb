/*
 * Keeps the player's hand as numbers of the form suit*100+rank, converted from server card ids by
 * GetPokerNum, and draws it into two mirrored sets of UI objects; each field ending in S is
 * updated alongside its partner. Selected loose cards are tracked by position in cardIndex, and
 * player-made groups live in cardGroup under keys 1 to 6, with the selected one in groupIndex.
 * JudgeCard classifies a selection into handCType and shows the GROUP/UNGROUP button, and
 * IfGreaterLast checks that selection against the previous play. ReciveData is the hint engine.
 * The Find* methods search originalCopy, where ranks 1 and 2 are lifted to 14 and 15, for plays
 * that beat the previous one and cache the results until the hand, type or top card changes. Each
 * further call moves index and start on to the next candidate, first among loose cards and then
 * among groups.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CardDataManager : MonoBehaviour
{
    /// <summary>
    /// Loose hand cards that are in no group, as suit*100+rank with ranks 1 to 13. WeiterData keeps
    /// them in play order: 3 to K, then aces, then 2s. A position here is the hand slot number
    /// minus one, and it is the kind of value cardIndex holds.
    /// </summary>
    private List<int> originalCard = new List<int>();
    /// <summary>
    /// The same cards in the same order, with rank 1 raised to 14 and rank 2 to 15, so the list
    /// rises by play strength. Every Find* search stores positions into this list. It is rebuilt by
    /// AOr2Add13 and RemoveH.
    /// </summary>
    private List<int> originalCopy = new List<int>();
    [HideInInspector]
    public List<int> cardIndex = new List<int>();
    [HideInInspector]
    public Dictionary<int, List<int>> cardGroup = new Dictionary<int, List<int>>();
    /// <summary>
    /// Search results keyed from 0. Depending on the search they are position lists of pairs,
    /// triples or quads in originalCopy, or whole straight flushes. RescreenCard clears them.
    /// </summary>
    private Dictionary<int, List<int>> lastCardType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Scratch results: either position pairs used to build full houses, or per-suit position lists
    /// under keys 1 to 4 used to build flushes.
    /// </summary>
    private Dictionary<int, List<int>> fairType = new Dictionary<int, List<int>>();
    /// <summary>
    /// Five-card candidates (full house, four of a kind, straight or flush), each stored as five
    /// positions in originalCopy and keyed from 0.
    /// </summary>
    private Dictionary<int, List<int>> fiveCardType = new Dictionary<int, List<int>>();

    [SerializeField] private Transform cardNormal;
    [SerializeField] private Transform groupCard;
    private Vector3 firstCard = new Vector3(-342, 0, 0);
    [SerializeField]private Button groupBtn;
    [SerializeField] private Sprite[] img;
    [SerializeField] private GameObject[]gruopButton;

    [SerializeField] private Transform cardNormalS;
    [SerializeField] private Transform groupCardS;
    [SerializeField]private Button groupBtnS;
    [SerializeField] private GameObject[]gruopButtonS;
    
    /// <summary>
    /// Key of the selected group, or 0 when none is selected. Keys start at 1, so 0 can never name
    /// a group.
    /// </summary>
    private int groupIndex=0;
    private List<int> acceptCard = new List<int>();
    /// <summary>
    /// Becomes true once ReciveData has built search results for the current hand and previous
    /// play. While it is true, the Find* methods reuse those results and AOr2Add13 leaves
    /// originalCopy alone.
    /// </summary>
    private bool screenCard;

    /// <summary>
    /// index is the cursor into the current search results: -1 means none chosen or past the end,
    /// and -2 marks the end of the group pass so the next call wraps to the first loose candidate.
    /// start is the next group key to try, or -1 past the last; it is also the expected rank in
    /// Judge1_5/Judge2_6, so it must be 1 when GetAllStraight runs. start2 counts run length in the
    /// recursive scans. lastNum is the previous top card used for the cache check.
    /// </summary>
    private int index = -1, start = 1,start2=1,lastNum = -1;

    /// <summary>
    /// Records whether the current selection came from loose cards or a group; ClickGroup uses it
    /// to choose between grouping and ungrouping.
    /// </summary>
    private enum cardType{
        normal=0,
        group=1
    }
    [HideInInspector]
    public bool isClickBth = false;
    [HideInInspector]
    public bool isOutOfLastCard;
    /// <summary>
    /// Set true by ReciveData in query mode (getMt) when some play beats the previous one, and also
    /// when there is no previous play.
    /// </summary>
    [HideInInspector]public bool MThanL = false;
    private List<int> copy = new List<int>();
    private cardType type;
    /// <summary>
    /// The previous play's category that the cached search results were built for. A different
    /// category forces a new search.
    /// </summary>
    private pokerType pType;
    [HideInInspector]
    public pokerType handCType;
    

    //当前手牌总数
    public int handCardCount{
        get{ return originalCard.Count;}
    }

    static CardDataManager _instence;
	void Awake ()
	{
		// GetInstance returns the last instance whose Awake ran, and null before any has.
		_instence = this;
	}

    // Use this for initialization
    void Start()
    {

	}

    public static CardDataManager GetInstance()
    {
        return _instence;
    }

    // Update is called once per frame
    void Update()
    {

    }
    #region --ClickEvent--
    /// <summary>
    ///  点击原始手牌
    /// </summary>
    /// <param name="go"></param>
    public void ClickCard1(GameObject go)
    {
        Debug.Log("点击原始卡组  要把组合卡组归零");
        // go.name is the 1-based slot number while cardIndex holds 0-based positions, hence the
        // -1. Only the visuals change here: a card outside the selection is lifted to y 34 with
        // its back overlay shown, and a selected one is put back at y 0. cardIndex itself is
        // replaced by ClickCard1New.
        if (!cardIndex.Contains(int.Parse(go.name)-1))
        {
            Debug.Log("原始卡组抬起++++++++");
            go.transform.Find("back").gameObject.SetActive(true);
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 34, 0);
        }
        else
        {
            Debug.Log("原始卡组放下++++++++++++");
            go.transform.localPosition = new Vector3(go.transform.localPosition.x, 0, 0);
            go.transform.Find("back").gameObject.SetActive(false);
        }

    }
    public void ClickCard1New(List<int> goName)
    {
        // The whole selection is replaced rather than toggled, then classified as loose cards,
        // which also sets the button to GROUP.
        cardIndex.Clear();
        type = cardType.normal;
        for (int i = 0; i < goName.Count; i++)
        {
         
            cardIndex.Add(goName[i]);
        }
        JudgeCard(type);
    }
    /// <summary>
    /// 点击组合手牌
    /// </summary>
    /// <param name="go"></param>
    public void ClickCard2(GameObject go)
    {

        // The decision reads groupIndex before ClickCard2New updates it, so this method must be
        // called first; the hint methods keep that order. Clicking the already selected group
        // lowers it and hides both buttons.
        int goName = int.Parse(go.name);
        Debug.Log("当前组合卡组为:"+goName+"当前的groupIndex"+groupIndex);
        if (groupIndex == 0 || groupIndex != goName)
        {
            Debug.Log("组合卡组抬起");
            groupCard.Find(goName.ToString()).localPosition = new Vector3(groupCard.Find(goName.ToString()).localPosition.x, 34, 0);
             groupCardS.Find(goName.ToString()).localPosition = new Vector3(groupCardS.Find(goName.ToString()).localPosition.x, 34, 0);
            ShowMask(groupCard.Find(goName.ToString()).gameObject,true);
            ShowMask(groupCardS.Find(goName.ToString()).gameObject,true);
        }
        else if (groupIndex == goName)
        {
            Debug.Log("组合卡组放下");
            groupCard.Find(goName.ToString()).localPosition = new Vector3(groupCard.Find(goName.ToString()).localPosition.x, 0, 0);
             groupCardS.Find(goName.ToString()).localPosition = new Vector3(groupCardS.Find(goName.ToString()).localPosition.x, 0, 0);
            ShowMask(groupCard.Find(goName.ToString()).gameObject,false);
            ShowMask(groupCardS.Find(goName.ToString()).gameObject,false);
            groupBtn.gameObject.SetActive(false);
             groupBtnS.gameObject.SetActive(false);
        }
    }
    public void ClickCard2New(int nameNum)
    {
        // Clicking the selected group again only clears groupIndex. Any other group becomes the
        // selection and is classified. cardIndex is cleared either way, so a loose selection and a
        // group selection never exist together.
        type = cardType.group;
        cardIndex.Clear();
        if(groupIndex==0||groupIndex!=nameNum)
        {
            JudgeCard(type,nameNum.ToString());
            groupIndex = nameNum;

          
        }else{
            groupIndex = 0;
        }
    }
    private void ShowMask(GameObject go,bool show){
        // Assumes every group object has at least five children, each with a 'back' overlay, even
        // when the group holds fewer cards. The overlay marks the group as selected.
        for (int j = 0; j < 5; j++)
        {
            go.transform.GetChild(j).Find("back").gameObject.SetActive(show);
        }
       
    }
    /// <summary>
    /// 判断点中牌是 手牌 还是组合牌
    /// </summary>
    /// <param name="type"></param>
    /// <param name="name"></param>
    private void JudgeCard(cardType type,string name=null){
        List<int>cardCopy = new List<int>();
        // Both buttons start hidden and are shown again only when a combination is recognised
        // below.
        groupBtn.gameObject.SetActive(false);
         groupBtnS.gameObject.SetActive(false);
        //点了手牌
        if(type==cardType.normal){
           groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "GROUP";
              groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[0];
            groupBtnS.transform.Find("Text").GetComponent<Text>().text = "GROUP";
            // Sorting the positions from high to low makes cardCopy follow the hand order
            // backwards, which keeps equal ranks next to each other.
            if(cardIndex.Count>=2){
                cardIndex.Sort(delegate(int x,int y){
                    if(x>y){
                        return -1;
                    }else if(x<y){
                        return 1;
                    }else{
                        return 0;
                    }
                   
                });
            }
            for (int i = 0; i < cardIndex.Count; i++)
            {
                Debug.Log("当前点击起来的数为"+cardIndex[i]+"转换后为"+originalCard[cardIndex[i]]);
                cardCopy.Add(originalCard[cardIndex[i]]);
            }

        } else if(type==cardType.group)
        {
            groupBtn.transform.Find("Image").GetComponent<Image>().sprite = img[1];
            groupBtn.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";
             groupBtnS.transform.Find("Image").GetComponent<Image>().sprite = img[1];
           groupBtnS.transform.Find("Text").GetComponent<Text>().text = "UNGROUP";

            // Only the last character of the name is read as the key, which is enough for keys 1
            // to 6.
            int index = int.Parse(name.Substring(name.Length-1,1));
            // cardCopy is a new list, so the in-place sort that Straight does below never reorders
            // the stored group.
            for (int i = 0; i < cardGroup[index].Count; i++)
            {
                cardCopy.Add(cardGroup[index][i]);
            }

        }
        
          
        
        bool flush = false;
        bool straight = false;
        handCType = pokerType.zero;
        // The order of these checks matters. Pair and Triple set handCType themselves, and later
        // matches overwrite earlier ones. Straight also sorts cardCopy by rank in place, which
        // puts equal ranks side by side before FourKind and FullHouse test fixed positions. Two to
        // four cards that form no pair or triple leave handCType at zero.
        if (cardCopy.Count >= 2)
        {
            // 判断 手牌中的牌型
            if (Pair(cardCopy))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是对子");
            }
             if (Triple(cardCopy))
            {
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三条");
            }
          
             if (Straight(cardCopy))
            {
                handCType = pokerType.straight;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                straight = true;
                Debug.Log("是顺子");
            }
             if (Flush_1(cardCopy))
            {
                handCType = pokerType.flush;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                flush = true;
                Debug.Log("是同花");
            }
            // A straight and a flush together overwrite either single result. Example: 305, 306,
            // 307, 308, 309 pass both checks and become SFlush.
            if (straight && flush)
            {
                handCType = pokerType.SFlush;
                groupBtn.gameObject.SetActive(true);
                 groupBtnS.gameObject.SetActive(true);
                Debug.Log("是同花顺");
            }
            if (FourKind(cardCopy))
            {
                handCType = pokerType.fourKind;
                groupBtn.gameObject.SetActive(true);
                 groupBtnS.gameObject.SetActive(true);
                Debug.Log("是四带一");
            }
             if (FullHouse(cardCopy))
            {
                handCType = pokerType.fullHouse;
                groupBtn.gameObject.SetActive(true);
                groupBtnS.gameObject.SetActive(true);
                Debug.Log("是三代二");
            }
        }
        else if(cardCopy.Count==1){

            // A single card always counts as a single. Only handCType is set; no button is shown.
            handCType = pokerType.single;
        }
        else
        {
          
            Debug.Log("什么牌型都不是");       
            handCType = pokerType.zero;
        }
       
    }
    /// <summary>
    /// 判断上家出的牌是否大于自己的牌
    /// </summary>
    /// <param name="type"></param>
    /// <param name="data"></param>
    /// <param name="mustCard">一定要出的牌</param>
    public void IfGreaterLast(pokerType type,List<int> data,int mustCard=0)
    {
        int lastCard = 0;
        acceptCard.Clear();
        isOutOfLastCard = false;
        List<int> origCardCopy = new List<int>();
        // The compared cards are the selected loose cards or, failing that, the selected group.
        // With neither, the method returns early and isOutOfLastCard stays false.
        if (cardIndex.Count > 0)
        {
            
            for (int i = 0; i < cardIndex.Count; i++)
            {
                origCardCopy.Add(originalCard[cardIndex[i]]);
            }
        }
        else
        {
            if (groupIndex == 0)
            {
                return;
            }
            // A copy, so the SortNormal and Sort calls below neither reorder nor add 13 to the
            // group held in cardGroup, which is played and removed by its values.
            origCardCopy = new List<int>(cardGroup[groupIndex]);
        }

        if(origCardCopy.Count==0)
        {
            return;
        }
        // A required card, given in the hand's own value form, must be in the selection; if it is
        // missing the method returns false. If it is present, isOutOfLastCard becomes true here,
        // and nothing below sets it back to false.
        if (mustCard > 0)
        {
            for (int i = 0; i < origCardCopy.Count; i++)
            {
                if (mustCard == origCardCopy[i])
                {
                    isOutOfLastCard = true;
                    break;
                }
                else if (i == origCardCopy.Count - 1)
                {
                    print("当前必须包含" + mustCard);
                    return;
                }
            }
        }


        // The previous play is converted and sorted as in ReciveData. lastCard receives its
        // deciding card, with ranks 1 and 2 lifted to 14 and 15. With no previous play, lastCard
        // stays 0.
        if (data.Count > 0)
        {
            for (int i = 0; i < data.Count; i++)
            {
                acceptCard.Add(GetPokerNum(data[i]));
            }
            acceptCard = SortNormal(acceptCard, type);
            print("当前上家出的牌最大1的数为" + acceptCard[acceptCard.Count - 1]);
            GetMaxNum(type, data, ref lastCard);
            print("当前上家出的牌最大2的数为" + lastCard);
        }

        // An unrecognised selection cannot be played. When a required card was asked for,
        // handCType is set to single before returning.
        if (handCType == pokerType.zero)
        {
            if (mustCard > 0)
            {
                mustCard = 0;
                handCType = pokerType.single;
            }
            return;
        }

        // This branch handles a five-card previous play. SortNormal raises aces to 14, except for
        // the one lowered in a straight with a 3 or in any straight flush. A second sort then puts
        // higher ranks toward the front. Below, [0] is read as the top card and [2] as a card of
        // the triple or quad.
        if (data.Count == 5)
        {
            origCardCopy = SortNormal(origCardCopy, handCType);
            origCardCopy.Sort(delegate (int x, int y) {
                if (x % 100 > y % 100)
                {
                    return -1;
                }
                else
                    return 0;
            });        
            if (handCType == type)
            {

                switch (type)
                {
                    case pokerType.fullHouse:
                    case pokerType.fourKind:
                        // Ranks 2 and 1 count as 15 and 14 here. Example: a previous 3-3-9-9-9
                        // gives lastCard rank 9, and a selection with a triple of 2s reads 15 at
                        // [2], so it wins.
                        if (lastCard % 100 < (origCardCopy[2] % 100 == 2 ? 15 : (origCardCopy[2] % 100 == 1 ? 14 : origCardCopy[2] % 100)))
                        {
                            isOutOfLastCard = true;
                        }
                        break;

                    case pokerType.straight:
                    case pokerType.flush:
                    case pokerType.SFlush:
                        print("当前我的最大值为：" + origCardCopy[0]);
                        // The higher top rank wins; on equal rank, the suit digit (value / 100)
                        // decides.
                        if (lastCard % 100 < origCardCopy[0] % 100)
                        {
                            isOutOfLastCard = true;
                        }else if(lastCard%100 == origCardCopy[0] % 100)
                        {
                            if(lastCard/100<origCardCopy[0] / 100)
                            {
                                isOutOfLastCard = true;
                            }
                        }
                        break;

                }

            }
            else if (handCType > type)
            {
                // A different five-card category wins only if it comes later in the pokerType
                // declaration.
                isOutOfLastCard = true;
            }
        }
        else
        {
            // For fewer than five cards, the category must match and the first card decides, since
            // every card of a single, pair or triple shares one rank. Example: a previous single
            // 302 gives lastCard 315. A selected 402 reads as rank 15, which is equal, and suit 4
            // beats suit 3.
            if (handCType == type)
            {
                if (lastCard % 100 < (origCardCopy[0] % 100 == 2 ? 15 : (origCardCopy[0] % 100 == 1 ? 14 : origCardCopy[0] % 100)))
                {
                    isOutOfLastCard = true;
                }else if(lastCard%100 == (origCardCopy[0] % 100 == 2 ? 15 : (origCardCopy[0] % 100 == 1 ? 14 : origCardCopy[0] % 100)))
                {
                    if(lastCard/100<origCardCopy[0]/100)
                    {
                        isOutOfLastCard = true;
                    }
                }
            }
            else if (type == pokerType.zero && handCType != pokerType.zero)
            {
                // There is no previous play, so any recognised selection may lead.
                isOutOfLastCard = true;
            }

        }

        

    }
    /// <summary>
    /// 放下组合卡组
    /// </summary>
    public void PutDownGroupCard()
    {
        // Lowers the selected group in both layouts and clears the group selection; cardIndex is
        // not touched.
        if(groupIndex!=0)
        {
            groupCard.Find(groupIndex.ToString()).localPosition = new Vector3(groupCard.Find(groupIndex.ToString()).localPosition.x, 0, 0);
            ShowMask(groupCard.Find(groupIndex.ToString()).gameObject,false);
             groupCardS.Find(groupIndex.ToString()).localPosition = new Vector3(groupCardS.Find(groupIndex.ToString()).localPosition.x, 0, 0);
            ShowMask(groupCardS.Find(groupIndex.ToString()).gameObject,false);
        }
        groupIndex = 0;
    }
    /// <summary>
    ///  放下手牌点击的牌
    /// </summary>
    public void PutDownCard()
    {
        // Resets all six group slots and all thirteen hand slots in both layouts, whatever is
        // selected. The selection data, cardIndex and groupIndex, is not changed here.
        for (int i = 1; i <= 6; i++)
        {
            groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x, 0, 0);
            ShowMask(groupCard.Find(i.ToString()).gameObject,false);

             groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x, 0, 0);
            ShowMask(groupCardS.Find(i.ToString()).gameObject,false);
        }
        for (int i = 1; i <= 13; i++)
        {
            cardNormal.Find(i.ToString()).localPosition = new Vector3(cardNormal.Find(i.ToString()).localPosition.x, 0, 0);
            cardNormal.Find(i.ToString() + "/back").gameObject.SetActive(false);

             cardNormalS.Find(i.ToString()).localPosition = new Vector3(cardNormalS.Find(i.ToString()).localPosition.x, 0, 0);
            cardNormalS.Find(i.ToString() + "/back").gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 点击组合按钮
    /// </summary>
    public void ClickGroup()
    {
        // Grouping or ungrouping moves cards, so any cached positions are stale. Clearing
        // screenCard makes the next ReciveData search again.
        screenCard = false;
        groupBtn.gameObject.SetActive(false);
        groupBtnS.gameObject.SetActive(false);
        PutDownCard();
        switch (type)
        {
            case cardType.normal:
                // HiddenCard, given the object named CardNormal, moves the selected cards into a
                // new group through RemoveHand. ShowCard then shows any group slot that is still
                // hidden.
                HiddenCard(cardNormal.gameObject, cardIndex);
                ShowCard(groupCard);
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_Group));
                break;
            case cardType.group:
                RemoveGroup();
                SoundManager.GetInstance().PlaySound(LocManager.GetInstance().GetSoundName(enSound_BigTwo.BigTwo_UnGroup));
                break;

        }
    }
    #endregion
    private void RemoveHand(List<int> handIndexes)
    {

        // The group stores values, not positions, because positions shift once the cards leave
        // originalCard.
        List<int> groupCopy = new List<int>();
        for (int i = 0; i < handIndexes.Count; i++)
        {
            groupCopy.Add(originalCard[handIndexes[i]]);
        }

        // Five-card groups are bubble-sorted by rank from high to low, with aces and 2s sorting as
        // 1 and 2. Equal ranks then sit together and [2] lies in the triple or quad, which the
        // hint methods read.
        if (groupCopy.Count == 5)
        {
            for (int i = 0; i < groupCopy.Count-1; i++)
            {
                for (int j = 0; j < groupCopy.Count-1-i; j++)
                {
                    if(groupCopy[j]%100<groupCopy[j+1]%100)
                    {
                        int temp = groupCopy[j];
                        groupCopy[j] = groupCopy[j + 1];
                        groupCopy[j + 1]= temp;
                    }
                }
            }

            for (int i = 0; i < groupCopy.Count; i++)
            {
                print("当前存入的组合卡组为"+groupCopy[i]);
            }
        }
		// The group takes the first free key from 1 to 6. Together with RemoveGroup closing gaps,
		// this keeps the keys gapless.
		for (int i = 1; i <= 6; i++)
		{
			if (!cardGroup.ContainsKey(i))
			{
				cardGroup.Add(i, groupCopy);
				cardIndex.Clear();
				break;
			}
		}

		// List.Remove takes out the first equal value, and each value appears once in a hand. The
		// remaining cards keep their order, so the hand is redrawn without re-sorting.
		for(int i = 0; i < groupCopy.Count; i++){
            originalCard.Remove(groupCopy[i]);
        }
        WirteNormalData(originalCard);

    }
   

    private void RemoveGroup()
    {
        
          print("当前要移除的组合数组为 " + groupIndex);
        // Ranks stored as 14 or 15 are lowered to 1 and 2 in the stored list before the cards
        // rejoin originalCard, which keeps its ranks within 1 to 13.
        for (int i = 0; i < cardGroup[groupIndex].Count; i++)
        {
           
            if (cardGroup[groupIndex][i]%100==14||cardGroup[groupIndex][i]%100==15){
                cardGroup[groupIndex][i] = cardGroup[groupIndex][i]-13;
            }
            originalCard.Add(cardGroup[groupIndex][i]);
        }
        // Keys must stay 1 to Count. Example: with groups 1, 2 and 3 and groupIndex 2, group 3
        // moves to key 2 and key 3 is removed.
        if (groupIndex == cardGroup.Count)
        {
            cardGroup.Remove(groupIndex);
        }
        else
        {
            for (int i = groupIndex; i < cardGroup.Count; i++)
            {
                cardGroup[i] = cardGroup[i + 1];
            }
            cardGroup.Remove(cardGroup.Count);

        }
        // WeiterData re-sorts and redraws the hand, and ShowCard turns on slots for the larger
        // hand. HiddenCard receives a group object rather than CardNormal, so it hides the
        // now-unused slot Count+1 and lays out the remaining groups again.
        WeiterData();
        ShowCard(cardNormal);
        HiddenCard(groupCard.Find(groupIndex.ToString()).gameObject,null);
        groupIndex = 0;
    }
    #region --数据初始化--
    public void InitCardData(List<int>num)
    {
        // Starts a fresh deal by clearing the hand, groups, selection and cached searches before
        // converting the server ids. Nothing is drawn here and originalCopy is not rebuilt.
        originalCard.Clear();
        RescreenCard();
        cardGroup.Clear();
        cardIndex.Clear();
          groupIndex = 0;
        for (int i = 0; i < num.Count; i++)
        {
            
            originalCard.Add(GetPokerNum(num[i]));
        }
    }
    #endregion
    //这是专门 把数据还原到归位的方法
    public void WeiterData()
    {
        //转换完数据之后 2和A都是14和15 要还原成1 2
        originalCard = SortNormal(originalCard,pokerType.zero);
        if (originalCard.Count == 5)
        {
            // SortNormal raises the aces of five cards to 14 in place; the hand keeps rank 1.
            Reset1And2(originalCard);
        }
        // Aces move to the end first and 2s after them. The hand then reads 3 to K, aces, 2s,
        // which matches play strength and makes originalCopy ascend.
        PullAor2Right(1);
        PullAor2Right(2);
        WirteNormalData(originalCard);
        
    }

    private List<int> SortNormal(List<int> cardSort,pokerType type)
    {
        // Sorts in place and returns the same list. For exactly five cards, every ace is first
        // raised to 14, and Is2 records whether a 3 is present.
        bool Is2 = false;
        // 这个是把A和2的数改过来   10，J， Q，K， A ，冒泡会有问题    
        if (cardSort.Count == 5) {
            for (int i = 0; i<5; i++)
            {  
                if (cardSort[i]%100==3)
                {
                    Is2 = true;
                }
                if (cardSort[i] % 100 == 1)
                {
                    cardSort[i] = cardSort[i] + 13;
                }
            }
        }       
                
       

        // && binds tighter than ||, so this reads: (a 3 is present and the type is straight) or
        // the type is straight flush. The first 14 then goes back to 1 and sorts as a low ace.
        // Example: A, 3, 4, 5, 2 as a straight sorts to 1, 2, 3, 4, 5.
        if(Is2 && type == pokerType.straight || type==pokerType.SFlush)
        {
            for (int i = 0; i < 5; i++)
            {
                if(cardSort[i]%100==14)
                {
                    cardSort[i] = cardSort[i] - 13;
                    break;
                }

            }
        }
    
        // The first pass orders by rank. The second bubble pass swaps only neighbours of equal
        // rank, which orders them by suit. Example: 405, 103, 205 becomes 103, 205, 405.
        for (int i = 0; i < cardSort.Count - 1; i++)
        {
            for (int j = 0; j < cardSort.Count-1-i; j++)
            {
                if (cardSort[j] % 100 > cardSort[j + 1] % 100)
                {
                    int temp = cardSort[j];
                    cardSort[j] = cardSort[j + 1];
                    cardSort[j + 1] = temp;
                }
            }
        }
        //再把所有花色统一下   按正常方式冒泡排序
        for (int i = 0; i < cardSort.Count - 1; i++)
        {
            for (int j = 0; j < cardSort.Count - 1 - i; j++)
            {
                if (cardSort[j] % 100 == cardSort[j + 1] % 100 && cardSort[j] / 100 > cardSort[j + 1] / 100)
                {
                    int temp = cardSort[j];
                    cardSort[j] = cardSort[j+ 1];
                    cardSort[j + 1] = temp;
                }
            }

        }
        return cardSort;
    }

    /// <summary>
    /// Moves each card of rank a that it meets to the end by shifting the cards after it one place
    /// left. The second test, value / 10 % 10 == 0, asks for a tens digit of 0. Every card of rank
    /// 1 or 2 has one, so the test never rules such a card out.
    /// </summary>
    private void PullAor2Right(int a)
    {
        for (int i = 0; i < originalCard.Count - 1; i++)
        {
            for (int k = 0; k < originalCard.Count - 1 - i; k++)
            {
                //当前牌为1且花色为黑桃 接下来要把黑梅红方重新放在一起
                if (originalCard[k] % 100 == a && originalCard[k] / 10 % 10 == 0)
                {
                    int temp = originalCard[k];
                    for (int j = k; j < originalCard.Count - 1; j++)
                    {
                        originalCard[j] = originalCard[j + 1];
                    }
                    originalCard[originalCard.Count - 1] = temp;
                }
            }
        }
    }

    public void WirteNormalData(List<int> origCard = null)
    {
        //影藏组合和普通数组的值
        if (origCard==null)
        {
            origCard = originalCard;
        }
        // Clears the selection overlays on all six group slots and all thirteen hand slots in both
        // layouts.
        for (int i = 0; i < 6; i++)
        {
            ShowMask(groupCard.Find((i+1).ToString()).gameObject,false);
             ShowMask(groupCardS.Find((i+1).ToString()).gameObject,false);
        }
        for (int i = 0; i < 13; i++)
        {
            cardNormal.Find((i + 1).ToString()+"/back").gameObject.SetActive(false);
            cardNormalS.Find((i + 1).ToString()+"/back").gameObject.SetActive(false);
            // Slots past the hand size are hidden. Slots inside it only receive a sprite here;
            // ShowCard is what switches them back on.
            if (i >= origCard.Count)
            {
                cardNormal.Find((i + 1).ToString()).gameObject.SetActive(false);
                 cardNormalS.Find((i + 1).ToString()).gameObject.SetActive(false);
                continue;
            }
            else
            {
                // The sprite index is rebuilt from suit and rank as the inverse of GetPokerNum,
                // which gives back the server id. Example: 305 gives 5 + 16 = 21. A value with any
                // other suit digit keeps its old sprite.
                switch (origCard[i] / 100)
                {
                    case 1:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100);
                         cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100);
                        break;
                    case 2:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+32);
                         cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+32);
                        break;
                    case 3:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+16);
                         cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+16);
                        break;
                    case 4:
                        cardNormal.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+48);
                         cardNormalS.Find((i + 1).ToString()).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100+48);
                        break;
                }

            }
       
        }
        // Rebuilds originalCopy from the hand and clears cardIndex, unless cached search results
        // exist.
        AOr2Add13();
    }
    private void WirteGroupData(Transform obj,List<int> origCard)
    {
     
        // Images Image1 to Image5 are used, and those past the group size are hidden.
        for (int i = 0; i < 5; i++)
        {
            if (i >= origCard.Count)
            {
                obj.Find("Image"+(i+1)).gameObject.SetActive(false);
        
            }

            else
            { obj.Find("Image"+(i+1)).gameObject.SetActive(true);
                // The lowered value is written into the list passed in, which at every call site
                // is the stored group. As a result, ranks 14 and 15 leave cardGroup here.
                if(origCard[i] % 100==14||origCard[i] % 100==15){
                    //15->14 14->1
                    origCard[i] = origCard[i]-13;
                }
                switch (origCard[i] / 100)
                {
                    case 1:
                        obj.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100);
                        break;
                    case 2:
                        obj.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 32);
                        break;
                    case 3:
                        obj.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 16);
                        break;
                    case 4:
                        obj.Find("Image" + (i + 1)).gameObject.GetComponent<Image>().sprite = UIGame14Root.GetInstance().GetPokerSprite(origCard[i] % 100 + 48);
                        break;
                }
              
            }
          
        }
    }

    #region --手牌牌型的方法--
    private bool Pair(List<int>card)
    {
        // Matches exactly two cards of equal rank, and records pair in handCType as a side effect.
        if (card.Count == 2 && card[0] % 100 == card[1] % 100)
        {
            handCType = pokerType.pair;
            Debug.Log("是对子");
            return true;        
        }
        return false;
    }   
    private bool Triple(List<int> card)
    {
        // Matches exactly three cards of equal rank, and records triple in handCType as a side
        // effect.
        if (card.Count == 3 && card[0] % 100 == card[1] % 100 && card[2] % 100 == card[1] % 100)
        {
            handCType = pokerType.triple;
            Debug.Log("是三条");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Sorts the five cards by rank in place. If the run starts at a single 1 and ends at 13, the
    /// ace is moved to the end as 14, so 10-J-Q-K-A is detected; two or more aces stay together.
    /// All gaps must equal 1. Reset1And2 then lowers any 14/15 back to 1/2, so callers never see
    /// the lifted values, whatever the outcome.
    /// </summary>
    private bool Straight(List<int>fiveC)
    {  
        //五连
        if (fiveC.Count !=5)
            return false;
        
        fiveC.Sort(delegate (int x, int y) {
            if (x % 100 > y % 100)
            {
                return 1;
            }
            else if (x % 100 < y % 100)
            {
                return -1;
            }
            else
                return 0;

        });
        Debug.Log("排序后的数组为 ："+fiveC[0]+fiveC[1]+fiveC[2]+fiveC[3]+fiveC[4]);
        // Example: 10-J-Q-K-A sorts to 1, 10, 11, 12, 13, is rotated to 10, 11, 12, 13, 14 and
        // passes. J-Q-K-A-2 sorts to 1, 2, 11, 12, 13, is rotated to 2, 11, 12, 13, 14 and fails
        // on the gap of 9. A-2-3-4-5 stays 1 to 5 and passes.
        if(fiveC[0]%100==1&&fiveC[1]%100!=1&&fiveC[4]%100==13)
        {
            int temp = fiveC[0]+13;
            for (int i = 0; i < 4; i++)
            {
                fiveC[i] = fiveC[i+1];
            }
            fiveC[4] = temp;
        }
        Debug.Log("如果是10JQKA ：" + fiveC[0] + fiveC[1] + fiveC[2] + fiveC[3] + fiveC[4]);
        // Four equal gaps with the first equal to 1 means five consecutive ranks. The list is
        // ascending here, so each gap is non-negative.
        if(Math.Abs(fiveC[4]%100-fiveC[3]%100)==Math.Abs(fiveC[3] % 100 - fiveC[2] % 100)&& Math.Abs(fiveC[3] % 100 - fiveC[2] % 100) == Math.Abs(fiveC[2] % 100 - fiveC[1] % 100)&&Math.Abs(fiveC[2] % 100 - fiveC[1] % 100) ==Math.Abs( fiveC[1] % 100 - fiveC[0] % 100)&&Math.Abs(fiveC[1] % 100 - fiveC[0] % 100)==1)
        {
            Reset1And2(fiveC);
            return true;
        }
        else
        { 
            Reset1And2(fiveC);
            return false;
        }
        
    }
    private void Reset1And2(List<int> fiveC)
    {
        // Only the first five entries are touched, so callers pass lists of at least five cards.
        for (int i = 0; i < 5; i++)
        {
            if (fiveC[i] % 100 >13)
            fiveC[i] -= 13;                 
        }
    }
    private bool FullHouse(List<int> card)
    {
        //只能是5张牌  1133311113
        if (card.Count != 5)
        {
            return false;
        }
        Debug.Log("当前是否是三代二 ："+card[0]+card[1]+card[2]+card[3]+card[4]);
        // Expects rank-sorted cards. When [0] equals [2] it checks three then two (5,5,5,9,9);
        // otherwise it checks two then three (5,5,9,9,9). A four of a kind fails both layouts:
        // 5,5,5,5,9 has [3] different from [4].
        if (card[2] % 100 == card[0] % 100)
        {
            if (card[2] % 100 == card[1] % 100 && card[3] % 100 == card[4] % 100)
            {
                Debug.Log("是三代二");
                return true;
            }
            else
                return false;
        }
        else
        {
            if (card[2] % 100 == card[4] % 100 && card[2] % 100 == card[3] % 100 && card[1] % 100 == card[0] % 100)
            {
                Debug.Log("是三代二");
                return true;
            }
            else
                return false;
        }

    }
    private bool FourKind(List<int> card)
    {
        //2222多少多少多
        if (card.Count != 5)
        {
            return false;
        }
        // Expects rank-sorted cards: four then the kicker (9,9,9,9,3), or the kicker then four
        // (3,9,9,9,9). A full house fails: 5,5,5,9,9 has [2] different from [3].
        if (card[0] % 100 == card[2] % 100)
        {
            if (card[0] % 100 == card[1] % 100 && card[2] % 100 == card[3] % 100)
            {
                Debug.Log("四带一");
                return true;
            }
            else
                return false;
        }
        else
        {
            if (card[4] % 100 == card[2] % 100 && card[4] % 100 == card[3] % 100 && card[1] % 100 == card[2] % 100)
            {
                Debug.Log("四带一");
                return true;
            }
            else
                return false;
        }

    }
    private bool Flush_1(List<int> card)
    {
        bool flush = false;
        // Only five cards can form a flush, and each neighbour must share the suit digit (value /
        // 100).
        if (card.Count == 5)
        { 
            for (int i = 0; i < 4; i++)
            {
                if (card[i]/100 == card[i + 1]/100)
                {
                    flush = true;
          
                }
                else
                {
                    flush = false;
                    break;
                }
            }

        }
       
        return flush;

    }
    #endregion
    #region --数据的改变--
    public int GetPokerNum(int iServerPokerID)
    {
        // 获得牌的数值
        int iValue = 0;
        

        // Server ids come in four blocks of 13 separated by gaps of three. Ids 1-13, 17-29, 33-45
        // and 49-61 map to suit digits 1, 3, 2 and 4, giving suit*100 + rank. Example: id 20 gives
        // 304. Any other id logs an error and returns -1.
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            iValue = iServerPokerID;
            return iValue + 100;
        }
        // 方块
        else if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            iValue = iServerPokerID - 16;
            return iValue + 300;
        }
        // 梅花
        else if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            iValue = iServerPokerID - 32;
            return iValue +200 ;
        }
        // 红桃
        else if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            iValue = iServerPokerID - 48;
            return iValue + 400 ;
        }
     
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
        return -1;
    }

    #endregion
    #region -创建,隐藏牌--    
    private void HiddenCard(GameObject obj,List<int>handIndexes)
    {
        // Only the object's name is checked. CardNormal moves the selected cards into a group; any
        // other object redraws every group.
        if (obj.name == "CardNormal")
        {
            RemoveHand(handIndexes);
        }
        else
        {
             // After a group is removed, slot Count+1 is the one left over, and it is hidden.
             // After a group is added, Count+1 is the next slot, which is still empty.
             groupCard.Find((cardGroup.Count+1).ToString()).gameObject.SetActive(false);
             groupCardS.Find((cardGroup.Count+1).ToString()).gameObject.SetActive(false);
            foreach (int key in cardGroup.Keys)
            {
                GameObject cd = groupCard.Find(key.ToString()).gameObject;
                cd.SetActive(true);
                // Each group slot after the first is placed to the left of the one before, by a
                // step based on that group's size. Example: a five-card group at x 0 puts the next
                // one at 0 - (5*21 + 70) + 10 = -165. In the S layout the step is (5-2)*30 + 140 =
                // 230.
                if (key > 1)
                {
                    cd.transform.localPosition = new Vector3(groupCard.Find((key-1).ToString()).localPosition.x - (cardGroup[key-1].Count * 21 + 70)+10, 0, 0);
                }
                WirteGroupData(cd.transform, cardGroup[key]);
                GameObject cdS = groupCardS.Find(key.ToString()).gameObject;
                cdS.SetActive(true);
                if (key > 1)
                {
                    cdS.transform.localPosition = new Vector3(groupCardS.Find((key-1).ToString()).localPosition.x - ((cardGroup[key-1].Count-2)*30+140), 0, 0);
                }
                WirteGroupData(cdS.transform, cardGroup[key]);

            }
        }

    }
    private void ShowCard(Transform obj)
    {
        if (obj.name == "CardNormal")
        {
            // Turns on slots 1 to the hand size in both layouts. The S slot is switched on only
            // when its main partner is off.
            for (int i = 1; i <=originalCard.Count; i++)
            {
                if (!cardNormal.Find(i.ToString()).gameObject.activeSelf)
                {
                    cardNormal.Find(i.ToString()).gameObject.SetActive(true);
                     cardNormalS.Find(i.ToString()).gameObject.SetActive (true);
                }

            }
        }
        else{
            if (cardGroup.Count == 0)
                return;
            // Only groups whose slot is hidden are switched on, placed and drawn; groups already
            // shown keep their place and sprites.
            foreach (int key in cardGroup.Keys)
            {
                GameObject cd = groupCard.Find(key.ToString()).gameObject;
                if(!cd.activeSelf)
                {
                    cd.SetActive(true);
                    if (key > 1)
                    {
                        cd.transform.localPosition = new Vector3(groupCard.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 21 + 70) + 10, 0, 0);
                    }
                    WirteGroupData(cd.transform, cardGroup[key]);
                }
                //横屏
                GameObject cdS = groupCardS.Find(key.ToString()).gameObject;
                if (!cdS.activeSelf)
                {
                    cdS.SetActive(true);
                    if (key > 1)
                    {
                        // In the S layout the step here is Count*27 + 113, which is 248 for a
                        // five-card group.
                        cdS.transform.localPosition = new Vector3(groupCardS.Find((key - 1).ToString()).localPosition.x - (cardGroup[key - 1].Count * 27 + 113), 0, 0);
                    }
                    WirteGroupData(cdS.transform, cardGroup[key]);
                }
                
            }
        }

    }

  public void AOr2Add13(){
        cardIndex.Clear();
        // While search results are cached, their positions point into originalCopy, so the list is
        // left as it is.
        if(screenCard==true){
            return;
        }
       originalCopy.Clear();
       for (int i = 0; i < originalCard.Count; i++)
       {
           originalCopy.Add(originalCard[i]);
       }

       for (int i = 0; i < originalCopy.Count; i++)
        {
            // Ranks 1 and 2 become 14 and 15. With originalCard in the order 3 to K, A, 2, this
            // makes originalCopy ascend in strength, which the searches assume.
            if (originalCopy[i] % 100 <= 2 )
            {
                originalCopy[i] += 13;
            }
        }
    }

  
    #endregion
     public void ClearHandCard(){
        // Drops both selections without touching the visuals.
        cardIndex.Clear();
        groupIndex = 0;
    }

    #region --服务端发送上来的数字 计算牌型--
    public void ReciveData(pokerType type,List<int> data,pokerType typeLast = pokerType.zero,bool getMt = false)
    {
        // type is the category to look for, typeLast the previous play's category, and data its
        // server ids. With getMt set, the method only asks whether some play wins and sets MThanL
        // instead of selecting. Repeated calls with the same arguments step through the
        // candidates: loose-card results first, then groups, then back to the start.
        int lastCard = 0;
        acceptCard.Clear();
        if (data.Count != 0)
        {
            for (int i = 0; i < data.Count; i++)
            {
                acceptCard.Add(GetPokerNum(data[i]));
            }
            acceptCard = SortNormal(acceptCard,type);
            print("当前上家出的牌最大的数为.." + acceptCard[acceptCard.Count - 1]);

            if (acceptCard.Count == 5)
            {
                Debug.Log("修改后上家的牌为："+acceptCard[0]+ acceptCard[1]+ acceptCard[2]+ acceptCard[3]+ acceptCard[4]);
            }
            GetMaxNum(type, data,ref lastCard);
            print("当前上家最大的数为.." + lastCard);
        }

        if (!getMt)
        {
            PutDownCard();
        }
        // Cached results are dropped and searched again when none exist, when the category
        // changed, or when the previous top card changed. Otherwise the Find* methods only advance
        // index. Query mode leaves the visuals alone.
        if (!screenCard || pType != type||lastNum!=lastCard)
        {
            Debug.Log("进入状态重置");
            RescreenCard();
            pType = type;
        }
        lastNum = lastCard;
        Debug.Log("当前牌组类型为  "+type+"   当前getMt为"+getMt);
        // With no previous play, anything can lead.
        if (type == pokerType.zero)
        {
            MThanL = true;
            return;
        }
        switch (type)
        {
            

            case pokerType.single:
                FindSingleIndex(lastCard);
                Single(getMt);
                break;
            case pokerType.pair:
                FindPairIndex(lastCard);
                Pair(lastCard,getMt);                           
                break;
            case pokerType.triple:
                FindTripleIndex(lastCard);
                Triple(lastCard,getMt);
                break;
            case pokerType.fullHouse:
                // A full house against a lower five-card category needs no rank check, so the
                // threshold becomes 0. Flush, four of a kind and straight flush do the same, but
                // straight keeps lastCard.
                if (typeLast < pokerType.fullHouse)
                {
                    lastCard = 0;
                }
                FindFullHouseIndex(lastCard);
                FullHouse(lastCard,getMt,typeLast);
                
                break;
            case pokerType.fourKind:
                if (typeLast < pokerType.fourKind)
                {
                    lastCard = 0;
                }
                FindFullOfKindIndex(lastCard);
                FourKindTp(lastCard,getMt,typeLast);
                
                break;
            case pokerType.straight:
                FindStraightIndex(lastCard);
                StraightTp(lastCard,getMt,typeLast);
                break;
            case pokerType.flush:
                if (typeLast < pokerType.flush)
                {
                    lastCard = 0;
                }
                FindFlushIndex(lastCard);
                JudgeFlush(lastCard,getMt,typeLast);
                
                break;

            case pokerType.SFlush:
                if (typeLast < pokerType.SFlush)
                {
                    lastCard = 0;
                }
                FindSFlushIndex(lastCard);
                SFlush(lastCard,getMt,typeLast);
                break;

        }
        // Marks the results as cached, so the next call with the same play advances instead of
        // searching again.
        screenCard = true;
    }

    private void GetMaxNum(pokerType type,List<int> data,ref int maxNum)
    {
        // With no previous play the value stays 0.
        if (maxNum == 0 && data.Count == 0)
        {
            return;
        }
        // acceptCard is sorted ascending. For one to three cards, the last card is the highest.
        // For a full house or four of a kind, the middle card [2] lies in the triple or quad.
        // Otherwise [4] is the top card.
        if (data.Count < 5)
        {
            maxNum = acceptCard[acceptCard.Count-1];
        }
        else if(type == pokerType.fullHouse || type == pokerType.fourKind) 
        {
            maxNum = acceptCard[acceptCard.Count-3];
        }
        else
        {
            maxNum = acceptCard[4];
        }

        // Ranks 1 and 2 become 14 and 15 so they compare with originalCopy. Example: a pair 207,
        // 407 gives 407, and a single 102 gives 115.
        if(maxNum % 100 == 1 || maxNum % 100 == 2)
        {
            maxNum = maxNum + 13;
        }
    }

    #region 根据类型显示选中的牌-
    //单张

    private void Single(bool getMt)
    {
        // index is a position in originalCopy, which lines up with the hand slots. The card is
        // lifted and selected without calling JudgeCard, so handCType is set here.
        if (index!=-1)
        {
            if(getMt)
            {
                MThanL = true;
                return;
            }

            cardIndex.Add(index);
            cardNormal.GetChild(index).localPosition = new Vector3(cardNormal.GetChild(index).localPosition.x, 34,0);
            groupBtn.gameObject.SetActive(false);
        
            cardNormalS.GetChild(index).localPosition = new Vector3(cardNormalS.GetChild(index).localPosition.x, 34,0);
            groupBtnS.gameObject.SetActive(false);
            handCType = pokerType.single;
        }
    }
    /// <summary>
    /// The required card from the last MustHaveCard call, or 0 when none; while it is set, the next
    /// call clears the selection instead.
    /// </summary>
    private int mustHCard;
   public void MustHaveCard(int mustCard)
    {
        //第一次点一定要牌的时候
        if(mustHCard!=0)
        {
            PutDownCard();
            PutDownGroupCard();
            mustHCard = 0;
            groupIndex = 0;
            cardIndex.Clear();
            return;
        }
        mustHCard = mustCard;
        // Groups are searched first: a group holding the card is selected whole and lifted with
        // its overlays. Otherwise the matching loose card is selected. Values are compared as
        // stored, so mustCard must be in suit*100+rank form. If neither holds it, nothing is
        // selected but mustHCard is still set.
        for (int i = 1; i < cardGroup.Count+1; i++)
        {
            for (int j = 0; j < cardGroup[i].Count; j++)
            {
                if(mustCard == cardGroup[i][j] )
                {
                    groupIndex = i;
                    groupCard.Find(i.ToString()).localPosition = new Vector3(groupCard.Find(i.ToString()).localPosition.x,34,0);
                    groupCardS.Find(i.ToString()).localPosition = new Vector3(groupCardS.Find(i.ToString()).localPosition.x,34,0);
                    for (int k = 0; k < cardGroup[i].Count; k++)
                    {
                        groupCard.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                        groupCardS.Find(i.ToString()).GetChild(k).Find("back").gameObject.SetActive(true);
                    }
                    return;
                }
            }
        }
        
        for (int i = 0; i < originalCard.Count; i++)
        {
            if (mustCard == originalCard[i])
            {
                cardIndex.Add(i);
                cardNormal.GetChild(i).localPosition = new Vector3(cardNormal.GetChild(i).localPosition.x, 34,0);
                cardNormalS.GetChild(i).localPosition = new Vector3(cardNormalS.GetChild(i).localPosition.x, 34,0);
                cardNormal.GetChild(i).Find("back").gameObject.SetActive(true);
                cardNormalS.GetChild(i).Find("back").gameObject.SetActive(true);
                return;
            }
        }
    }
    #region --对子
    private void Pair(int num,bool getMt)
    {
        
        // lastCardType holds pair positions from FindPairIndex, and a valid index selects that
        // pair; JudgeCard then classifies it and shows the button. Once the loose candidates run
        // out (index -1), groups are tried from key start.
        if (lastCardType.Count > 0 && index != -1)
        {
            if(getMt)
            {
                MThanL = true;
                return;
            }

            cardNormal.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][0]).localPosition.x, 34, 0);
            cardNormal.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][1]).localPosition.x, 34, 0);

            cardNormalS.GetChild(lastCardType[index][0]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][0]).localPosition.x, 34, 0);
            cardNormalS.GetChild(lastCardType[index][1]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][1]).localPosition.x, 34, 0);
            cardIndex.Add(lastCardType[index][0]);
            cardIndex.Add(lastCardType[index][1]);
            
            type = cardType.normal;
            Debug.Log("点击对子++++++++++++");
            JudgeCard(type);

        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            int temp = 0;
            for (int i = start; i <= cardGroup.Count; i++)
            {

                // A group pair wins with equal rank and a higher suit, or with a higher rank where
                // 1 and 2 are lifted. Example: (302 + 13) % 100 gives 15 for a pair of 2s.
                if (cardGroup[i].Count == 2 && cardGroup[i][0] % 100 == num % 100 && cardGroup[i][0] / 100 > num / 100)
                {
                    if(getMt)
                    {
                        MThanL = true;
                        return;
                    }
                    ClickCard2(groupCard.Find(i.ToString()).gameObject);
                    ClickCard2New(i);
					// start moves past the chosen group so the next call continues from there. It
					// becomes -1 once the last key is used, which sends the next call to the final
					// else branch and its reset.
					start = i + 1;
					if (start > cardGroup.Count) {
						start = -1;
					}
                    break;
                }
                else if (cardGroup[i].Count==2)
                {
                    int itemp = cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2 ?(cardGroup[i][0]+13)%100 : cardGroup[i][0] % 100;
                    temp = itemp;
                    
                    if(itemp > num%100)
                    {
                        if(getMt)
                        {
                            MThanL = true;
                            return;
                        }
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                }

                // At the last key with no match, the group pass ends. start returns to 1, and
                // index -2 makes FindPairIndex restart from the first loose pair.
                if (i >= cardGroup.Count)
                {

                    Debug.Log("进入pair隐藏组合按钮了");
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }
            }

        }
        else
        {
            // Nothing more to offer, so the same reset applies and the next call starts over.
            Debug.Log("进入pair隐藏组合按钮了");
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }
    #endregion
    #region --三条--
    private void Triple(int num,bool getMt)
    {
        
        // Follows the pair hint's flow with three positions. Group triples compare by rank alone,
        // with 1 and 2 lifted.
        if (lastCardType.Count > 0 && index != -1)
        {
            if(getMt)
            {
                MThanL = true;
                return;
            }


            for (int i = 0; i < 3; i++)
            {
                
                cardIndex.Add(lastCardType[index][i]);
                cardNormal.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {

                if (cardGroup[i].Count == 3)
                {
                    int itemp = cardGroup[i][0] % 100 == 1 || cardGroup[i][0] % 100 == 2 ? (cardGroup[i][0]+13)%100 : cardGroup[i][0] % 100;
                    if(itemp > num%100)
                    {
                        if(getMt)
                        {
                            MThanL = true;
                            return;
                        }
                    
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                   
                }             
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }

            }

        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }
    #endregion
    #region --三代二--
    private void FullHouse(int num,bool getMt,pokerType typeLast)
    {
        
        // Lifts and classifies the five positions of the chosen loose candidate; once those run
        // out, groups are tried from key start.
        if (fiveCardType.Count > 0 && index != -1)
        {
            if(getMt)
            {
                MThanL = true;
                return;
            }


            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(fiveCardType[index][i]);
                cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // 如果组合中能打过 并且牌型大于上家 优先出组合
                //上家出的是三代二 并且我有组合是三代二
                if(getMt)
                {
                    // In query mode, a group full house settles the answer by category when the
                    // previous play is of a different category. A later category means no, and the
                    // method returns without setting MThanL; an earlier one means yes. Equal
                    // categories fall through to the rank check.
                    if(FullHouse(cardGroup[i]))
                    {
                        if(typeLast > pokerType.fullHouse)
                        {
                            print("上家的牌型 大于 三代二");
                            return;
                        }   
                        else if(typeLast < pokerType.fullHouse)
                        {
                            MThanL = true;
                            print("上家的牌型 小于 三代二");
                            return;
                        }                 
                    }
             
                }

                //组合卡组中有三代二
                if (FullHouse(cardGroup[i]))
                {
                    // [2] lies in the triple, because RemoveHand stored the group sorted by rank.
                    int itemp = cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2 ? (cardGroup[i][2] + 13)%100 : cardGroup[i][2] % 100;
                    if (itemp > num%100)
                    {
                        if(getMt)
                        {
                            MThanL = true;
                            print("组合卡组 三代二 能大于上家");
                            return;
                        }
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                    
                }
                // No group wins. isClickBth is set, start returns to 1, and index -2 lets the next
                // FindFullHouseIndex restart from the first loose candidate.
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -2;
                }

            }

        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);
    }
    #endregion
    #region --四带一--
    private void FourKindTp(int num,bool getMt,pokerType typeLast)
    {
        

        if (fiveCardType.Count > 0 && index != -1)
        {
            if (getMt)
            {
                MThanL = true;
                return;
            }

            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(fiveCardType[index][i]);
                cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // Follows the same flow as the full-house hint. The quad is read at [2], which
                // RemoveHand's rank sort places inside the four.
                if (getMt)
                {
                    if (FourKind(cardGroup[i]))
                    {
                        if(typeLast > pokerType.fourKind)
                        {
                            print("我有四带一  上家的牌型大于四带一");
                            return;
                        }   
                        else if(typeLast < pokerType.fourKind)
                        {
                            MThanL = true;
                            print("我有四带一  上家的牌型小于四带一");
                            return;
                        }  
                    }
                }
                    if (FourKind(cardGroup[i]))
                    {
                        // Ranks 1 and 2 are lifted, so a group of four 2s reads 15 against num.
                        int itemp = cardGroup[i][2] % 100 == 1 || cardGroup[i][2] % 100 == 2 ? (cardGroup[i][2] + 13)%100 : cardGroup[i][2] % 100;
                        if (itemp > num%100)
                        {
                            if (getMt)
                            {
                                MThanL = true;
                                return;
                            }
                            ClickCard2(groupCard.Find(i.ToString()).gameObject);
                            ClickCard2New(i);
                            start = i + 1;
					        if (start > cardGroup.Count) {
						        start = -1;
					        }
                            break;
                        }
                        
                    }
                    if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -2;
                    groupIndex = 0;
                }
                }

        }
            
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -2;
            groupIndex = 0;
        }
        Debug.Log("index++++++++++" + index + start);

    }
    #endregion
    #region --五连--
    private void StraightTp(int num,bool getMt,pokerType typeLast)
    {
        Debug.Log("当前原始手牌是否有能大于上家的五连"+fiveCardType.Count);

        // index -1 means nothing has been chosen yet. The first straight whose top card beats num
        // is chosen, comparing rank first and the full value on a tie. Cards are lowered to 1..13
        // first, and SortNormal with straight then sorts them as the previous play was sorted
        // (an ace high, low only beside a 3) before [4] is read.
        if(index == -1)
        {
            for (int i = 0; i < fiveCardType.Count; i++)
            {
                int lastNum = 0;
                List<int> lastCopy = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    lastCopy.Add(this.originalCopy[fiveCardType[i][j]]%100>13?originalCopy[fiveCardType[i][j]]-13:originalCopy[fiveCardType[i][j]]);
                }

                lastNum = SortNormal(lastCopy,pokerType.straight)[4];
                if (lastNum % 100 > num % 100)
                {
                    index = i;
                    break;
                }
                else if(lastNum % 100 == num % 100)
                {
                    if(lastNum > num)
                    {
                        index = i;
                        break;
                    }   
                }   
               
            }
        }            
        // index can run past the end, because FindStraightIndex increments it without a bound
        // check. That case falls through to the groups.
        if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
        {
            if (getMt)
            {
                Debug.Log("手牌五连能大于上家");
                MThanL = true;
                return;
            }


            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(fiveCardType[index][i]);
                cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
           
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                // Straight sorts the group ascending in place and lowers 14 back to 1. After this
                // call [4] holds the top card, and a 10-J-Q-K-A group keeps its ace at [4] as rank
                // 1.
                if (Straight(cardGroup[i]))
                {
                    Debug.Log("如果我有五连  那么数组中第一个数为"+cardGroup[i][0]+"最后一个数为"+cardGroup[i][4]);
                }
                if (getMt)
                {
                    if (Straight(cardGroup[i]))
                    {
                        if (typeLast > pokerType.straight)
                        {
                            Debug.Log("我有五连   上家的牌型大于五连");
                            return;
                        }   
                        else if(typeLast < pokerType.straight)
                        {
                            MThanL = true;
                            Debug.Log("我有五连   上家的牌型也不会小于五连");
                            return;
                        }
                        else
                        {
                            Debug.Log("组合牌组  上家的牌型等于五连");
                        }
                    }
                }

                if (Straight(cardGroup[i]))
                {
                    // Only rank 1 is lifted here. For 10-J-Q-K-A, the ace at [4] counts as 14,
                    // while A-2-3-4-5 reads 5.
                    int itemp = cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4] + 13)%100 : cardGroup[i][4] % 100;
                    if (itemp > num%100)
                    {
                        if (getMt)
                        {
                            Debug.Log("组合牌组五连能大于上家  数字大于上家");
                            MThanL = true;
                            return;
                        }
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                }  
                // On an equal top rank, the full value decides, so the suit digit breaks the tie.
                if(Straight(cardGroup[i]) && cardGroup[i][4] % 100 == num % 100 && cardGroup[i][4] > num )
                {
                    if (getMt)
                    {
                        Debug.Log("组合牌组五连能大于上家  花色大于上家");
                        MThanL = true;
                        return;
                    }
                    ClickCard2(groupCard.Find(i.ToString()).gameObject);
                    ClickCard2New(i);
                    start = i + 1;
					if (start > cardGroup.Count) {
						start = -1;
					}
                    break;   
                }


                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    // Here index resets to -1 rather than -2, so the next call searches the loose
                    // straights again from the start.
                    index = -1;
                    groupIndex = 0;
                }

            }

        }
        else
        {
            groupBtnS.gameObject.SetActive(false);
            groupBtn.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
    }
    #endregion
    #region --同花--
    private void JudgeFlush(int num,bool getMt,pokerType typeLast)
    {
        Debug.Log("在同花顺中判断同花的 index为:"+index+" 当前的typelast"+typeLast);
        if (index == -1)
        {
            for (int i = 0; i < fiveCardType.Count; i++)
            {

               
                // The first loose flush wins whose fifth position has a higher rank than num, or
                // an equal rank with a higher suit. FlushAddFiveCard keeps positions ascending, so
                // the fifth position is that flush's highest card.
                if (originalCopy[fiveCardType[i][4]] % 100 > num % 100)
                {
                    index = i;
                    break;
                }
                else if(originalCopy[fiveCardType[i][4]] % 100 == num % 100)
                {
                    if(originalCopy[fiveCardType[i][4]]/100 > num / 100)
                    {
                        index = i;
                        break;
                    }
                }
            }
           
        }
        if (fiveCardType.Count > 0 && index > -1 && index < fiveCardType.Count)
        {
            if (getMt)
            {
                Debug.Log("手牌同花能大于上家");
                MThanL = true;
                return;
            }


            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(fiveCardType[index][i]);
                cardNormal.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(fiveCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(fiveCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                if (getMt)
                {
                    if (Flush_1(cardGroup[i]))
                    {
                        
                        if (typeLast > pokerType.flush)
                        {
                            Debug.Log("我有同花   上家的牌型大于同花");
                            return;
                            
                        }   
                        else if(typeLast < pokerType.flush)
                        {
                            MThanL = true;
                            Debug.Log("我有同花   上家的牌型小于同花");
                            return;
                        }
                        else
                        {
                            Debug.Log("组合牌组  上家的牌型等于同花");
                        }
                    }
                }

                // Groups are stored highest first, so the top card is read from a copy sorted as
                // the previous play was (ascending, an ace as 14).
                int top = Flush_1(cardGroup[i]) ? SortNormal(new List<int>(cardGroup[i]), pokerType.flush)[4] : 0;
                if (Flush_1(cardGroup[i]))
                {
                    int itemp = top % 100;
                    if (itemp > num%100)
                    {
                        if (getMt)
                        {
                            Debug.Log("组合卡组 同花 中  数字大于上家");
                            MThanL = true;
                            return;
                        }
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                }
                if(Flush_1(cardGroup[i]) && top % 100 == num % 100 && top > num)
                {
                    if(getMt)
                    {
                         Debug.Log("组合卡组 同花 中  花色大于上家");
                         MThanL = true;
                         return;
                    }
                    ClickCard2(groupCard.Find(i.ToString()).gameObject);
                    ClickCard2New(i);
                    start = i + 1;
					if (start > cardGroup.Count) {
						start = -1;
					}
                    break;
                }

                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -1;
                    groupIndex = 0;
                }
            }

        }
        else
        {
            groupBtnS.gameObject.SetActive(false);
            groupBtn.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
        
    }
    #endregion
    #region --同花顺--
    private void SFlush(int num,bool getMt,pokerType typeLast)
    {
        // Selects like StraightTp but over lastCardType, which FindSFlushIndex fills with straight
        // flushes. SortNormal with SFlush lowers an ace to 1 even without a 3, so a 10-J-Q-K-A
        // straight flush reads its K at [4].
        if (index == -1)
        {
            for (int i = 0; i < lastCardType.Count; i++)
            {
                int lastNum = 0;
                List<int> lastCopy = new List<int>();
                for (int j = 0; j < 5; j++)
                {
                    lastCopy.Add(this.originalCopy[lastCardType[i][j]]%100>13?originalCopy[lastCardType[i][j]]-13:originalCopy[lastCardType[i][j]]);
                }

                lastNum = SortNormal(lastCopy,pokerType.SFlush)[4];
                if (lastNum % 100 > num % 100)
                {
                    index = i;
                    break;
                }
                else if(lastNum % 100 == num % 100)
                {
                    if(lastNum > num)
                    {
                        index = i;
                        break;
                    }   
                }   
            
            }
        }
        if (lastCardType.Count > 0 && index > -1 && index < lastCardType.Count )
        {
            if (getMt)
            {
                MThanL = true;
                return;
            }


            for (int i = 0; i < 5; i++)
            {
                cardIndex.Add(lastCardType[index][i]);
                cardNormal.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormal.GetChild(lastCardType[index][i]).localPosition.x, 34, 0);
                cardNormalS.GetChild(lastCardType[index][i]).localPosition = new Vector3(cardNormalS.GetChild(lastCardType[index][i]).localPosition.x, 34, 0);
            }
            type = cardType.normal;
            JudgeCard(type);
        }
        else if (cardGroup.Count > 0 && start > -1)
        {
            for (int i = start; i <= cardGroup.Count; i++)
            {
                if (getMt)
                {
                    if (Flush_1(cardGroup[i]) && Straight(cardGroup[i]))
                    {
                        if (typeLast > pokerType.SFlush)
                        {
                            Debug.Log("我有同花顺   上家的牌型也不能大于同花");
                            return;
                        }
                        else if (typeLast < pokerType.SFlush)
                        {
                            MThanL = true;
                            Debug.Log("我有同花顺   上家的牌型小于同花顺");
                            return;
                        }
                        else
                        {
                            Debug.Log("组合牌组  上家的牌型等于同花顺");
                        }
                    }
                }

                // Flush_1 checks suits in any order, and Straight then sorts the group in place
                // before [4] is read.
                if (Flush_1(cardGroup[i]) && Straight(cardGroup[i]))
                {
                    int itemp = cardGroup[i][4] % 100 == 1 ? (cardGroup[i][4]+13)%100 : cardGroup[i][4] % 100;
                    if (itemp > num%100)
                    {
                        if (getMt)
                        {
                            MThanL = true;
                            return;
                        }
                        ClickCard2(groupCard.Find(i.ToString()).gameObject);
                        ClickCard2New(i);
                        start = i + 1;
					    if (start > cardGroup.Count) {
						    start = -1;
					    }
                        break;
                    }
                }
                if(Flush_1(cardGroup[i]) && Straight(cardGroup[i]) && cardGroup[i][4] % 100 == num % 100 && cardGroup[i][4] > num)
                {
                    if(getMt)
                    {
                        MThanL = true;
                        return;
                    }
                    ClickCard2(groupCard.Find(i.ToString()).gameObject);
                    ClickCard2New(i);
                    start = i + 1;
					if (start > cardGroup.Count) {
						start = -1;
					}
                    break;
                }
                if (i >= cardGroup.Count)
                {
                    groupBtn.gameObject.SetActive(false);
                    groupBtnS.gameObject.SetActive(false);
                    isClickBth = true;
                    start = 1;
                    index = -1;
                    groupIndex = 0;
                }
            }

        }
        else
        {
            groupBtn.gameObject.SetActive(false);
            groupBtnS.gameObject.SetActive(false);
            isClickBth = true;
            start = 1;
            index = -1;
            groupIndex = 0;
        }
        Debug.Log(isClickBth);
    }
    #endregion
    #region --筛查单张--
    private void FindSingleIndex(int num)
    {
        // Resumes one past the last hit. Past the end, index becomes -1 and Single selects
        // nothing, so the following call starts again from 0.
        if (index != -1)
        {
            index++;
            if (index >= originalCopy.Count)
            {
                index = -1;
                return;
            }
        }
        for (int i = index == -1 ? 0 : index; i < originalCopy.Count; i++)
        {

            // originalCopy ascends in strength, so the first hit is the weakest card that wins; an
            // equal rank needs a higher suit. Example: against 315, only 415 qualifies.
            if (originalCopy[i] % 100 == num % 100)
            {
                if (originalCopy[i] / 100 > num / 100)
                {
                    index = i;
                    return;
                }
            }
            else if (originalCopy[i] % 100 > num % 100)
            {
                index = i;
                return;
            }

        }
    }
    #endregion
    #region --筛查对子--
    private void FindPairIndex(int num)
    {
        // With cached pairs, this moves to the next one. Past the end, index -1 hands over to the
        // group pairs in Pair.
        if (index > -1)
        {
            index++;
            if (index >= lastCardType.Count)
            {
                index = -1;
                return;
            }
        }
        Debug.Log("index"+index);
        
        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            // -2 comes from the end of the group pass and wraps to the first loose pair.
            if(index == -2)
            {
                index = 0;
            }
            return;
        }


        // nextIndex tracks i+1, and adjacent cards of equal rank form a pair. When the pair's rank
        // equals the previous play's, the later card of the pair, which sorts with the higher
        // suit, must beat its suit.
        int nextIndex = 1;
       for (int i = 0; i < originalCopy.Count-1; i++)
       {
           if (nextIndex >= originalCopy.Count)
           {
               nextIndex = originalCopy.Count - 1;
           }
           if(originalCopy[i]%100==originalCopy[nextIndex]%100&&originalCopy[nextIndex]%100==num%100)
           {
                if(originalCopy[nextIndex]/100>num / 100)
                {
                    List<int> card = new List<int>();
                    index++;
                    lastCardType.Add(index, card);
                    lastCardType[index].Add(i);
                    lastCardType[index].Add(nextIndex);
                }   
           }
           else if(originalCopy[i]%100==originalCopy[nextIndex]%100 && originalCopy[nextIndex]%100>num%100)
           {
                List<int> card = new List<int>();
                index ++ ;
                lastCardType.Add(index,card);
                lastCardType[index].Add(i);
                lastCardType[index].Add(nextIndex);
                    

                // A third card of the same rank keeps i in place (i-- then the loop's i++), so it
                // pairs with i as well; otherwise i jumps past the pair. Example: three 7s at
                // positions 4, 5, 6 give (4,5) and (4,6).
                if(nextIndex+1>=originalCopy.Count)
                {
                    break;
                }
                else if(originalCopy[i]%100==originalCopy[nextIndex+1]%100)
                {
                    i--;
                }
                else
                {
                    i = nextIndex - 1;
                }
           }
            
           nextIndex ++;
       }
        // Results are keyed from 0, and index 0 points at the first one; Pair checks the count
        // before using it.
        index = 0;
    Debug.Log(lastCardType.Count);
    }
    #endregion

    #region --筛查三条--
    private void FindTripleIndex(int num)
    {
        if (index > -1)
        {
            index++;
            if (index >= lastCardType.Count)
            {
                index = -1;
                return;
            }
        }
        Debug.Log("index"+index);
        
        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if(index == -2)
            {
                index = 0;
            }
            return;
        }


        // Recursive numbers its results from the -1 left by RescreenCard, so keys start at 0, and
        // it ends with index -1. Setting index to 0 selects the first triple.
        Recursive(0, 1, num);
        index = 0;
        Debug.Log(lastCardType.Count);
    }

    /// <summary>
    /// Walks originalCopy recursively and tracks the length of the current equal-rank run in
    /// start2. Once the run reaches 3 cards above lastNum, it stores positions i, i+1 and nextIndex. A
    /// run of four therefore also stores (i, i+1, i+3). The recursion depth grows with the hand
    /// size, up to 13.
    /// </summary>
    private void Recursive(int i, int nextIndex, int lastNum)
    {
        // The end of the hand resets start2 and index, so the next scan starts clean.
        if (nextIndex >= originalCopy.Count)
        {
            start2 = 1;
            index = -1;
            return;
        }
        // i stays at the start of the run while nextIndex moves on. A different rank, or a rank
        // not above lastNum, starts a new run at nextIndex.
        if (originalCopy[i] % 100 == originalCopy[nextIndex] % 100 && originalCopy[nextIndex] % 100 > lastNum%100)
        {
            start2++;
            if (start2 >= 3)
            {
                List<int> card = new List<int>();
                index++;
                lastCardType.Add(index, card);
                lastCardType[index].Add(i);
                lastCardType[index].Add(i + 1);
                lastCardType[index].Add(nextIndex);
            }
        }
        else
        {
            start2 = 1;
            i = nextIndex;
        }

        Recursive(i, nextIndex + 1, lastNum);

    }
    #endregion
    #region --筛查三代二--
    /// <summary>
    /// Stores every pair of positions (i, nextIndex) that share i's rank, with no rank limit, as pair
    /// candidates for full houses. Like the other searches, it assumes a rank-sorted originalCopy.
    /// </summary>
    private void RecursiveFair(int i, int nextIndex)
    {
        if (nextIndex >= originalCopy.Count)
        {
            index = -1;
            return;
        }
        // Example: 9s at positions 3, 4 and 5 give (3,4) and (3,5). (4,5) is never formed, because
        // i stays at the start of the run.
        if (originalCopy[i] % 100 == originalCopy[nextIndex] % 100)
        {
            List<int> card = new List<int>();
            index++;
            fairType.Add(index, card);
            fairType[index].Add(i);
            fairType[index].Add(nextIndex);

        }
        else
        {
            i = nextIndex;
        }
        RecursiveFair(i, nextIndex + 1);
    }


    private void FindFullHouseIndex(int num)
    {
        if (index > -1)
        {
            index++;
            if (index >= fiveCardType.Count)
            {
                index = -1;
                return;
            }
        }

        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if(index == -2)
            {
                index = 0;
            }
            return;
        }        
        // Recursive finds triples above num and ends with index -1, so RecursiveFair numbers its
        // pairs from 0. RecursiveFair also ends with -1, so the combining loop numbers
        // fiveCardType from 0.
        Recursive(0, 1, num);
        RecursiveFair(0, 1);


        for (int i = 0; i < lastCardType.Count; i++)
        {
            for (int j = 0; j < fairType.Count; j++)
            {
                // Both scans record a run's first position as element 0, so different first
                // positions mean different ranks, which keeps the pair out of the triple's rank.
                // Example: 5s at 0, 1, 2 and 9s at 3, 4 give triple (0,1,2) and pairs (0,1),
                // (0,2), (3,4), yielding one candidate 0, 1, 2, 3, 4.
                if (lastCardType[i][0] != fairType[j][0])
                {
                    List<int> fiveCard = new List<int>();
                    index++;
                    fiveCardType.Add(index, fiveCard);
                    fiveCardType[index].Add(lastCardType[i][0]);
                    fiveCardType[index].Add(lastCardType[i][1]);
                    fiveCardType[index].Add(lastCardType[i][2]);
                    fiveCardType[index].Add(fairType[j][0]);
                    fiveCardType[index].Add(fairType[j][1]);
                }
            }
        }
        //以上 已拿到所有能大于上家的三代二 可遍历存到 fiveCardType里 
        index = 0;

    }

    #endregion
    #region --筛选四带一--
    /// <summary>
    /// Same scan as Recursive, but it needs a run of 4 equal ranks above lastNum and stores
    /// positions i, i+1, i+2 and nextIndex.
    /// </summary>
    private void RecursiveFour(int i, int nextIndex, int lastNum)
    {
        if (nextIndex >= originalCopy.Count)
        {
            start2 = 1;
            index = -1;
            return;
        }
        if (originalCopy[i] % 100 == originalCopy[nextIndex] % 100 && originalCopy[nextIndex] % 100 > lastNum%100)
        {
            start2++;
            if (start2 >= 4)
            {
                List<int> card = new List<int>();
                index++;
                lastCardType.Add(index, card);
                lastCardType[index].Add(i);
                lastCardType[index].Add(i + 1);
                lastCardType[index].Add(i + 2);
                lastCardType[index].Add(nextIndex);
            }
        }
        else
        {
            start2 = 1;
            i = nextIndex;
        }

        RecursiveFour(i, nextIndex + 1, lastNum);

    }
    private void FindFullOfKindIndex(int num)
    {
        if (index > -1)
        {
            index++;
            if (index >= fiveCardType.Count)
            {
                index = -1;
                return;
            }
        }

        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            if(index == -2)
            {
                index = 0;
            }
            return;
        }

        RecursiveFour(0, 1, num);


        // Each card of another rank serves as the kicker, giving one candidate per card. Example:
        // four 9s plus a 3 and a K give two candidates.
        for (int i = 0; i < lastCardType.Count; i++)
        {
            for (int j = 0; j < originalCopy.Count; j++)
            {
                if (originalCopy[lastCardType[i][0]] % 100 != originalCopy[j] % 100)
                {
                    List<int> fiveCard = new List<int>();
                    index++;
                    fiveCardType.Add(index, fiveCard);
                    fiveCardType[index].Add(lastCardType[i][0]);
                    fiveCardType[index].Add(lastCardType[i][1]);
                    fiveCardType[index].Add(lastCardType[i][2]);
                    fiveCardType[index].Add(lastCardType[i][3]);
                    fiveCardType[index].Add(j);
                }
            }
        }
        //以上 已拿到所有能大于上家的四带一 可遍历存到 fiveCardType里 

        index = 0;

    }

    #endregion
    #region --筛选五连---
    private void RecursiveStraight(int i, int nextIndex)
    {
        if (nextIndex >= originalCopy.Count)
        {
            start2 = 1;
            index = -1;
            return;
        }
        // i is the start of the run and start2 its length so far, so the expected next rank is
        // rank(i) + start2; copy holds the run's positions. Rank 15, a 2, never joins a run, and
        // reaching one ends the recursion, since 2s sit last.
        if (originalCopy[i] % 100 + start2 == originalCopy[nextIndex] % 100&&originalCopy[nextIndex] % 100 <15 )
        {
            start2++;
            copy.Add(nextIndex);
            // Five in a row: this stores the first card of each rank plus this fifth card, and
            // LastNum adds runs using later copies of the fifth rank. The scan then restarts at
            // the next rank after i. Example: 3, 4, 5, 6, 7, 8 gives 3-7 and then 4-8.
            if (start2 >= 5)
            {
                List<int> card = new List<int>();
                index++;
                Debug.Log("当前五连的idenx为"+index);
                fiveCardType.Add(index, card);
                fiveCardType[index].Add(copy[0]);
                fiveCardType[index].Add(copy[1]);
                fiveCardType[index].Add(copy[2]);
                fiveCardType[index].Add(copy[3]);
                fiveCardType[index].Add(nextIndex);
                start2 = 1;
                LastNum(ref index, ref nextIndex);
                for (int j = i + 1; j < originalCopy.Count; j++)
                {
                    if(originalCopy[j]%100!=originalCopy[i]%100)
                    {
                         i = j;
                        copy.Clear();
                        copy.Add(i);
                        RecursiveStraight(i, i + 1);
                        return;
                    }
                }   
              
            }
            RecursiveStraight(i, nextIndex + 1);
        }
        else if(originalCopy[i] % 100 + start2 > originalCopy[nextIndex] % 100&&originalCopy[nextIndex] % 100 <15)
        {
            // A repeated rank inside the run is skipped, so only the first copy of each rank takes
            // part.
            RecursiveStraight(i, nextIndex + 1);
        }
        else if(originalCopy[nextIndex]%100<15)
        {
            // A gap: the run starts over at nextIndex.
            start2 = 1;
            i = nextIndex;
            copy.Clear();
            copy.Add(i);
            Debug.Log("此时既不相等也不相连");
            RecursiveStraight(i, nextIndex + 1);
        }
       
    }
    /// <summary>
    /// While the card after nextIndex has the same rank, another run is stored with that card as the
    /// fifth. nextIndex and index are passed by ref, so the caller continues after the duplicates.
    /// </summary>
    private void LastNum(ref int index,ref int nextIndex)
    {
        if (nextIndex+1 >= originalCopy.Count)
        {
            return;
        }
        if (originalCopy[nextIndex] % 100 == originalCopy[nextIndex + 1] % 100)
        {
            nextIndex = nextIndex + 1;
            index = index + 1;
            List<int> card = new List<int>();
            fiveCardType.Add(index, card);
            fiveCardType[index].Add(copy[0]);
            fiveCardType[index].Add(copy[1]);
            fiveCardType[index].Add(copy[2]);
            fiveCardType[index].Add(copy[3]);
            fiveCardType[index].Add(nextIndex);
            LastNum(ref index,ref nextIndex);
        }

    }
    private void FindStraightIndex(int num)
    {
        // The cursor is only incremented here; StraightTp checks it against the result count.
        if (index > -1)
        { 
            index++;    
        }

        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }

        GetAllStraight();

    }
    #endregion
    private void GetAllStraight()
    {

        // Low straights need the ace and 2 as 1 and 2. The ascending scan cannot see them there,
        // because they sit at the end of originalCopy as 14 and 15. Judge1_5 and Judge2_6 find A-5
        // and 2-6 first, and RecursiveStraight then finds the rest from position 0, up to 10-A.
        Judge1_5();
        Judge2_6();
        copy.Add(0);
        RecursiveStraight(0, 1);
        index = -1;

    }
    private void Judge1_5()
    {
        copy.Clear();
        for (int i = 0; i < originalCopy.Count; i++)
        {
            // Ranks 14 and 15 count as 1 and 2 here.
            int pokerNum =(originalCopy[i]%100==14|| originalCopy[i] % 100 == 15)?originalCopy[i]%100-13:originalCopy[i]%100;

            // Each found rank restarts the scan at 0 (i = -1) to look for the next rank, so the
            // first position of each rank is used. start must be 1 on entry. It ends at 2 whether
            // or not a straight was found, ready for Judge2_6.
            if (pokerNum == start)
            {
                    start++;
                    copy.Add(i);

                    if (start == 6)
                    {
                        index++;
                        List<int> card = new List<int>();
                        fiveCardType.Add(index, card);
                        fiveCardType[index].Add(copy[0]);
                        fiveCardType[index].Add(copy[1]);
                        fiveCardType[index].Add(copy[2]);
                        fiveCardType[index].Add(copy[3]);
                        fiveCardType[index].Add(copy[4]);
                        LastNum(ref index,ref i);
                        break;//跳出循环，拿到几组都可以
                    }
                    i = -1;

            }
           
        }
        start = 2;
    }
    private void Judge2_6()
    {
        copy.Clear();
        for (int i = 0; i < originalCopy.Count; i++)
        {

            int pokerNum = (originalCopy[i]%100==14 || originalCopy[i] % 100 == 15)?originalCopy[i]%100-13:originalCopy[i]%100;

            if (pokerNum == start)
            {
                    start++;
                    copy.Add(i);

                    if (start == 7)
                    {
                        index++;
                        List<int> card = new List<int>();
                        fiveCardType.Add(index, card);
                        fiveCardType[index].Add(copy[0]);
                        fiveCardType[index].Add(copy[1]);
                        fiveCardType[index].Add(copy[2]);
                        fiveCardType[index].Add(copy[3]);
                        fiveCardType[index].Add(copy[4]);
                        LastNum(ref index,ref i);
                        break;//跳出循环，拿到几组都可以
                    }
                    i = -1;
                
            }
          
        }
        // start goes back to 1, the value the group cursor and the next Judge1_5 expect.
        copy.Clear();
        start = 1;

    }

    #region --筛查同花--
    private void FindFlushIndex(int num)
    {
        if (index > -1)
        {
            index++;    
        }

        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }
        GetFlush();
    }
    #endregion
    private void GetFlush()
    {
        // Positions in originalCard match those in originalCopy, so these per-suit lists hold
        // ascending positions that are valid in both.
        List<int> suit1Cards = new List<int>();
        List<int> suit2Cards = new List<int>();
        List<int> suit3Cards = new List<int>();
        List<int> suit4Cards = new List<int>();
        //把手牌分类
        fairType.Add(1,suit1Cards);
        fairType.Add(2,suit2Cards);
        fairType.Add(3,suit3Cards);
        fairType.Add(4,suit4Cards);
        for (int i = 0; i < originalCard.Count; i++)
        {
            switch(originalCard[i]/100){
                case 1:
                    fairType[1].Add(i);
                break;
                case 2:
                    fairType[2].Add(i);
                break;
                case 3:
                    fairType[3].Add(i);
                break;
                case 4:
                    fairType[4].Add(i);
                break;
            }
        }
        // Results start at key index+1, which is 0 after RescreenCard.
        FlushAddFiveCard(1,index+1);
    }

    private int Length;

    /// <summary>
    ///  筛选同花
    /// </summary>
    /// <param name="i">四个花色</param>
    /// <param name="a">多少个同花组合 传入的值是上首index+1 因为调用的时候就加完了</param>
    private void FlushAddFiveCard(int i,int a)
    {
        if(fairType.ContainsKey(i) && fairType[i].Count >= 5)
        {
            Length = fairType[i].Count;
            // With six or more cards of one suit and a 2 among them, the last card is left out. 2s
            // sit last in the hand, so that drops the 2. With exactly five cards, the 2 stays.
            if (fairType[i].Count >= 6)
            {
                for (int j = 0; j < fairType[i].Count; j++)
                {
                         if (originalCopy[fairType[i][j]] % 100 == 15)
                        {
                            Length = fairType[i].Count - 1;
                            break;
                        }
                }                 
            }
            //先拿到前五张都是同花色的数
            // copy still holds four cards of the suit before, so each suit starts from an empty one.
            copy.Clear();
            // The first four cards stay fixed, and each later card in turn becomes the fifth.
            // Example with positions p0 to p5: p0-p4 first, then p0-p3 with p5.
            for (int j =0 ; j < Length; j++)
            {
                //index表示五张牌的index index之间的数表示手牌中的index
                copy.Add(fairType[i][j]);
                if (copy.Count == 5)
                {
                    //如果五张牌满了 然后把index++
                    List<int> fiveCard = new List<int>();
                    fiveCardType.Add(a, fiveCard);
                    fiveCardType[a].Add(copy[0]);
                    fiveCardType[a].Add(copy[1]);
                    fiveCardType[a].Add(copy[2]);
                    fiveCardType[a].Add(copy[3]);
                    fiveCardType[a].Add(copy[4]);//把五张牌放上去
                    a++;
                    //拿到前五张同花色的 让下标为5的出队
                    copy.RemoveAt(4);

                }
            }

        }
        // The recursion runs for suit keys 1 to 4; the call for key 5 finds no key and stops here.
        if (i > 4)
        {
            return;
        }
        FlushAddFiveCard(i = i + 1,a);
    }
    #region --筛同花顺--
    private void FindSFlushIndex(int num)
    {
        if (index > -1)
        {
            index++;    
        }

        if(screenCard)
        {
            Debug.Log("手牌没有发生变化 不需要从新筛选");
            return;
        }
        // Builds all straights, then keeps those whose five cards share a suit. lastCardType
        // shares the list objects with fiveCardType, numbered from 0.
        GetAllStraight();
        List<int> card = new List<int>();
        for (int i = 0; i < fiveCardType.Count; i++)
        {
            for (int j = 0; j < fiveCardType[i].Count; j++)
            {
                card.Add(originalCopy[fiveCardType[i][j]]);
            }

            if(Flush_1(card)) 
            {
                // index -1 is moved to 0 before the first add, and each add advances it. It is
                // reset to -1 at the end so SFlush runs its own search.
                if(index==-1)
                {
                    index ++;   
                }
                lastCardType.Add(index,fiveCardType[i]);
                index ++;
            }  
            card.Clear();      
        }
        index = -1;
    }

    #endregion   

    #region --查询手牌展开按钮上能否出牌--
    public bool BtnlistWhetherClick1(int type)
    {
        // Discards any cache so the search runs on the current hand, and num 0 admits every
        // candidate. Codes 4 to 8 select straight, flush, full house, four of a kind and straight
        // flush. Any other code finds nothing and returns false. screenCard stays false
        // afterwards, so ReciveData will search again.
        RescreenCard();
        switch (type)
        {

             case 4:
                FindStraightIndex(0);
                break;
            
             case 5:
                FindFlushIndex(0);
                break;
            
             case 6:
                 FindFullHouseIndex(0);
                break;
            
             case 7:

                FindFullOfKindIndex(0);
                 break;
            
             case 8:
                Debug.Log("进入同花顺判断");

                FindSFlushIndex(0);
                Debug.Log("当前有多少个同花顺"+lastCardType.Count);
                if(lastCardType.Count>0)
                {
                    return true;
                }
                return false;              
        }
        if (fiveCardType.Count > 0)
        {
            Debug.Log("Type为"+type);
            return true;
        }
        return false;
    }

    #endregion
    #endregion
    #endregion
    #region --查询组合手牌展开按钮上能否出牌--
 public List<int> BtnGrouplistWhetherClick(){

     // Each five-card group adds codes for its shapes: 4 for a straight flush, 0 straight, 1
     // flush, 2 full house, 3 four of a kind. A straight flush adds 4, 0 and 1. Straight sorts
     // each group it checks in place. Groups of other sizes add nothing.
     int groupCode = -1;
     List<int> strNum = new List<int>();

     if (cardGroup.Count > 0)
     {
        for (int i = 1; i <=cardGroup.Count; i++)//筛查组合牌和上家的牌相大小
        {
            if(cardGroup[i].Count == 5){
                if (Straight(cardGroup[i]) && Flush_1(cardGroup[i]))
                {                           
                    groupCode = 4;                 
                    strNum.Add(groupCode);
                }
                if (Straight(cardGroup[i]))
                {
                    groupCode = 0;
                    strNum.Add(groupCode);
                }
                if (Flush_1(cardGroup[i]))
                {
                    groupCode = 1;
                    strNum.Add(groupCode);
                }
                if (FullHouse(cardGroup[i]))
                {
                    groupCode = 2;
                    strNum.Add(groupCode);
                }
                if (FourKind(cardGroup[i]))
                {
                    groupCode = 3;
                    strNum.Add(groupCode);
                }
            }
     
        }
     }
    return strNum;
 }
    #endregion
    #region --重置筛选的值--
    public void RescreenCard()
    {
        LoopReset();
        screenCard = false;
        fairType.Clear();
        lastCardType.Clear();
        fiveCardType.Clear();
        copy.Clear();
    }
    public void LoopReset()
    {
        // Sets start back to 1, which Judge1_5 needs, and index to -1, which means no candidate
        // chosen.
        index = -1;
        start = 1;
        start2 = 1;
    }

    #endregion

    #region --Play--
    public List<int> BtnPlay()
    {
        List<int> play = new List<int>();
        // A loose selection takes precedence over a group. Its values come back in cardIndex
        // order, which JudgeCard sorted from high to low. The result is null when nothing is
        // selected.
        if (cardIndex.Count != 0)
        {
            foreach (int c in cardIndex)
            {
                play.Add(originalCard[c]);

            }
            return play;
        }
        if (groupIndex == 0)
        {
            return null;
        }
        for (int i = 0; i < cardGroup[groupIndex].Count; i++)
        {
            play.Add(cardGroup[groupIndex][i]);
        }
        if(play.Count == 0){
            
            return null;
        }
        return play;
    }
    #endregion

    #region --删除一部分卡牌--
    public void RemoveCard(int[] card)
    {
        // card holds server ids, which are first converted to the hand's value form; invalid ids
        // become -1 and match nothing.
        bool isOut = false;
        List<int> convertedCards = new List<int>();
        for (int i = 0; i < card.Length; i++)
        {
            convertedCards.Add(GetPokerNum(card[i]));
        }

        // A group holding a played card is dissolved through RemoveGroup, which returns its cards
        // to the loose hand so RemoveH can take them out. groupIndex is set first because
        // RemoveGroup reads it.
        if (cardGroup.Count > 0)
        {
            for (int i = 0; i < cardGroup.Count; i++)
            {
                for (int j = 0; j < cardGroup[i + 1].Count; j++)
                {
                    for (int k = 0; k < card.Length; k++)
                    {
                        if (convertedCards[k] == cardGroup[i + 1][j])
                        {
                            groupIndex = i + 1;
                            RemoveGroup();
                            isOut = true;
                            break;
                        }
                    }
                    if (isOut)
                    {
                        break;
                    }
                }
            }

        }

        PutDownCard();
        RemoveH(convertedCards);

    }
    /// <summary>
    /// 删除手牌(点完play之后 发送了之后 删除id对应的牌)
    /// </summary>
    /// <param name="playedCards"></param>
    private void RemoveH(List<int> playedCards)
    {
        // List.Remove ignores values that are not in the hand.
        for (int i = 0; i < playedCards.Count; i++)
        {
            originalCard.Remove(playedCards[i]);

        }

        //为了保留手牌  另开一个数组 
        originalCopy.Clear();
        // originalCopy is rebuilt here even while search results are cached, unlike in AOr2Add13.
        for (int i = 0; i < originalCard.Count; i++)
        {
            originalCopy.Add(originalCard[i]);
        }
        for (int i = 0; i < originalCopy.Count; i++)
        {
            if (originalCopy[i] % 100 <= 2)
            {
                originalCopy[i] += 13;
            }
        }
        cardIndex.Clear();

        // Redraws the shortened hand without re-sorting; removing cards keeps the remaining order.
        WirteNormalData(originalCard);

    }
    #endregion
}
