/*
 * Shows five cards in two parallel layouts, the H and S sets, either as playing cards or as fruit
 * images, and switches between a looping flip animation and the dealt result. Start toggles the
 * mode once and wires both switch buttons to toggle it again; each toggle restyles the card backs
 * and redraws both the animated and the result faces. Update launches FiveCardMask once, which
 * flips the cards in a staggered wave and restarts itself with the opposite flag until
 * StopFiveCardAnima halts it. GetGameNum stores result codes in myCardNum, which SetCardGameImg
 * turns into sprites from UIGame30Root.bigCard or the fruit arrays.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGame30SitchFruits : MonoBehaviour
{
    public enum CardModel
    {
        cardMod,//卡牌模式
        fruitMod,//水果模式
    }
    public enum CardType
    {
        fiveJoker,
        AAWAA,
    }

    [SerializeField] private Button switchPicH;//手机版图片切换
    [SerializeField] private Button switchPicS;//手机版图片切换

    [SerializeField] private Sprite[] fruits;//水果模式下的图片
    [SerializeField] private Sprite[] cardNums;//水果模式下数字的图片
    [SerializeField] private Sprite[] backGlx;//牌背面的光效
    [SerializeField] private Sprite[] btnImg;//设置按钮图片
    [SerializeField] private Sprite[] holdImg;//Hold显示图片
    [SerializeField] private GameObject[] animCardH;//动画牌H
    [SerializeField] private GameObject[] animCardS;//动画牌S
    [SerializeField] private GameObject[] gameCardH;//游戏牌H
    [SerializeField] private GameObject[] gameCardS;//游戏牌S
    [SerializeField] private GameObject imgTitleH;//标题H
    [SerializeField] private GameObject cardAnimaH;//卡牌动画模式H
    [SerializeField] private GameObject cardGameH;//游戏结果模式H
    [SerializeField] private GameObject imgTitleS;//标题S
    [SerializeField] private GameObject cardAnimaS;//卡牌动画模式S
    [SerializeField] private GameObject cardGameS;//游戏结果模式S
    /// <summary>
    /// Starts as cardMod, the enum default, but Start toggles it at once, so the screen opens in
    /// fruitMod.
    /// </summary>
    private CardModel cardM;//卡牌模式
    /// <summary>
    /// Cleared on the first launch so Update starts the flip loop only once.
    /// </summary>
    private bool setCard = true;
    private int debugCardIndex;
    /// <summary>
    /// Five result codes read by SetCardGameImg; this default draws bigCard[1] in card mode, or
    /// fruits[0] with cardNums[0] in fruit mode.
    /// </summary>
    int[] myCardNum = new int[] { 1, 1, 1, 1, 1 };

    /// <summary>
    /// Set in Awake, so GetInstance returns null before any instance has woken and the most
    /// recently woken one afterwards.
    /// </summary>
    private static UIGame30SitchFruits _instance;
    public static UIGame30SitchFruits GetInstance()
    {
        return _instance;
    }
    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        // Runs before the listeners are added; it moves cardM from its default cardMod to fruitMod
        // and paints every card for that mode.
        SetCardModle();
        switchPicH.onClick.AddListener(SetCardModle);
        switchPicS.onClick.AddListener(SetCardModle);

        cardGameH.SetActive(false);
        cardAnimaH.SetActive(true);
        cardGameS.SetActive(false);
        cardAnimaS.SetActive(true);
    }
    private void Update()
    {
        // Time.time counts from the start of the game, so the loop begins on the first frame after
        // one second, or at once if this object appears later.
        if (setCard && Time.time > 1)
        {
            setCard = false;
            StartCoroutine(FiveCardMask(false));
        }
    }
    /// <summary>
    /// Removes the same handlers Start added.
    /// </summary>
    private void OnDestroy()
    {
        switchPicH.onClick.RemoveListener(SetCardModle);
        switchPicS.onClick.RemoveListener(SetCardModle);
    }
    //设置卡牌模式
    void SetCardModle()
    {
        // cardM is switched before the redraws at the end, so SetCardGameImg and SetCardAnimaImg
        // read the new mode. Each branch sets the button icon and the back image, position and
        // size of the animated cards, with different sizes for the two layouts; the loops assume
        // at least five cards per layout.
        if (cardM == CardModel.cardMod)
        {
            cardM = CardModel.fruitMod;
            switchPicH.transform.Find("Image").GetComponent<Image>().sprite = btnImg[0];
            switchPicS.transform.Find("Image").GetComponent<Image>().sprite = btnImg[0];
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[1];
                animCardH[i].transform.Find("Card_back").localPosition = new Vector3(0, 35f, 0);
                animCardH[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);

                animCardS[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[1];
                animCardS[i].transform.Find("Card_back").localPosition = new Vector3(0, 25f, 0);
                animCardS[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(232, 232);
            }
        }
        else
        {
            cardM = CardModel.cardMod;
            switchPicH.transform.Find("Image").GetComponent<Image>().sprite = btnImg[1];
            switchPicS.transform.Find("Image").GetComponent<Image>().sprite = btnImg[1];
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[0];
                animCardH[i].transform.Find("Card_back").localPosition = new Vector3(0, 3.6f, 0);
                animCardH[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(150.8f, 222.3f);

                animCardS[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[0];
                animCardS[i].transform.Find("Card_back").localPosition = new Vector3(0, 0, 0);
                animCardS[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 296);
            }
        }
        SetCardGameImg();
        SetCardAnimaImg();
    }
    //收到游戏数据处理
    public void GetGameNum(int[] num)
    {
        cardGameH.SetActive(true);
        cardAnimaH.SetActive(false);
        cardGameS.SetActive(true);
        cardAnimaS.SetActive(false);
        // Both layouts switch to the result panels in every case. A null or empty array keeps the
        // previous codes and skips the redraw; otherwise the array reference itself is stored, and
        // it needs at least five entries because SetCardGameImg reads indices 0 to 4.
        if (num != null && num.Length > 0)
        {
            myCardNum = num;
            SetCardGameImg();
        }
    }
    //停止开奖动画
    public void StopFiveCardAnima()
    {
        // Stops every coroutine on this component, including the self-restarting FiveCardMask
        // chain; DOTween tweens already running are not coroutines and carry on.
        StopAllCoroutines();
        cardAnimaH.SetActive(false);
        cardAnimaS.SetActive(false);
    }
    //启动动画
    public void StartAnimation()
    {
        cardAnimaH.SetActive(true);
        cardAnimaS.SetActive(true);
        cardGameH.SetActive(false);
        cardGameS.SetActive(false);
    }
    //执行开奖动画
    IEnumerator FiveCardMask(bool isShow)
    {
        for (int i = 0; i < 5; i++)
        {
            // The tween callbacks run after the loop has moved on, and a for-loop variable is
            // shared across iterations, so each closure needs this per-iteration copy to address
            // its own card.
            int index = i;
            int rotateAngle = 0;
            // Angles fall from 125 for card 0 to 54 for card 4, so the child swap happens at a
            // different angle for each card.
            switch (i)
            {
                case 0: rotateAngle = 125; break;
                case 1: rotateAngle = 110; break;
                case 2: rotateAngle = 90; break;
                case 3: rotateAngle = 70; break;
                case 4: rotateAngle = 54; break;
            }
            animCardH[i].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, rotateAngle * -1, 0), 0.25f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                animCardH[index].transform.Find("poker").localRotation = Quaternion.Euler(0, -180, 0);
                animCardH[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, -180, 0);
                animCardH[index].transform.Find("Card_back").gameObject.SetActive(isShow);
                animCardH[index].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, -180, 0), 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    animCardH[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, 0, 0);
                    animCardH[index].transform.Find("poker").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
                    animCardH[index].transform.localRotation = Quaternion.Euler(0, 0, 0);
                });
                // The flip sound is played only from the H tween, so each card sounds once rather
                // than once per layout.
                LMMonoSingleton<SoundManager>.GetInstance().PlaySound(LMMonoSingleton<LocManager>.GetInstance().GetSoundName(enSound_FivePoker.FivePoker_CARD_FLIPPING));
            });
            animCardS[i].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, rotateAngle * -1, 0), 0.25f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                animCardS[index].transform.Find("poker").localRotation = Quaternion.Euler(0, -180, 0);
                animCardS[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, -180, 0);
                animCardS[index].transform.Find("Card_back").gameObject.SetActive(isShow);
                animCardS[index].GetComponent<RectTransform>().DOLocalRotate(new Vector3(0, -180, 0), 0.25f).SetEase(Ease.OutQuad).OnComplete(() =>
                {
                    animCardS[index].transform.Find("Card_back").localRotation = Quaternion.Euler(0, 0, 0);
                    animCardS[index].transform.Find("poker").GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, 0);
                    animCardS[index].transform.localRotation = Quaternion.Euler(0, 0, 0);
                });
            });
            yield return new WaitForSeconds(0.2f);
        }
        // With five 0.2 s steps, a full pass takes about 1 s of staggered starts plus this 3 s
        // pause. After a pass that showed Card_back, the animated faces are reset.
        yield return new WaitForSeconds(3f);//等牌全翻开后下一次动画时间
        if (isShow)
        {
            SetCardAnimaImg();//重置扑克图片
        }
        // The next pass uses the opposite flag, so passes alternate hiding and showing the back; a
        // new coroutine is started each time, so the chain runs until StopAllCoroutines.
        StartCoroutine(FiveCardMask(isShow == true ? false : true));
    }
    //设置动画牌面图片
    void SetCardAnimaImg()
    {
        // In either mode every animated face gets one shared image, bigCard[53] or fruits[4], with
        // the ImageA overlay hidden, and is then sized per layout.
        if (cardM == CardModel.cardMod)
        {
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("ImageA").gameObject.SetActive(false);
                // bigCard belongs to UIGame30Root, so its instance must exist and hold at least 54
                // sprites when this runs.
                animCardH[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
                animCardS[i].transform.Find("ImageA").gameObject.SetActive(false);
                animCardS[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
            }
            Debug.Log("进入卡牌  模式+++++++++++++++++++++++++++++");
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(150, 209);
                animCardH[i].transform.Find("poker").localPosition = new Vector3(0, 10, 0);
                animCardS[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 279);
                animCardS[i].transform.Find("poker").localPosition = new Vector3(0, 7, 0);
            }
        }
        else if (cardM == CardModel.fruitMod)
        {
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("ImageA").gameObject.SetActive(false);
                animCardH[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[4];
                animCardS[i].transform.Find("ImageA").gameObject.SetActive(false);
                animCardS[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[4];
            }
            Debug.Log("进入水果模式+++++++++++++++++++++++++++++");
            for (int i = 0; i < 5; i++)
            {
                animCardH[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(172, 202);
                animCardH[i].transform.Find("poker").localPosition = new Vector3(0, 16, 0);
                animCardS[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(215, 250);
                animCardS[i].transform.Find("poker").localPosition = new Vector3(0, 0, 0);
            }
        }
    }
    //设置游戏结果牌面图片
    void SetCardGameImg()
    {
        if (cardM == CardModel.cardMod)
        {
            for (int i = 0; i < 5; i++)
            {
                gameCardH[i].transform.Find("ImageA").gameObject.SetActive(false);
                gameCardS[i].transform.Find("ImageA").gameObject.SetActive(false);
                // A code of 66 shows bigCard[53], the same image the animation uses; any other
                // code maps to bigCard[code / 16 * 13 + code % 16]. Example: 33 gives 2 * 13 + 1 =
                // 27.
                if (myCardNum[i] == 66)
                {
                    gameCardH[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
                    gameCardS[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[53];
                }
                else
                {
                    gameCardH[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[myCardNum[i] / 16 * 13 + myCardNum[i] % 16];
                    gameCardS[i].transform.Find("poker").GetComponent<Image>().sprite = UIGame30Root.GetInstance().bigCard[myCardNum[i] / 16 * 13 + myCardNum[i] % 16];
                }
                // The back and the hold badge are restyled here too, undoing the layout that the
                // fruit branch set.
                gameCardH[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[0];
                gameCardH[i].transform.Find("Card_back").localPosition = new Vector3(0, 3.6f, 0);
                gameCardH[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(150.8f, 222.3f);
                gameCardH[i].transform.Find("ImageC").GetComponent<Image>().sprite = holdImg[0];
                gameCardH[i].transform.Find("ImageC").localPosition = new Vector3(37.6f, 82.6f, 0);
                gameCardH[i].transform.Find("ImageC").GetComponent<RectTransform>().sizeDelta = new Vector2(75.2f, 64.5f);
                gameCardH[i].transform.Find("ImageC/Text").localRotation = Quaternion.Euler(0, 0, -43);
                gameCardH[i].transform.Find("ImageC/Text").localPosition = new Vector3(18.7f, 6.1f, 0);

                gameCardH[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(150, 209);
                gameCardH[i].transform.Find("poker").localPosition = new Vector3(0, 10, 0);
                gameCardS[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[0];
                gameCardS[i].transform.Find("Card_back").localPosition = new Vector3(0, 0, 0);
                gameCardS[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 296);
                gameCardS[i].transform.Find("ImageC").GetComponent<Image>().sprite = holdImg[0];
                gameCardS[i].transform.Find("ImageC").localPosition = new Vector3(50, 103.3f, 0);
                gameCardS[i].transform.Find("ImageC").GetComponent<RectTransform>().sizeDelta = new Vector2(100, 85.8f);
                gameCardS[i].transform.Find("ImageC/Text").localRotation = Quaternion.Euler(0, 0, -43);
                gameCardS[i].transform.Find("ImageC/Text").localPosition = new Vector3(22.8f, 17.8f, 0);

                gameCardS[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 279);
                gameCardS[i].transform.Find("poker").localPosition = new Vector3(0, 7, 0);
            }
        }
        else if (cardM == CardModel.fruitMod)
        {
            for (int i = 0; i < 5; i++)
            {
                // ImageA is turned on for every card and then off again for code 66, so only the
                // other codes show a number overlay.
                gameCardH[i].transform.Find("ImageA").gameObject.SetActive(true);
                gameCardS[i].transform.Find("ImageA").gameObject.SetActive(true);
                if (myCardNum[i] == 66)
                {
                    gameCardH[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[4];
                    gameCardS[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[4];
                    gameCardH[i].transform.Find("ImageA").gameObject.SetActive(false);
                    gameCardS[i].transform.Find("ImageA").gameObject.SetActive(false);
                }
                else
                {
                    // The code is split the same way as in card mode: code / 16 picks the fruit
                    // and code % 16 - 1 the number sprite. Example: 33 gives fruits[2] and
                    // cardNums[0]. Codes need code % 16 of at least 1 to give a valid index.
                    gameCardH[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[myCardNum[i] / 16];
                    gameCardS[i].transform.Find("poker").GetComponent<Image>().sprite = fruits[myCardNum[i] / 16];
                    gameCardH[i].transform.Find("ImageA").GetComponent<Image>().sprite = cardNums[myCardNum[i] % 16 - 1];
                    gameCardS[i].transform.Find("ImageA").GetComponent<Image>().sprite = cardNums[myCardNum[i] % 16 - 1];
                }

                gameCardH[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[1];
                gameCardH[i].transform.Find("Card_back").localPosition = new Vector3(0, 35f, 0);
                gameCardH[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(200, 200);
                gameCardH[i].transform.Find("ImageC").GetComponent<Image>().sprite = holdImg[1];
                gameCardH[i].transform.Find("ImageC").localPosition = new Vector3(38, 88.6f, 0);
                gameCardH[i].transform.Find("ImageC").GetComponent<RectTransform>().sizeDelta = new Vector2(86, 54);
                gameCardH[i].transform.Find("ImageC/Text").localRotation = Quaternion.Euler(0, 0, 0);
                gameCardH[i].transform.Find("ImageC/Text").localPosition = new Vector3(7, -1, 0);

                gameCardH[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(172, 202);
                gameCardH[i].transform.Find("poker").localPosition = new Vector3(0, 16, 0);
                gameCardS[i].transform.Find("Card_back").GetComponent<Image>().sprite = backGlx[1];
                gameCardS[i].transform.Find("Card_back").localPosition = new Vector3(0, 25f, 0);
                gameCardS[i].transform.Find("Card_back").GetComponent<RectTransform>().sizeDelta = new Vector2(235, 235);
                gameCardS[i].transform.Find("ImageC").GetComponent<Image>().sprite = holdImg[1];
                gameCardS[i].transform.Find("ImageC").localPosition = new Vector3(52, 115, 0);
                gameCardS[i].transform.Find("ImageC").GetComponent<RectTransform>().sizeDelta = new Vector2(100, 60);
                gameCardS[i].transform.Find("ImageC/Text").localRotation = Quaternion.Euler(0, 0, 0);
                gameCardS[i].transform.Find("ImageC/Text").localPosition = new Vector3(0, 2, 0);

                gameCardS[i].transform.Find("poker").GetComponent<RectTransform>().sizeDelta = new Vector2(220, 250);
                gameCardS[i].transform.Find("poker").localPosition = new Vector3(0, 0, 0);
            }
        }
    }
}
