/*
 * Holds the bet spots of the table. Each spot exists twice, as a horizontal and a vertical button
 * with matching text and light roots at the same array index, and both copies are kept in step.
 * Clicks go through HandleNumberButtonClick to onTableClickEvent. A UIGame12TableChipsPress on
 * each button shows a blue overlay on press and hides it on release. Bet amounts arrive through
 * SetOneBetCount, and ChangeButtonImage writes them into each spot's chip image and three texts,
 * with the sprite chosen by the parent UIGame12TableChips. Highlights flash with looping DOTween
 * tweens kept in ShanShuoTweener, and IsCanClick gates clicks and press overlays.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game12
{
    class UIGame12TableChipsItem : MonoBehaviour
    {
        public delegate void OnClickDelegate(int type);//type 表示数字
        /// <summary>
        /// Button i in each array stands for the same spot, and both report i when clicked.
        /// </summary>
        [SerializeField] private Button[] m_TableButtonH = null;
        [SerializeField] private Button[] m_TableButtonV = null;
        [SerializeField] private GameObject[] m_TableTextRootH = null;
        [SerializeField] private GameObject[] m_TableTextRootV = null;
        [SerializeField] private GameObject[] m_TableLightRootH = null;
        [SerializeField] private GameObject[] m_TableLightRootV = null;
        /// <summary>
        /// Template cloned into a light root the first time its spot is pressed; the clone is named
        /// IMAGE_BLUE_NAME so later lookups find it.
        /// </summary>
        [SerializeField] private GameObject m_ImageBlueGo = null;

        private long CurWillBetChipsCount = 0;
        private readonly string IMAGE_BLUE_NAME = "Image_Blue";
        /// <summary>
        /// Name of the child in each light root whose position, rotation and size the blue overlay
        /// copies; SetHighLightImageShow looks up the same name for the flashing image.
        /// </summary>
        private readonly string IMAGE_YELLOW_NAME = "Image";
        /// <summary>
        /// Set by SetBetStatus. While it is false, clicks and press overlays are ignored, but
        /// releases still hide overlays.
        /// </summary>
        private bool IsCanClick = true;
        /// <summary>
        /// Created by the first hide in SetHighLightImageShow, which Init reaches through
        /// RemoveAllLight, so highlights must not be shown before that.
        /// </summary>
        private List<Tweener> ShanShuoTweener;

        public OnClickDelegate onTableClickEvent = null;

        private void Start()
        {

        }

        private void OnDestroy()
        {
            // Removes the button listeners and press components before the references are dropped.
            RemoveCliclListener();

            m_TableButtonH = null;
            m_TableButtonV = null;
            m_TableTextRootH = null;
            m_TableTextRootV = null;
            m_TableLightRootH = null;
            m_TableLightRootV = null;
            m_ImageBlueGo = null;
            onTableClickEvent = null;
            ShanShuoTweener = null;
        }

        private void OnEnable()
        {
        }

        #region UI按钮控制

        private void AddClickListener()
        {
            UIGame12TableChipsPress press = null;
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Copy of the loop variable, so each lambda and press component keeps its own
                // index rather than the final value of i.
                int tempIndex = i;
                m_TableButtonH[i].onClick.AddListener(() => { HandleNumberButtonClick(tempIndex); });
                // An existing press component is reused, otherwise one is added; either way its
                // index, orientation flag and both callbacks are overwritten.
                press = m_TableButtonH[i].GetComponent<UIGame12TableChipsPress>();
                if (press == null)
                {
                    press = m_TableButtonH[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                }
                press.CurButtonIndex = tempIndex;
                press.CUrIsVerticalButton = false;
                press.onTableChipsPress = new UIGame12TableChipsPress.OnTableChipsPress(HandleNumberButtonPress);
                press.onTableChipsExit = new UIGame12TableChipsPress.OnTableChipsPress(HandleNumberButtonExit);
            }

            for (int i = 0; i < m_TableButtonV.Length; i++)
            {
                int tempIndex = i;
                m_TableButtonV[i].onClick.AddListener(() => { HandleNumberButtonClick(tempIndex); });
                press = m_TableButtonV[i].GetComponent<UIGame12TableChipsPress>();
                if (press == null)
                {
                    press = m_TableButtonV[i].gameObject.AddComponent<UIGame12TableChipsPress>();
                }
                press.CurButtonIndex = tempIndex;
                press.CUrIsVerticalButton = true;
                press.onTableChipsPress = new UIGame12TableChipsPress.OnTableChipsPress(HandleNumberButtonPress);
                press.onTableChipsExit = new UIGame12TableChipsPress.OnTableChipsPress(HandleNumberButtonExit);
            }

            press = null;
        }

        private void RemoveCliclListener()
        {
            UIGame12TableChipsPress press = null;
            foreach (var item in this.m_TableButtonH)
            {
                // RemoveAllListeners drops every listener added from script, not only those added
                // in AddClickListener.
                item.onClick.RemoveAllListeners();
                press = item.GetComponent<UIGame12TableChipsPress>();
                if (press != null)
                {
                    GameObject.Destroy(press);
                }
            }

            foreach (var item in this.m_TableButtonV)
            {
                item.onClick.RemoveAllListeners();
                press = item.GetComponent<UIGame12TableChipsPress>();
                if (press != null)
                {
                    GameObject.Destroy(press);
                }
            }

            press = null;
        }

        #endregion

        #region 长按

        /// <summary>
        /// The overlay is created once per light root and then reused. Each press copies the
        /// current world position, rotation and size of the IMAGE_YELLOW_NAME child, so the overlay
        /// matches that child's placement at the moment of the press. A missing child leaves
        /// tempButton null and throws, which the caller catches and logs.
        /// </summary>
        private void CreatAndShowLight(GameObject targetLightRoot)
        {
            RectTransform tempImg = targetLightRoot.transform.Find(IMAGE_BLUE_NAME) as RectTransform;
            RectTransform tempButton = targetLightRoot.transform.Find(IMAGE_YELLOW_NAME) as RectTransform;
            if (tempImg == null)
            {
                GameObject go = UnityEngine.Object.Instantiate(m_ImageBlueGo, targetLightRoot.transform) as GameObject;
                go.name = IMAGE_BLUE_NAME;

                tempImg = go.GetComponent<RectTransform>();
            }

            tempImg.position = tempButton.position;
            tempImg.rotation = tempButton.rotation;
            tempImg.sizeDelta = tempButton.sizeDelta;
            tempImg.gameObject.SetActive(true);
            tempImg.GetComponent<Image>().enabled = true;
        }

        /// <summary>
        /// Lights both the horizontal and the vertical copy of the spot; an index past either
        /// light-root array throws and is only logged.
        /// </summary>
        private void HandleNumberButtonPress(int index)
        {
            if (IsCanClick == false)
            {
                return;
            }
            try
            {
                CreatAndShowLight(m_TableLightRootH[index]);
                CreatAndShowLight(m_TableLightRootV[index]);
            }
            catch (Exception e)
            {
                Debug.LogError("number press error " + e.Message);
            }
        }

        /// <summary>
        /// Only disables the overlay's Image and leaves the object active, so the next press just
        /// enables it again; RemoveAllLight deactivates the objects instead.
        /// </summary>
        private void HandleNumberButtonExit(int index)
        {
            try
            {
                RectTransform tempImg = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (tempImg != null)
                {
                    tempImg.GetComponent<Image>().enabled = false;
                }

                tempImg = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (tempImg != null)
                {
                    tempImg.GetComponent<Image>().enabled = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError("number up error " + e.Message);
            }
        }
        #endregion
        private void HandleNumberButtonClick(int tempIndex)
        {
            if (IsCanClick == false)
            {
                return;
            }
            if (onTableClickEvent != null)
            {
                onTableClickEvent(tempIndex);
            }
        }

        /// <summary>
        /// With isSHow true and any nonzero count, the spot is updated and the method returns
        /// early. Every other case falls through to the clear at the end, which makes the chip
        /// image transparent and empties all three texts. A count of -1 is not written, and that
        /// text stays as it was.
        /// </summary>
        private void ChangeButtonImage(int index, bool isSHow, long allChipsCount = 0, long unConfirmCount = 0, long confirmCount = 0, bool isErrorBet = false)
        {
            if (index >= 0 && index > m_TableButtonH.Length)
            {
                return;
            }

            if (isSHow)
            {
                if (allChipsCount != 0 || unConfirmCount != 0 || confirmCount != 0)
                {
                    long unConf = unConfirmCount;
                    long conf = confirmCount;
                    // The sprite is kept when both split counts are -1 and only a positive total
                    // is given. Example: total 500, unconfirmed -1 and confirmed -1 keep the
                    // current chip and write only the overall text.
                    if (!(unConfirmCount == -1 && confirmCount == -1 && allChipsCount > 0))
                    {
                        // GetComponentsInChildren lists the button's own Image first when it has
                        // one, and the chip image is taken at position 1 by reusing the enum value
                        // as an index. The sprite comes from the UIGame12TableChips found above
                        // this object.
                        Image tempImage = m_TableButtonH[index].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed];
                        tempImage.color = new Color(1f, 1f, 1f, 1f);
                        tempImage.sprite = GetComponentInParent<UIGame12TableChips>().GetChipsImg(unConf, conf, tempImage, isErrorBet);

                        tempImage = m_TableButtonV[index].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed];
                        tempImage.color = new Color(1f, 1f, 1f, 1f);
                        tempImage.sprite = GetComponentInParent<UIGame12TableChips>().GetChipsImg(unConf, conf, tempImage, isErrorBet);
                    }

                    if (allChipsCount > 0)
                    {
                        // Text children are read by enum value in hierarchy order: 0 is overall, 1
                        // is unconfirmed and 2 is confirmed.
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame12Config.GetKg(allChipsCount);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame12Config.GetKg(allChipsCount);
                    }
                    else if (allChipsCount == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                    }

                    if (unConfirmCount > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame12Config.GetKg(unConfirmCount);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame12Config.GetKg(unConfirmCount);
                    }
                    else if (unConfirmCount == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                    }

                    if (confirmCount > 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame12Config.GetKg(confirmCount);
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame12Config.GetKg(confirmCount);
                    }
                    else if (confirmCount == 0)
                    {
                        m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                        m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                    }
                    return;
                }
            }
            // Alpha 0 hides the chip image without changing its sprite.
            m_TableButtonH[index].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed].color = new Color(1, 1, 1, 0);
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
            m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;

            m_TableButtonV[index].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed].color = new Color(1, 1, 1, 0);
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
            m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;

        }

        private void SetButtonShow(int index, long overallChipsCount, long uncomfirmChipsCount, long chipsCount, bool isErrorBet)
        {
            // Negative indexes stop here, since SetOneBetCount only checks the upper bound.
            if (index < 0)
            {
                return;
            }
            ChangeButtonImage(index, true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);
            ChangeButtonImage(index, true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);
        }

        #region NumberButton高亮
        /// <summary>
        /// Hiding disables the Image on target and on its child named Image, and it kills every
        /// flashing tween in the shared list, including those of other spots. Showing enables both
        /// images and starts the child at scale 0.9. It then adds two endless OutQuint loops over
        /// UIGame12Config.TweenShanShuoTime, one scaling up to 1 and one raising alpha to 1. Errors
        /// are caught and logged.
        /// </summary>
        private void SetHighLightImageShow(GameObject target, bool isShow)
        {
            try
            {
                var tran = target.transform;
                var imgShanShuo = target.transform.Find("Image");
                if (isShow == false)
                {
                    if (ShanShuoTweener == null)
                    {
                        ShanShuoTweener = new List<Tweener>();
                    }
                    else
                    {
                        for (int i = 0; i < ShanShuoTweener.Count; i++)
                        {
                            ShanShuoTweener[i].Kill(false);
                        }
                        ShanShuoTweener.Clear();
                    }
                    if (tran != null)
                    {
                        tran.GetComponent<Image>().enabled = false;
                    }

                    if (imgShanShuo != null)
                    {
                        imgShanShuo.GetComponent<Image>().enabled = false;
                    }
                }
                else
                {
                    // Showing needs both the target and its child; if either is missing, it logs
                    // and starts no tween.
                    if (tran == null || imgShanShuo == null)
                    {
                        Debug.LogError("have error at hight light");
                        return;
                    }
                    tran.GetComponent<Image>().enabled = true;
                    tran.localScale = Vector3.one;
                    imgShanShuo.GetComponent<Image>().enabled = true;
                    imgShanShuo.localScale = new Vector3(0.9f, 0.9f, 1f);
                    ShanShuoTweener.Add(imgShanShuo.DOScale(new Vector3(1f, 1f, 1f), UIGame12Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint));
                    ShanShuoTweener.Add(DOTween.ToAlpha(() => { return imgShanShuo.GetComponent<Image>().color; },
                                                        x => { imgShanShuo.GetComponent<Image>().color = x; },
                                                        1f, UIGame12Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint));
                }
            }
            catch (Exception e)
            {
                Debug.LogError("报错了 ,, " + e.Message);
            }
        }
        #endregion

        #region NumberButton按钮双方闪烁 
        /// <summary>
        /// Turns the blue overlays of both copies of a spot on or off; a spot that was never
        /// pressed has no overlay and is skipped.
        /// </summary>
        private void SetNumberButtonShow(int index, bool isShow, Sprite blueSpt)
        {
            Transform tempTran = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME);
            if (tempTran)
            {
                tempTran.GetComponent<Image>().enabled = isShow;
            }
            tempTran = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME);
            if (tempTran)
            {
                tempTran.GetComponent<Image>().enabled = isShow;
            }
        }
        #endregion

        #region 外部调用
        /// <summary>
        /// Wires the buttons and clears every spot; UIGame12TableChips.Init calls this before
        /// RemoveAllLight.
        /// </summary>
        internal void Init()
        {
            AddClickListener();
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                ChangeButtonImage(i, false);
            }
        }

        /// <summary>
        /// Zero and negative amounts are stored as 0.
        /// </summary>
        internal void SetCurWillBetChipsCount(long chips)
        {
            if (chips > 0)
            {
                CurWillBetChipsCount = chips;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        /// <summary>
        /// Indexes of 38 and above are logged and dropped; negative ones are dropped in
        /// SetButtonShow.
        /// </summary>
        internal void SetOneBetCount(int index, long totalBet, long unconfirmBet, long confirmBet, bool isErrorBet)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            SetButtonShow(index, totalBet, unconfirmBet, confirmBet, isErrorBet);
        }

        internal void ClearAllBet()
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Null horizontal slots are skipped, and the vertical copy at that index is then
                // left as it was.
                if (m_TableButtonH[i] == null)
                {
                    continue;
                }
                ChangeButtonImage(i, false);
            }
        }

        internal void Set3DSpecialTransform(bool is3D)
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // In 3D, the horizontal chip image is squashed to 0.8 height. The vertical one
                // always has width 0.8 and gets height 0.8 in 3D. The loop runs over the
                // horizontal count, so the vertical array needs at least as many buttons.
                m_TableButtonH[i].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed].rectTransform.localScale = new Vector2(1f, is3D ? 0.8f : 1f);
                m_TableButtonV[i].GetComponentsInChildren<Image>()[(int)enTableTextType.Uncomfirmed].rectTransform.localScale = new Vector2(0.8f, is3D ? 0.8f : 1f);
            }
        }

        internal RectTransform GetHorizontalRect()
        {
            // GetComponentsInChildren lists child 0 itself first, so position 1 is the first
            // active RectTransform below it, depth first; GetVerticalRect does the same with child
            // 1.
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal RectTransform GetVerticalRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        internal void SetBetStatus(bool isCanBet)
        {
            IsCanClick = isCanBet;
        }

        /// <summary>
        /// Both bounds are checked here before the two copies of the spot start flashing.
        /// </summary>
        internal void SetHighLightImage(int index, bool isShow)
        {
            if (index >= 38)
            {
                Debug.LogError("one bet out of range");
                return;
            }

            if (index < 0)
            {
                return;
            }
            SetHighLightImageShow(m_TableLightRootH[index], isShow);
            SetHighLightImageShow(m_TableLightRootV[index], isShow);
        }

        internal void RemoveAllHighLight()
        {
            // The loop bound is the text-root count, so both light-root arrays need at least that
            // many entries; RemoveAllLight relies on the same rule.
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                SetHighLightImageShow(m_TableLightRootH[i], false);
                SetHighLightImageShow(m_TableLightRootV[i], false);
            }
        }

        internal void RemoveAllBlueImg()
        {
            for (int i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }
        }

        /// <summary>
        /// Stops all flashing and deactivates every blue overlay; a later press makes the overlay
        /// active again through CreatAndShowLight.
        /// </summary>
        internal void RemoveAllLight()
        {
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                SetHighLightImageShow(m_TableLightRootH[i], false);
                SetHighLightImageShow(m_TableLightRootV[i], false);

                RectTransform tempImg = m_TableLightRootH[i].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (tempImg != null)
                {
                    tempImg.gameObject.SetActive(false);
                }

                tempImg = m_TableLightRootV[i].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (tempImg != null)
                {
                    tempImg.gameObject.SetActive(false);
                }
                tempImg = null;
            }
        }

        #endregion
        /// <summary>
        /// The values index child Text arrays in hierarchy order and, for Uncomfirmed, the chip
        /// Image among a button's Image components.
        /// </summary>
        private enum enTableTextType
        {
            Overall = 0,
            Uncomfirmed,
            Comfirmed,
        }
    }
}
