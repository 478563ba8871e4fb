/*
 * Drives a bet table's button grid, where each number cell and each external cell appears twice,
 * as a horizontal and a vertical button with matching lighting transforms at the same array index.
 * Init wires every button's onClick and the press and exit callbacks of an attached
 * UIGame7TableChipsPress, then blanks all chip images and texts. SetBetStatus sets the IsCanClick
 * gate, which stops clicks and press lighting but not exit handling. A click reports a 1-based
 * number or an enExternalType value through onNumberClickEvent or onExternClickEvent. Press and
 * exit light or unlight cells with the parent's blue sprite, and the public setters update chip
 * amounts and blinking highlight overlays. Number cells are addressed by 0-based index and
 * external cells by a shared index from 60 up.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
namespace Game7
{
    /// <summary>
    /// Must sit under a UIGame7TableChips in the hierarchy, because chip sprites and the blue
    /// sprite are fetched with GetComponentInParent on every update.
    /// </summary>
    public class UIGame7TableChipsItem: MonoBehaviour
    {
    

        /// <summary>
        /// The horizontal and vertical number arrays are parallel: index i is the same table cell
        /// in both layouts. SetButtonShow checks only the horizontal length and then indexes the
        /// vertical array, so both must be at least as long. Unlike the external arrays, their
        /// elements are not null-checked.
        /// </summary>
        [SerializeField] private Button[] mTableNumberChipsBtnHorizontal;
        [SerializeField] private Button[] mTableNumberChipsBtnVertical;

        /// <summary>
        /// External arrays may hold null slots, and every loop over them skips those. Slot i
        /// corresponds to enExternalType value Begin + 1 + i through GetExternalTypeFromIndex.
        /// </summary>
        [SerializeField] private Button[] mTableExternalBtnHorizontal;//盤外注の水平なボタン
        [SerializeField] private Button[] mTableExternalBtnVertical;//盤外注の垂直なボタン

        /// <summary>
        /// Lighting transforms parallel the button arrays index for index. Each needs an Image,
        /// which gets the blue sprite. Each also needs a RectTransform, which becomes the parent of
        /// the highlight copies made in SetHighLightImageShow.
        /// </summary>
        [SerializeField] private Transform[] mTableNumberChipsBtnHorizontalForLighting;//ボタン蓝色がもらえる
        [SerializeField] private Transform[] mTableNumberChipsBtnVerticalForLighting;
        [SerializeField] private Transform[] mTableExternalBtnHorizontalForLighting;
        [SerializeField] private Transform[] mTableExternalBtnVerticalForLighting;

        /// <summary>
        /// Starts false, so nothing reacts to clicks or presses until SetBetStatus(true) is called.
        /// </summary>
        private bool IsCanClick=false;
   
        private long CurWillBetChipsCount;
        /// <summary>
        /// The values 0, 1 and 2 index the array from GetComponentsInChildren&lt;Text&gt;(). Each
        /// button's Text children must therefore come in hierarchy order: overall, unconfirmed,
        /// confirmed.
        /// </summary>
        private enum enTableTextType
        {
            Overall,
            Uncomfirmed,
            Comfirmed
        }
        /// <summary>
        /// The number callback receives a 1-based table number. The external callback receives an
        /// enExternalType value cast to int.
        /// </summary>
        public delegate void OnClickDelegate(int type);


        #region tweener
        /// <summary>
        /// Only one pair of tweener fields exists for all cells. It holds the scale and alpha loops
        /// of the most recently created "ShanShuo" overlay, and a hide on any cell kills whatever
        /// these fields hold.
        /// </summary>
        private DG.Tweening.Tweener ShanShuoTweener1;
        private DG.Tweening.Tweener ShanShuoTweener2;
        #endregion
    
        public OnClickDelegate onExternClickEvent;//返回されてImageのプレハブ番号、外付けキー数と見なしてもいい（
        public OnClickDelegate onNumberClickEvent;//ナンバーキー数
      
    
        private void Start()
        {

        }
        /// <summary>
        /// RemoveCliclListener must run before the arrays are set to null below, because it
        /// iterates them to strip listeners and press components.
        /// </summary>
        private void OnDestroy()
        {
            RemoveCliclListener();
            mTableNumberChipsBtnHorizontal = null;
            mTableNumberChipsBtnVertical = null;

            mTableExternalBtnHorizontal = null;
            mTableExternalBtnVertical = null;

            mTableNumberChipsBtnHorizontalForLighting = null;
            mTableNumberChipsBtnVerticalForLighting = null;

            mTableExternalBtnHorizontalForLighting = null;
            mTableExternalBtnVerticalForLighting = null;

            onExternClickEvent = null;
            onNumberClickEvent = null;
            ShanShuoTweener1 = null;
            ShanShuoTweener2 = null;
        }
        private void OnEnable()
        {
        }
        //このコンポーネントが含まれるオブジェクトがアクティブの場合に有効になります。はStart実行前に呼び出される
        /// <summary>
        /// btnのonClickにイベントを割り当てる
        /// </summary>
        private void AddClickListener()
        {
            // Registers each button's onClick and attaches or reuses a UIGame7TableChipsPress with
            // the array index and layout flags. AddListener appends, so a second Init call would
            // add a second onClick listener to each button while reusing the press component.
            UIGame7TableChipsPress cTemp = null;
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                // A C# for-loop variable is shared across iterations. Copying it to index gives
                // each lambda its own value; without the copy, every button would report the final
                // i.
                int index = i;
                mTableNumberChipsBtnHorizontal[i].onClick.AddListener(() => HandleNumberButtonClick(index));
                cTemp = mTableNumberChipsBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (cTemp == null)
                {
                    cTemp = mTableNumberChipsBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                // The stored index is the raw array index. The external press and exit handlers
                // add the 60 offset themselves.
                cTemp.CurButtonIndex = index;
                cTemp.CurIsExternalButton = false;
                cTemp.CUrIsVerticalButton = false;
                cTemp.onTableChipsPress = HandleNumberButtonPress;
                cTemp.onTableChipsExit = HandleNumberButtonExit;
            }
            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                int index = i;
                mTableNumberChipsBtnVertical[i].onClick.AddListener(() => HandleNumberButtonClick(index));
                cTemp = mTableNumberChipsBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (cTemp == null)
                {
                    cTemp = mTableNumberChipsBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                cTemp.CurButtonIndex = index;
                cTemp.CurIsExternalButton = false;
                cTemp.CUrIsVerticalButton = true;
                cTemp.onTableChipsPress = HandleNumberButtonPress;
                cTemp.onTableChipsExit = HandleNumberButtonExit;
            }

            // External slots can be empty, so null entries are skipped here and in every later
            // external loop.
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                int index = i;
                mTableExternalBtnHorizontal[i].onClick.AddListener(() => HandleExternalButtonClick(index, false));
                cTemp = mTableExternalBtnHorizontal[i].GetComponent<UIGame7TableChipsPress>();
                if (cTemp == null)
                {
                    cTemp = mTableExternalBtnHorizontal[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                cTemp.CurButtonIndex = index;
                cTemp.CurIsExternalButton = true;
                cTemp.CUrIsVerticalButton = false;
                cTemp.onTableChipsPress = HandleExternalButtonPress;
                cTemp.onTableChipsExit = HandleExternalButtonExit;
            }
            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }
                int index = i;
                mTableExternalBtnVertical[i].onClick.AddListener(() => HandleExternalButtonClick(index, true));
                cTemp = mTableExternalBtnVertical[i].GetComponent<UIGame7TableChipsPress>();
                if (cTemp == null)
                {
                    cTemp = mTableExternalBtnVertical[i].gameObject.AddComponent<UIGame7TableChipsPress>();
                }
                cTemp.CurButtonIndex = index;
                cTemp.CurIsExternalButton = true;
                cTemp.CUrIsVerticalButton = true;
                cTemp.onTableChipsPress = HandleExternalButtonPress;
                cTemp.onTableChipsExit = HandleExternalButtonExit;
            }
            cTemp = null;
        }
        /// <summary>
        /// RemoveAllListeners drops only listeners added at runtime, not ones set in the inspector.
        /// Destroy of the press component takes effect at the end of the frame.
        /// </summary>
        private void RemoveCliclListener()
        {
            UIGame7TableChipsPress cTemp = null;
            foreach (Button iButton in mTableNumberChipsBtnHorizontal)
            {
                iButton.onClick.RemoveAllListeners();
                cTemp = iButton.GetComponent<UIGame7TableChipsPress>();
                if (cTemp != null)
                {
                    Destroy(cTemp);
                }
            }
            foreach (Button iButton in mTableNumberChipsBtnVertical)
            {
                iButton.onClick.RemoveAllListeners();
                cTemp = iButton.GetComponent<UIGame7TableChipsPress>();
                if (cTemp != null)
                {
                    Destroy(cTemp);
                }
            }
            foreach (Button iButton in mTableExternalBtnHorizontal)
            {
                if (iButton != null)
                {
                    iButton.onClick.RemoveAllListeners();
                    cTemp = iButton.GetComponent<UIGame7TableChipsPress>();
                    if (cTemp != null)
                    {
                        Destroy(cTemp);
                    }
                }

            }
            foreach (Button iButton in mTableExternalBtnVertical)
            {
                if (iButton != null)
                {
                    iButton.onClick.RemoveAllListeners();
                    cTemp = iButton.GetComponent<UIGame7TableChipsPress>();
                    if (cTemp != null)
                    {
                        Destroy(cTemp);
                    }
                }

            }
            cTemp = null;
        }
        /// <summary>
        /// The 0-based number index goes straight to SetBlueImageShow. Any exception, such as an
        /// index past a lighting array, is logged rather than thrown back into the UI event
        /// handling.
        /// </summary>
        private void HandleNumberButtonPress(int index)
        {
            if (!IsCanClick)
            {
                return;
            }
            try{
                SetBlueImageShow(index, true, true);
            }catch(System.Exception e1)
            {
                Debug.LogError("number press error "+e1.Message);
            }
            
        }
        /// <summary>
        /// ボタンが等しいで返す配列の初期化されている下付きのオブジェクトに投入されたのではない。
        /// </summary>
        /// <param name="index"></param>
        private void HandleExternalButtonPress(int index)
        {
            // Moves the external array index into the shared index space that SetBlueImageShow
            // switches on. For example, external slot 3 becomes 63; SetExternButtonShow subtracts
            // 60 to light slot 3, and the switch reads (enExternalType)63.
            index += 60;
            if (!IsCanClick)
            {
                return;
            }
            try
            {
                SetBlueImageShow(index, false, true);
            }
            catch (System.Exception e1)
            {
                Debug.LogError("external press error "+e1.Message);
            }
        }
        /// <summary>
        /// Exit is not gated by IsCanClick. Lighting turned on while betting was allowed can still
        /// be turned off after SetBetStatus(false).
        /// </summary>
        private void HandleNumberButtonExit(int index)
        {
          
            try
            {
                SetBlueImageShow(index, true, false);
            }
            catch (System.Exception e1)
            {
                Debug.LogError("number up error "+e1.Message);
            }
        }
        private void HandleExternalButtonExit(int index)
        {
            index += 60;
            try
            {
                SetBlueImageShow(index, false, false);
            }
            catch (System.Exception e1)
            {
                Debug.LogError("number up error "+e1.Message);
            }
        }
        /// <summary>
        /// 0から始まるのではなく1から帰っても問題なし0は盤外が
        /// </summary>
        /// <param name="tempIndex"></param>
        private void HandleNumberButtonClick(int tempIndex )
        {
            if (!IsCanClick)
            {
                return;
            }
          
            // Converts the 0-based button index to the reported number; for example, button 4
            // reports 5.
            tempIndex++;
            if (onNumberClickEvent != null)
            {
                onNumberClickEvent(tempIndex);
            }
          
        }
        private void HandleExternalButtonClick(int tempIndex ,bool isVertical)
        {
            if (!IsCanClick)
            {
                return;
            }
            // The vertical flag plays no part in the mapping, so both layouts of the same slot
            // report the same type. Slot 0 reports Begin + 1.
            enExternalType eType = GetExternalTypeFromIndex(tempIndex);
            if (onExternClickEvent != null)
            {
                onExternClickEvent((int)eType);
            }
        }
        /// <summary>
        /// ボタンのチップス画像とテキストID変換に使って放出するのか、清除の時に判断する。
        /// なしで返したり来たりで飛ばして。これは1人判断が1つのゲーム用2つ、今後他のゲームを変更必要がある。
        /// </summary>
        /// <param name="targetBtn"></param>
        /// <param name="isSHow"></param>
        /// <param name="allChipsCount"></param>
        /// <param name="unConfirmCount"></param>
        /// <param name="confirmCount"></param>
        /// <param name="isErrorBet"></param>
        private void ChangeButtonImage(Button targetBtn,bool isSHow,long allChipsCount=0,long unConfirmCount =0,long confirmCount =0 ,bool isErrorBet = false)
        {
            // A null target is ignored, which lets Init pass empty external slots without checks.
            if (targetBtn == null)
            {
                return;
            }
            // The show branch runs only when isSHow is true and at least one count is nonzero.
            // All-zero counts take the hide branch even when isSHow is true.
            if (isSHow && (allChipsCount != 0 || unConfirmCount != 0 || confirmCount != 0))
            {
                long unconfirm = unConfirmCount;
                long confirm = confirmCount;
                // When both unconfirmed and confirmed are -1 and the total is positive, the chip
                // sprite and its color are left as they are. Only the overall text changes, and
                // the -1 values leave the other two texts untouched. For example, (500, -1, -1)
                // shows GetKg(500) and nothing else changes.
                if (unConfirmCount == -1 && confirmCount == -1 && allChipsCount > 0)
                {
                }
                else
                {
                    // Needs a child named "Image"; Find returns null otherwise, and the
                    // GetComponent call then throws.
                    targetBtn.transform.Find("Image").GetComponent<Image>().color = new Color(1,1,1,1);

                    // The sprite choice is delegated to the parent UIGame7TableChips from the
                    // unconfirmed and confirmed counts and the error flag. GetComponentsInChildren
                    // includes the button's own Image, so [1] is the second Image in depth-first
                    // order.
                    targetBtn.transform.Find("Image").GetComponent<Image>().sprite = GetComponentInParent<UIGame7TableChips>().GetChipsImg(unconfirm, confirm, targetBtn.GetComponentsInChildren<Image>()[1] ,isErrorBet);
                }
                // Each text follows the same rule: a positive count is formatted with GetKg, zero
                // clears the text, and a negative count leaves it as it was.
                if (allChipsCount > 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = UIGame7Config.GetKg(allChipsCount);
                }
                else if (allChipsCount == 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                }
                if (unConfirmCount > 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = UIGame7Config.GetKg(unConfirmCount);
                }
                else if (unConfirmCount == 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                }
                if (confirmCount > 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = UIGame7Config.GetKg(confirmCount);
                }
                else if (confirmCount == 0)
                {
                    targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
                }
            }
            else
            {
                 // Hiding sets the chip image to alpha 0 instead of removing the sprite, so the
                 // next show only needs to reset the color and the sprite.
                 targetBtn.transform.Find("Image").GetComponent<Image>().color = new Color(1, 1, 1, 0);

                targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                targetBtn.GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;

            }

         

        }
        /// <summary>
        /// indexは２つに分かれてnumberと外付けと2つを分けてボタンの番号
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isErrorBet"></param>
        private void SetButtonShow(int index, long overallChipsCount,long uncomfirmChipsCount,long chipsCount ,bool isErrorBet)
        {
            // Negative indices are ignored. Indices from the number array length up to 59 match
            // neither branch and are also ignored.
            if (index < 0)
            {
                return;
            }
            // Updates both layouts of a number cell with the same counts, so the horizontal and
            // vertical tables always show the same amounts.
            if (index < mTableNumberChipsBtnHorizontal.Length)
            {
                ChangeButtonImage(mTableNumberChipsBtnVertical[index], true, overallChipsCount,uncomfirmChipsCount,chipsCount,isErrorBet);

                ChangeButtonImage(mTableNumberChipsBtnHorizontal[index], true, overallChipsCount, uncomfirmChipsCount, chipsCount,isErrorBet);
            }
            else if (60 - 1 < index && index < 80 + 1)
            {
                 // Turns a shared index from 60 to 80 into an external array slot. A null slot is
                 // then ignored by ChangeButtonImage, but a slot past the array length throws.
                 int indexTemp = GetIndexFromExternalType((enExternalType)index);

                ChangeButtonImage(mTableExternalBtnHorizontal[indexTemp], true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);

                ChangeButtonImage(mTableExternalBtnVertical[indexTemp], true, overallChipsCount, uncomfirmChipsCount, chipsCount, isErrorBet);
            }

        }
        /// <summary>
        /// Inverse of GetIndexFromExternalType:
        /// GetIndexFromExternalType(GetExternalTypeFromIndex(i)) returns i. The press, exit and
        /// blue-image paths add or subtract 60 directly, so they agree with these helpers only
        /// while (int)enExternalType.Begin + 1 equals 60.
        /// </summary>
        private enExternalType GetExternalTypeFromIndex(int index)
        {
            return (enExternalType)(index + 1 + (int)enExternalType.Begin);
        }
        private int GetIndexFromExternalType(enExternalType type)
        {
            return (int)type- (int)enExternalType.Begin - 1;
        }
        //external 只能橙色的显示或者蓝色的显示，number 显示时很多橙色和在下面显示不同的背景色。数字显示时 图片显示 Neibu;橙色显示时添加图片 shanshuo
        private void SetHighLightImageShow(RectTransform target , GameObject highLightGo ,bool isShow)
        {
            try
            {
                Transform transTemp = target.Find("Neibu");
                Transform imgShanShuo = target.Find("ShanShuo");

                if (!isShow)
                {
                    if (ShanShuoTweener1 != null)
                    {
                        ShanShuoTweener1.Kill();
                    }
                    ShanShuoTweener1 = null;

                    if (ShanShuoTweener2 != null)
                    {
                        ShanShuoTweener2.Kill();
                    }
                    ShanShuoTweener2 = null;

                    if (transTemp!=null)
                    {
                        Destroy(transTemp.gameObject);
                    }
                    if (imgShanShuo != null)
                    {
                        Destroy(imgShanShuo.gameObject);
                    }
                }
                else
                {
                    // Only the show path reads highLightGo, which is why RemoveAllHighLight can
                    // pass null.
                    if (highLightGo == null)
                    {
                        return;
                    }
                    if (transTemp == null)
                    {
                        // The Neibu copy takes the target's size and is centered. Its first child
                        // is destroyed, so that child appears only as the separate ShanShuo copy
                        // below.
                        RectTransform rObj = Instantiate(highLightGo).GetComponent<RectTransform>();
                        rObj.SetParent(target);
                        rObj.localPosition = Vector2.zero;
                        rObj.sizeDelta = target.sizeDelta;
                        rObj.pivot = new Vector2(0.5f, 0.5f);
                        rObj.rotation = new Quaternion(0, 0, 0, 0f);
                        rObj.localScale = new Vector3(1, 1, 1);
                        rObj.SetSiblingIndex(0);
                        rObj.name = "Neibu";
                        rObj.gameObject.SetActive(true);

                        Destroy(rObj.GetChild(0).gameObject);
                    }
                    if (imgShanShuo == null)
                    {
                        RectTransform rShanShuo = Instantiate(highLightGo.transform.GetChild(0).gameObject).GetComponent<RectTransform>();
                        rShanShuo.SetParent(target);
                        rShanShuo.localPosition = Vector2.zero;
                        rShanShuo.sizeDelta = target.sizeDelta;
                        rShanShuo.pivot = new Vector2(0.5f, 0.5f);
                        rShanShuo.rotation = new Quaternion(0, 0, 0, 0f);
                        // ShanShuo starts slightly smaller than the target, at 0.98 by 0.92, and
                        // fully transparent, so the loops below grow and fade it in.
                        rShanShuo.localScale = new Vector3(0.98f, 0.92f, 1);
                        rShanShuo.SetSiblingIndex(0);
                        rShanShuo.name = "ShanShuo";
                        rShanShuo.gameObject.SetActive(true);
                        imgShanShuo = rShanShuo;
                        imgShanShuo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
                        // SetLoops(-1) repeats without end, restarting each cycle from 0.98 by
                        // 0.92 to 1 by 1.02. The alpha tween runs over the same duration from 0 to
                        // 1, so size and opacity pulse together. Storing the tweeners in the
                        // shared fields replaces any pair from another cell without killing it.
                        ShanShuoTweener1 = imgShanShuo.transform.DOScale(new Vector3(1, 1.02f, 1), UIGame7Config.TweenShanShuoTime).SetLoops(-1)
                        .SetEase(Ease.OutQuint);
                        ShanShuoTweener2 = DOTween.ToAlpha(() => imgShanShuo.GetComponent<Image>().color, x => imgShanShuo.GetComponent<Image>().color = x, 1, UIGame7Config.TweenShanShuoTime)
                            .SetLoops(-1).SetEase(Ease.OutQuint);
                    }
                }
            }
            catch(System.Exception e)
            {
                Debug.LogError("报错了 ,, "+e.Message);
            }
            
        }
        /// <summary>
        /// 設定外付けのボタンを表示する金額を得る。外付けキーの下付きのキーを再生することを確認して、ナンバーボタンの表示まどろっこしいtightly対応で
        /// </summary>
        /// <param name="index"></param>
        /// <param name="isShow"></param>
        private void SetBlueImageShow(int index,bool isNumber,  bool isShow)
        {
          
                // The blue sprite is fetched from the parent on every call. When isShow is false
                // it is still fetched, but SetNumberButtonShow and SetExternButtonShow ignore it.
                Sprite blueSpt = GetComponentInParent<UIGame7TableChips>().GetBlueSprite();
                if (isNumber)
                {
                    SetNumberButtonShow(index, isShow, blueSpt);
                }
                else
                {
                    // Lights the external cell itself first, then the number cells that the switch
                    // below selects for that type.
                    SetExternButtonShow(index, isShow, blueSpt);
                    #region 
                    // The cast relies on index already carrying the 60 offset added by the
                    // external press and exit handlers.
                    switch ((enExternalType)index)
                    {
                        case enExternalType.Begin:
                            break;
                        case enExternalType.Red:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                // Number i is passed to GetNumberColor as i + 1, matching the
                                // 1-based numbers that clicks report. Only cells whose color
                                // equals Color.red are lit.
                                Color iTemp = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);
                                if (iTemp == Color.red)
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }

                            break;
                        case enExternalType.Black:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                Color iTemp = UIGame7Config.GetNumberColor(UIGame7Root.Instance.CurTableType, i + 1);
                                if (iTemp == Color.black)
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.Small:
                            // Small lights indices 0 to mid - 1, and Big lights mid to the end.
                            // For example, if GetTableMidNum returned 18, Small would light
                            // numbers 1 to 18 and Big the rest.
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }

                            break;
                        case enExternalType.Big:

                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.Even:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                // Parity depends on table type. On tables other than T50, even i
                                // are skipped, so i = 1, 3, 5 light numbers 2, 4, 6. On T50, odd i
                                // are skipped, so i = 0, 2, 4 are lit instead.
                                if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }


                            break;
                        case enExternalType.Odd:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                // Mirror of Even: on tables other than T50, odd i are skipped, so
                                // i = 0, 2, 4 light numbers 1, 3, 5. On T50, i = 1, 3, 5 are lit.
                                if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }

                            break;
                        case enExternalType.TwoToOne1:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                // Lights i where (i + 1) % 3 == 1, that is i = 0, 3, 6, which are
                                // numbers 1, 4, 7. TwoToOne2 gives numbers 2, 5, 8 and TwoToOne3
                                // gives 3, 6, 9.
                                if ((i + 1) % 3 != 1)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.TwoToOne2:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i + 1) % 3 != 2)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.TwoToOne3:
                            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i + 1) % 3 != 0)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.BigEven:
                            // Applies the Even parity filter, but from index mid + 1 up, whereas
                            // BigOdd starts at mid.
                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType) + 1; i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }

                            break;
                        case enExternalType.BigOdd:
                            for (int i = UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i < mTableNumberChipsBtnHorizontal.Length; i++)
                            {
                                if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }

                            break;
                        case enExternalType.SmallEven:
                            // Applies the same parity filters as Even and Odd, limited to indices
                            // below GetTableMidNum.
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.SmallOdd:
                            for (int i = 0; i < UIGame7Config.GetTableMidNum(UIGame7Root.Instance.CurTableType); i++)
                            {
                                if ((i) % 2 != 0 && UIGame7Root.Instance.CurTableType != enTableType.T50)
                                {
                                }
                                else if ((i) % 2 == 0 && UIGame7Root.Instance.CurTableType == enTableType.T50)
                                {
                                }
                                else
                                {
                                    SetNumberButtonShow(i, isShow, blueSpt);
                                }
                            }
                            break;
                        case enExternalType.Head0:
                            // Head0 to Head4 light fixed blocks of ten indices, 0-9 through 40-49,
                            // with no length check. A lighting array shorter than the block
                            // throws, and the press or exit handler logs it.
                            for (int i = 0; i <= 9; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.Head1:
                            for (int i = 10; i <= 19; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.Head2:
                            for (int i = 20; i <= 29; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.Head3:
                            for (int i = 30; i <= 39; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.Head4:
                            for (int i = 40; i <= 49; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.FirstTwelve:
                            // The three Twelve cases light fixed index ranges 0-11, 12-23 and
                            // 24-35 regardless of table type.
                            for (int i = 0; i < 12; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.SecondTwelve:
                            for (int i = 12; i < 24; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.ThirdTwelve:
                            for (int i = 24; i < 36; i++)
                            {
                                SetNumberButtonShow(i, isShow, blueSpt);
                            }
                            break;
                        case enExternalType.End:
                            break;
                    
                        default:
                            break;
                    }
                    #endregion
                }
         
        }
        private void SetNumberButtonShow(int index, bool isShow, Sprite blueSpt)
        {
            // Sets both layouts' lighting for one number cell. Off means no sprite and alpha
            // 2/255, so the Image still exists but is almost invisible. The index is not
            // bounds-checked and must fit both lighting arrays.
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().sprite = isShow ? blueSpt : null;
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().color = isShow ?new Color(1,1,1,1): new Color(1, 1, 1, 2f / 255f);
            mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().sprite = isShow ? blueSpt : null;
            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().color = isShow? new Color(1, 1, 1, 1): new Color(1, 1, 1, 2f / 255f);
            mTableNumberChipsBtnVerticalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
        }
      
        private void SetExternButtonShow(int index, bool isShow, Sprite blueSpt)
        {
            // Callers pass the offset index, so 65 lights external slot 5. RemoveAllBlueImg passes
            // Begin + 1 + i, which lands on slot i only while Begin + 1 equals 60.
            index -= 60;
            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().sprite = isShow ? blueSpt : null;
            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().color = isShow ? new Color(1,1,1,1): new Color(1, 1, 1, 2f / 255f);
            mTableExternalBtnHorizontalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().sprite = isShow ? blueSpt : null;
            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().color = isShow ? new Color(1,1,1,1):new Color(1, 1, 1, 2f / 255f);
            mTableExternalBtnVerticalForLighting[index].GetComponent<Image>().type = Image.Type.Sliced;
        

        }
        /// <summary>
        /// 開始時、清除数字の表示を初期化
        /// </summary>
        public void Init()
        {
            // Wires the listeners first, then hides every chip image and clears every text through
            // ChangeButtonImage's hide branch. Null external slots pass through harmlessly.
            AddClickListener();

            foreach (Button  iBtn in mTableNumberChipsBtnHorizontal)
            {
                ChangeButtonImage(iBtn, false);
            }
            foreach (Button iBtn in mTableNumberChipsBtnVertical)
            {
                ChangeButtonImage(iBtn,false);
            }
            foreach (Button iBtn in mTableExternalBtnHorizontal)
            {
                ChangeButtonImage(iBtn, false);
            }
            foreach (Button iBtn in mTableExternalBtnVertical)
            {
                ChangeButtonImage(iBtn,false);
            }
        }
       
        /// <summary>
        /// 現在押しにはいチップス数のしるhide
        /// </summary>
        /// <param name="chips"></param>
        public void SetCurWillBetChipsCount(long chips)
        {
            // Non-positive amounts are stored as 0; for example, -100 becomes 0 and 250 stays 250.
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
        /// 普通の下注対応表示ボタン
        /// </summary>
        public void SetOneBetCount(int index ,long totalBet,long unconfirmBet , long confirmBet, bool isErrorBet)
        {
           
            // Rejects 81 and above with a log. SetButtonShow then ignores negatives and the gap
            // between the number range and 60.
            if (index >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            SetButtonShow(index,totalBet,unconfirmBet,confirmBet,isErrorBet);
        }
        /// <summary>
        /// 普通の下注対応情報所外
        /// </summary>
        public void ClearAllBet()
        {
            // Clears chip amounts without touching lighting or highlights. It hides
            // GetComponentsInChildren<Image>()[1] rather than the child found by name "Image", as
            // Init does, so these hide the same image only if that child is the second Image in
            // the hierarchy.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (mTableNumberChipsBtnHorizontal[i] == null)
                {
                    continue;
                }
            
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1, 1, 1, 0);
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableNumberChipsBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }


            for (int i = 0; i < mTableNumberChipsBtnVertical.Length; i++)
            {
                if (mTableNumberChipsBtnVertical[i] == null)
                {
                    continue;
                }
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1,1,1,0);
                   mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableNumberChipsBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
        

            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Image>()[1].color = new Color(1,1,1,0);
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableExternalBtnHorizontal[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
            for (int i = 0; i < mTableExternalBtnVertical.Length; i++)
            {
                if (mTableExternalBtnVertical[i] == null)
                {
                    continue;
                }
                mTableExternalBtnVertical[i].GetComponentsInChildren<Image>()[1].color = new Color(1,1,1,0);
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Overall].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Uncomfirmed].text = string.Empty;
                mTableExternalBtnVertical[i].GetComponentsInChildren<Text>()[(int)enTableTextType.Comfirmed].text = string.Empty;
            }
        }

        /// <summary>
        /// Squashes the chip image to 0.8 height when is3D is true and restores 1 otherwise. This
        /// applies only to the horizontal number and external buttons; the vertical ones keep their
        /// scale.
        /// </summary>
        public void Set3DSpecialTransform(bool is3D)
        {
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                (mTableNumberChipsBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform as RectTransform).localScale = new Vector2(1, is3D ? 0.8f : 1);
            }
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] != null)
                {
                    (mTableExternalBtnHorizontal[i].transform.Find("Image").GetComponent<Image>().rectTransform as RectTransform).localScale = new Vector2(1, is3D ? 0.8f : 1);
                }
            }
        }

        //以下は素練手要求のミスを避ける

        /// <summary>
        /// 高光設定対応
        /// </summary>
        /// <returns></returns>
        public RectTransform GetHorizontalRect()
        {
            // Index 0 of GetComponentsInChildren is child 0 itself, so [1] is its first descendant
            // RectTransform. This assumes child 0 holds the horizontal layout and child 1 the
            // vertical one.
            return transform.GetChild(0).GetComponentsInChildren<RectTransform>()[1];
        }
        public RectTransform GetVerticalRect()
        {
            return transform.GetChild(1).GetComponentsInChildren<RectTransform>()[1];
        }
        /// <summary>
        /// isCanBet -trueパルスの向きをクリックできますを押しにはいた鍵
        /// </summary>
        /// <param name="isCanBet">If set to <c>true</c> is can click.</param>
        public void SetBetStatus(bool isCanBet)
        {
            // Also affects press lighting, which stays off while false; exit handling ignores this
            // flag.
            IsCanClick = isCanBet;
        }
        public void SetHighLightImage(GameObject highImgGo, int index, bool isShow)
        {
            // Number indices highlight both layouts' lighting transforms of that cell. Indices 60
            // to 80 are mapped to an external slot through GetIndexFromExternalType, and other
            // indices are ignored.
            if (index >= 81)
            {
                Debug.LogError("one bet out of range");
                return;
            }
            if (index < 0)
            {
                return;
            }
            if (index < mTableNumberChipsBtnHorizontal.Length)
            {
                SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[index].GetComponent<RectTransform>(), highImgGo, isShow);
                SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[index].GetComponent<RectTransform>(), highImgGo, isShow);
            }
            else if (60 - 1 < index && index < 81)
            {//図9符の場所、外付け
                SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[GetIndexFromExternalType((enExternalType)index)].GetComponent<RectTransform>(), highImgGo, isShow);
                SetHighLightImageShow(mTableExternalBtnVerticalForLighting[GetIndexFromExternalType((enExternalType)index)].GetComponent<RectTransform>(), highImgGo, isShow);
            }

        }
        /// <summary>
        /// 全ハイライド清除
        /// </summary>
        public void RemoveAllHighLight()
        {
            // Hides every number cell's highlight and every non-null external slot's highlight.
            // Each call kills the shared tweeners again, which is harmless once they are null.
            for (int i = 0; i < mTableNumberChipsBtnHorizontal.Length; i++)
            {
                if (i < mTableNumberChipsBtnHorizontal.Length)
                {
                    SetHighLightImageShow(mTableNumberChipsBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);
                    SetHighLightImageShow(mTableNumberChipsBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);
                }
            }
          
            for (int i = 0; i < mTableExternalBtnHorizontal.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                    SetHighLightImageShow(mTableExternalBtnHorizontalForLighting[i].GetComponent<RectTransform>(), null, false);

                    SetHighLightImageShow(mTableExternalBtnVerticalForLighting[i].GetComponent<RectTransform>(), null, false);

            }
        }
        /// <summary>
        ///  全部の青を消し
        /// </summary>
        public void RemoveAllBlueImg()
        {
            // The number loop runs over the horizontal lighting length, so the vertical lighting
            // array must be at least as long. The external loop checks the button array with the
            // same i, so external buttons and lighting must stay parallel.
            for (int i = 0; i < mTableNumberChipsBtnHorizontalForLighting.Length; i++)
            {
                SetNumberButtonShow(i, false, null);
            }
            for (int i = 0; i < mTableExternalBtnHorizontalForLighting.Length; i++)
            {
                if (mTableExternalBtnHorizontal[i] == null)
                {
                    continue;
                }
                SetExternButtonShow((int)enExternalType.Begin + 1 + i, false, null);
            }
        }
    }

}
