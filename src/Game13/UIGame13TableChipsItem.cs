/*
 * Runs the table's number buttons, each drawn twice, once in a horizontal and once in a vertical
 * layout that share one index. Init wires every button's click to onTableClickEvent and gives it a
 * UIGame13TableChipsPress whose press and release show and hide a blue overlay cloned from
 * m_ImageBlueGo, and IsCanClick, set through SetBetStatus, gates presses and clicks. Bet updates
 * write a chip sprite, chosen by the parent UIGame13TableChips, and three amount texts into both
 * layouts. Highlights run endless DOTween scale and alpha loops kept in one shared list, which
 * every hide call empties.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>
    /// 桌子的相关信息
    /// </summary>
    class UIGame13TableChipsItem : MonoBehaviour
    {
        /// <summary>
        /// 点击事件
        /// </summary>
        public delegate void OnClickDelegate(int type);

        /// <summary>
        /// 桌面上 文本的状态类型
        /// </summary>
        enum enTableTextType
        {
            /// <summary>
            /// The values are indexes into the Text components found under a text root, so those
            /// texts must come in the order total, unconfirmed, confirmed.
            /// </summary>
            Overall = 0,
            Uncomfirmed = 1,
            Comfirmed = 2
        }
        #region 序列化文件
        // 数字按钮 H
        [SerializeField]
        private Button[] m_TableButtonH = null;

        // 数字按钮 V
        [SerializeField]
        private Button[] m_TableButtonV = null;

        // 筹码总量文本显示 H
        [SerializeField]
        private GameObject[] m_TableTextRootH = null;

        // 筹码总量文本显示 V
        [SerializeField]
        private GameObject[] m_TableTextRootV = null;

        //  H 高亮图片
        [SerializeField]
        private GameObject[] m_TableLightRootH = null;

        //  V 高亮图片
        [SerializeField]
        private GameObject[] m_TableLightRootV = null;

        /// <summary>
        /// Cloned under a light root the first time that number is pressed; later calls find the
        /// clone by IMAGE_BLUE_NAME.
        /// </summary>
        [SerializeField]
        private GameObject m_ImageBlueGo = null;
        #endregion

        #region 

        /// <summary>
        /// 当前想要下注的积分
        /// </summary>
        private long CurWillBetChipsCount = 0;
        #endregion

        /// <summary>
        /// 时时刻刻都在闪烁的
        /// </summary>
        private List<Tweener> ShanShuoTweener = null;

        /// <summary>
        /// 判断是否可以下注
        /// </summary>
        private bool IsCanClick = true;

        /// <summary>
        /// 蓝色框框的名字
        /// </summary>
        private readonly string IMAGE_BLUE_NAME = "Image_Blue";
        /// <summary>
        /// 闪烁框框的名字
        /// </summary>
        private readonly string IMAGE_YELLOW_NAME = "Image";
        /// <summary>
        /// 点击事件
        /// </summary>
        public OnClickDelegate onTableClickEvent = null;

        /// <summary>
        /// 增加点击事件
        /// </summary>
        private void AddClickListener()
        {
            // Each call adds one more onClick listener per button, while an existing press
            // component is reused and its callbacks are overwritten.
            UIGame13TableChipsPress tTableChipsPress = null;
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // A fresh copy per iteration, so each lambda captures its own index rather than
                // the shared loop variable.
                int tempIndex = i;
                m_TableButtonH[i].onClick.AddListener(() =>
                {
                    HandleNumberButtonClick(tempIndex);
                });
                tTableChipsPress = m_TableButtonH[i].GetComponent<UIGame13TableChipsPress>();
                if (tTableChipsPress == null)
                {
                    tTableChipsPress = m_TableButtonH[i].gameObject.AddComponent<UIGame13TableChipsPress>();
                }
                tTableChipsPress.CurButtonIndex = tempIndex;
                // The press component passes this layout flag on when it opens the floating box.
                tTableChipsPress.CUrIsVerticalButton = false;
                tTableChipsPress.onTableChipsPress = HandleNumberButtonPress;
                tTableChipsPress.onTableChipsExit = HandleNumberButtonExit;
            }

            for (int i = 0; i < m_TableButtonV.Length; i++)
            {
                int tempIndex = i;
                m_TableButtonV[i].onClick.AddListener(() =>
                {
                    HandleNumberButtonClick(tempIndex);
                });
                tTableChipsPress = m_TableButtonV[i].GetComponent<UIGame13TableChipsPress>();
                if (tTableChipsPress == null)
                {
                    tTableChipsPress = m_TableButtonV[i].gameObject.AddComponent<UIGame13TableChipsPress>();
                }
                tTableChipsPress.CurButtonIndex = tempIndex;
                tTableChipsPress.CUrIsVerticalButton = true;
                tTableChipsPress.onTableChipsPress = HandleNumberButtonPress;
                tTableChipsPress.onTableChipsExit = HandleNumberButtonExit;
            }
            tTableChipsPress = null;
        }
        
        /// <summary>
        /// Removes every click listener on the buttons, including ones added elsewhere, and
        /// destroys the press components; Unity carries out Destroy at the end of the frame.
        /// </summary>
        private void RemoveCliclListener()
        {

            UIGame13TableChipsPress tTableChipsPress = null;
            foreach(var v in m_TableButtonH)
            {
                v.onClick.RemoveAllListeners();
                tTableChipsPress = v.GetComponent<UIGame13TableChipsPress>();
                if(tTableChipsPress != null)
                {
                    Destroy(tTableChipsPress);
                }
            }
            foreach (var v in m_TableButtonV)
            {
                v.onClick.RemoveAllListeners();
                tTableChipsPress = v.GetComponent<UIGame13TableChipsPress>();
                if (tTableChipsPress != null)
                {
                    Destroy(tTableChipsPress);
                }
            }
            tTableChipsPress = null;
        }





        /// <summary>
        /// 创建高亮
        /// </summary>
        /// <param name="targetLightRoot"></param>
        private void CreatAndShowLight(GameObject targetLightRoot)
        {
            // The overlay is created once per light root and then reused. Its position, rotation
            // and size are copied from the child named IMAGE_YELLOW_NAME on every call, so it
            // follows that child after a 3D transition; if that child is missing this throws, and
            // the caller logs it.
            var imgBlueRoot = targetLightRoot.transform.Find(IMAGE_BLUE_NAME) as RectTransform;
            var imgYellowRoot = targetLightRoot.transform.Find(IMAGE_YELLOW_NAME) as RectTransform;
            if (imgBlueRoot == null)
            {
                var _blueGo = GameObject.Instantiate(m_ImageBlueGo, targetLightRoot.transform);
                _blueGo.name = IMAGE_BLUE_NAME;
                imgBlueRoot = _blueGo.GetComponent<RectTransform>();
            }
            imgBlueRoot.position = imgYellowRoot.position;
            imgBlueRoot.rotation = imgYellowRoot.rotation;
            imgBlueRoot.sizeDelta = imgYellowRoot.sizeDelta;
            // RemoveAllLight deactivates the GameObject and a release disables only the Image, so
            // both are turned back on here.
            imgBlueRoot.gameObject.SetActive(true);
            imgBlueRoot.GetComponent<Image>().enabled = true;
        }

        /// <summary>
        /// 桌面上筹码按钮的按下
        /// </summary>
        /// <param name="index"></param>
        private void HandleNumberButtonPress(int index)
        {
            // Presses are ignored while betting is closed, so no overlay appears.
            if (!IsCanClick)
            {
                return;
            }

            try
            {

                // Both layouts light the same index; if the horizontal call throws, the vertical
                // one is skipped and the error is logged.
                CreatAndShowLight(m_TableLightRootH[index]);
                CreatAndShowLight(m_TableLightRootV[index]);
            }
            catch (Exception e)
            {
                Debug.LogError($"number press error {e.Message}");
            }
        }

        /// <summary>
        /// 桌面上面 按钮的抬起
        /// </summary>
        /// <param name="index"></param>
        private void HandleNumberButtonExit(int index)
        {
            // This is not gated by IsCanClick, so an overlay shown before betting closed still
            // goes away on release; only the Image is disabled and the clone is kept for the next
            // press.
            try
            {

                RectTransform imgRoot = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (imgRoot != null)
                {
                    imgRoot.GetComponent<Image>().enabled = false;
                }
                imgRoot = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (imgRoot != null)
                {
                    imgRoot.GetComponent<Image>().enabled = false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"number up error {e.Message}");
            }
        }

        /// <summary>
        /// 点击翻牌表的事件
        /// </summary>
        /// <param name="tempIndex"></param>
        private void HandleNumberButtonClick(int tempIndex)
        {
            // Clicks while betting is closed never reach the bet callback.
            if (!IsCanClick)
            {
                return;
            }
            if (onTableClickEvent != null)
            {
                onTableClickEvent(tempIndex);
            }
        }

        /// <summary>
        /// 改变按钮图片
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isSHow"></param>
        private void ChangeButtonImage(int index, bool isSHow, long allChipsCount = 0, long unConfirmCount = 0, long confirmCount = 0, bool isErrorBet = false)
        {
            // The index is checked only against the horizontal buttons; the vertical and text
            // arrays are assumed to be at least as long.
            if (index < 0 || index >= m_TableButtonH.Length)
            {
                return;
            }
            // Shows when asked and at least one amount is non-zero; otherwise, including a show
            // with three zeros, the else branch hides the chip image and clears every text.
            if (isSHow && (allChipsCount != 0 || unConfirmCount != 0 || confirmCount != 0))
            {
                var tUnConfirmCount = unConfirmCount;
                var tConfirmCount = confirmCount;
                // When unconfirmed and confirmed are both -1 and the total is positive, the chip
                // sprite is kept and only the total text is updated.
                if (!(unConfirmCount == -1 && confirmCount == -1 && allChipsCount > 0))
                {
                    // 修改桌子状态
                    var colorImgH = m_TableButtonH[index].GetComponentsInChildren<Image>()[1];
                    // Index 1 is the second Image found under the button in hierarchy order, the
                    // button's own Image coming first when it has one; alpha 1 undoes the alpha 0
                    // set by a hide.
                    colorImgH.color = new Color(1, 1, 1, 1);
                    // Needs a UIGame13TableChips on this object or one of its parents, looked up
                    // on every call.
                    colorImgH.sprite = GetComponentInParent<UIGame13TableChips>().GetChipsImg(tUnConfirmCount, tConfirmCount, colorImgH, isErrorBet);
                    var colorImgV = m_TableButtonV[index].GetComponentsInChildren<Image>()[1];
                    colorImgV.color = new Color(1, 1, 1, 1);
                    colorImgV.sprite = GetComponentInParent<UIGame13TableChips>().GetChipsImg(tUnConfirmCount, tConfirmCount, colorImgV, isErrorBet);
                }

                // 成功监听的时候 将文本显示出来
                if (allChipsCount > 0)
                {
                    // 总下注
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame13Config.GetKg(allChipsCount);
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame13Config.GetKg(allChipsCount);
                }
                else if (allChipsCount == 0)
                {
                    // 总下注
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                }

                // 显示未确认
                if (unConfirmCount > 0)
                {
                    // For each of the three texts, zero clears it, a positive amount is formatted
                    // by UIGame13Config.GetKg, and a negative value such as -1 leaves the text
                    // unchanged.
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame13Config.GetKg(unConfirmCount);
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame13Config.GetKg(unConfirmCount);
                }
                else if (unConfirmCount == 0)
                {
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                }
                //显示已确认
                if (confirmCount > 0)
                {
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame13Config.GetKg(confirmCount);
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame13Config.GetKg(confirmCount);
                }
                else if (confirmCount == 0)
                {
                    m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                    m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                }
            }
            else
            {
                // Alpha 0 hides the chip image without deactivating it or changing its sprite, so
                // the next bet update only has to restore the alpha.
                var colorImgH = m_TableButtonH[index].GetComponentsInChildren<Image>()[1];
                colorImgH.color = new Color(1, 1, 1, 0);
                // 总下注
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                // 显示未确认
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                //显示已确认
                m_TableTextRootH[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;

                var colorImgV = m_TableButtonV[index].GetComponentsInChildren<Image>()[1];
                colorImgV.color = new Color(1, 1, 1, 0);
                // 总下注
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                // 显示未确认
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                //显示已确认
                m_TableTextRootV[index].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
        }

        /// <summary>
        /// 设置桌上数组
        /// </summary>
        /// <param name="index"></param>
        /// <param name="overallChipsCount"></param>
        /// <param name="uncomfirmChipsCount"></param>
        /// <param name="chipsCount"></param>
        private void SetButtonShow(int index, long overallChipsCount, long uncomfirmChipsCount, long chipsCount, bool isErrorBet)
        {
            // Negative indexes stop here; indexes past the button count are dropped later by
            // ChangeButtonImage.
            if (index < 0)
            {
                return;
            }
            ChangeButtonImage(index, true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);
            ChangeButtonImage(index, true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);
        }

        /// <summary>
        /// 桌子上控制闪烁
        /// </summary>
        /// <param name="target"></param>
        /// <param name="isShow"></param>
        private void SetHighLightImageShow(GameObject target, bool isShow)
        {
            try
            {

                // imgBlue is the light root itself and imgShanShuo is its child with the same name
                // as IMAGE_YELLOW_NAME; both need an Image component.
                var imgBlue = target.transform;
                var imgShanShuo = target.transform.Find("Image");
                if (isShow == false)
                {
                    // Hiding any root kills every flash tween in the shared list, not only this
                    // root's. The list is created only here, so a show needs a hide to have run
                    // first, as Init's RemoveAllLight ensures.
                    if (ShanShuoTweener == null)
                    {
                        ShanShuoTweener = new List<Tweener>();
                    }
                    else
                    {
                        for (int i = 0; i < ShanShuoTweener.Count; i++)
                        {
                            var v = ShanShuoTweener[i];
                            v.Kill(false);
                        }
                        ShanShuoTweener.Clear();
                    }
                    if (imgBlue != null)
                        imgBlue.GetComponent<Image>().enabled = false;
                    if (imgShanShuo != null)
                        imgShanShuo.GetComponent<Image>().enabled = false;
                }
                else
                {
                    if (imgBlue == null || imgShanShuo == null)
                    {
                        Debug.LogError($"have error at hight light");
                    }
                    else
                    {
                        imgBlue.GetComponent<Image>().enabled = true;
                        // The scales are reset before the loops start, so every show begins at 0.9
                        // even if a killed loop left the child partway through.
                        imgBlue.localScale = Vector3.one;
                        imgShanShuo.GetComponent<Image>().enabled = true;
                        imgShanShuo.localScale = new Vector3(0.9f, 0.9f, 1f);
                        // SetLoops(-1) repeats without end, so these tweens stop only through the
                        // kill in the hide branch.
                        ShanShuoTweener.Add(imgShanShuo.transform.DOScale(new Vector3(1, 1, 1), UIGame13Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint));
                        ShanShuoTweener.Add(DOTween.ToAlpha(() => imgShanShuo.GetComponent<Image>().color, x => imgShanShuo.GetComponent<Image>().color = x, 1f, UIGame13Config.TweenShanShuoTime).SetLoops(-1).SetEase(Ease.OutQuint));
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError($"报错了 ,, {e.Message}");
            }
        }

        /// <summary>
        /// 数字的按钮
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isShow"></param>
        private void SetNumberButtonShow(int index, bool isShow, Sprite blueSpt)
        {
            // Toggles only the overlay Images for this index in both layouts; roots that were
            // never pressed have no overlay and are skipped.
            var imgTransform = m_TableLightRootH[index].transform.Find(IMAGE_BLUE_NAME);
            if (imgTransform)
            {
                imgTransform.GetComponent<Image>().enabled = isShow;
            }
            imgTransform = m_TableLightRootV[index].transform.Find(IMAGE_BLUE_NAME);
            if (imgTransform)
            {
                imgTransform.GetComponent<Image>().enabled = isShow;
            }
        }

        #region 外部调用的函数
        /// <summary>
        /// 初始化 所有数据
        /// </summary>
        internal void Init()
        {
            // Listeners are added first; the loop then hides every chip image and clears its
            // texts, the same way ClearAllBet does.
            AddClickListener();
            // 筹码重置
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                ChangeButtonImage(i, false);
            }
        }


        /// <summary>
        /// 当前想要 下注的量
        /// </summary>
        /// <param name="chips"></param>
        internal void SetCurWillBetChipsCount(long chips)
        {
            // Zero and negative amounts are stored as 0.
            if (chips > 0)
            {
                CurWillBetChipsCount = chips;
            }
            else
            {
                CurWillBetChipsCount = 0;
            }
        }

        internal void SetOneBetCount(int index, long totalBet, long unconfirmBet, long confirmBet, bool isErrorBet)
        {
            // Indexes of 52 and up are logged and dropped; negative ones are dropped later in
            // SetButtonShow without a log.
            if (index >= 52)
            {
                Debug.LogError($"one bet out of range");
                return;
            }
            SetButtonShow(index, totalBet, unconfirmBet, confirmBet, isErrorBet);
        }

        internal void ClearAllBet()
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // Unassigned horizontal slots are skipped.
                if (m_TableButtonH[i] == null)
                    continue;
                ChangeButtonImage(i, false);
            }
        }

        #region 3D 动画 相关

        internal void Set3DSpecialTransform(bool is3D)
        {
            for (int i = 0; i < m_TableButtonH.Length; i++)
            {
                // In 3D the chip image is squashed to 0.8 on y and the flat layout restores 1; the
                // vertical array is read with the horizontal count.
                m_TableButtonH[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, is3D ? 0.8f : 1);

                m_TableButtonV[i].GetComponentsInChildren<Image>()[1].rectTransform.localScale = new Vector2(1, is3D ? 0.8f : 1);

            }
        }

        internal RectTransform GetHorizontalRect()
        {
            // GetComponentsInChildren includes the object itself at index 0, so index 1 is the
            // first RectTransform below child 0 in hierarchy order.
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }

        internal RectTransform GetVerticalRect()
        {
            // The same rule, applied under child 1.
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }

        #endregion

        /// <summary>
        /// 设置开始下注
        /// </summary>
        internal void SetBetStatus(bool isCanBet)
        {
            // Only presses and clicks read this flag.
            IsCanClick = isCanBet;
        }

        /// <summary>
        /// 设置高亮
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isShow"></param>
        internal void SetHighLightImage(int index, bool isShow)
        {
            // Uses the same bounds as SetOneBetCount: 52 and up are logged, negatives are dropped.
            if (index >= 52)
            {
                Debug.LogError($"one bet out of range");
                return;
            }
            if (index < 0)
            {
                return;
            }
            // Each layout adds two tweens, so one show adds four entries to the shared list.
            SetHighLightImageShow(m_TableLightRootH[index], isShow);
            SetHighLightImageShow(m_TableLightRootV[index], isShow);
        }

        /// <summary>
        /// 删除所有高亮
        /// </summary>
        internal void RemoveAllHighLight()
        {
            // The loop counts text roots but indexes light roots, so both light arrays must be at
            // least that long.
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                SetHighLightImageShow(m_TableLightRootH[i], false);
                SetHighLightImageShow(m_TableLightRootV[i], false);
            }
        }
        /// <summary>
        /// 删除所有
        /// </summary>
        internal void RemoveAllBlueImg()
        {
            for (int i = 0; i < m_TableLightRootH.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }
        }

        /// <summary>
        /// 移除所有高亮
        /// </summary>
        internal void RemoveAllLight()
        {
            // Unlike RemoveAllBlueImg, this deactivates the overlay GameObjects rather than only
            // their Images and also stops every flash; CreatAndShowLight reactivates them on the
            // next press.
            for (int i = 0; i < m_TableTextRootH.Length; i++)
            {
                SetHighLightImageShow(m_TableLightRootH[i], false);
                SetHighLightImageShow(m_TableLightRootV[i], false);
                var imgTransform = m_TableLightRootH[i].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (imgTransform != null)
                {
                    imgTransform.gameObject.SetActive(false);
                }
                imgTransform = m_TableLightRootV[i].transform.Find(IMAGE_BLUE_NAME) as RectTransform;
                if (imgTransform != null)
                {
                    imgTransform.gameObject.SetActive(false);
                }
            }
        }
        #endregion
    }
}
