/*
 * Drives an interactive card peel: the player drags the mouse or a touch across a card, and the
 * drag becomes parameters on the materials of two child renderers, "front" and "back", whose
 * shader draws the curl. Show(int) resets everything and loads the peek texture for a server card
 * ID. Update then runs one of four modes each frame: dragging, springing back, finishing the
 * reveal automatically, or ended. While dragging, moveCard picks a direction state from the first
 * movement, then moves nowDis within per-state limits and flips to the opposite state when the
 * drag crosses the start point. Releasing past a threshold lets Update finish the peel, swap in
 * the face texture and call UIGame11Root; otherwise nowDis springs back, and two corner buttons
 * hooked in OnEnable switch the next drag to diagonal states 5 and 6.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
public class PuKeCuoManager : MonoBehaviour
{
    private GameObject front;
    private GameObject back;
    private Renderer frontRender;
    private Renderer backRender;
    /// <summary>
    /// True when the pointer was already down on the previous frame; Update only passes a movement
    /// delta to moveCard when this is set, so the first frame of a press just records a start
    /// point.
    /// </summary>
    private bool oldTouchOk;
    private bool touchOk;
    private float oldTouchx;
    private float oldTouchy;
    private Vector3 oldTouchPotint;
    /// <summary>
    /// Set by moveCard once nowDis passes its threshold (±40, or -25 for the diagonal states); on
    /// release it makes Update run the automatic reveal instead of only springing back. Only
    /// Show(int) clears it.
    /// </summary>
    private bool willStartDongHua;
    /// <summary>
    /// True while the automatic reveal runs; Update checks it before isCoverBack, so it wins when
    /// both are set on the same release.
    /// </summary>
    private bool isStartDongHua;
    /// <summary>
    /// True while nowDis springs back toward the start position of the current state.
    /// </summary>
    private bool isCoverBack;
    /// <summary>
    /// Once set, Update only logs and calls ShowEndCard each frame; Show(int) clears it.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// Set by a corner button press and cleared on release; while set, the next state-0 movement
    /// enters diagonal state 5 or 6 instead of a straight one.
    /// </summary>
    private bool oblique;
    /// <summary>
    /// Which corner button was pressed: true for buttonL (state 5), false otherwise (state 6).
    /// </summary>
    private bool isLeft;
    /// <summary>
    /// Time.time at release; both release animations multiply the time elapsed since then by their
    /// speed.
    /// </summary>
    private float startDongHuaTime;
    private Texture[] Font;
    private Texture[] Back;
    /// <summary>
    /// Revealed card faces, indexed 0..51 by GetPokerSprite and shown when the reveal completes.
    /// </summary>
    [SerializeField] private Texture[] Poker;
    /// <summary>
    /// Same indexing as Poker; this texture is shown under the curl while peeling.
    /// </summary>
    [SerializeField] private Texture[] PokerCuo;
    /// <summary>
    /// Hint arrows: pulsed by Show(), hidden when a drag picks a direction, and shown again while
    /// springing back.
    /// </summary>
    [SerializeField] private GameObject[] arrowM;
    [SerializeField] private GameObject buttonL;
    [SerializeField] private GameObject buttonR;
    //牌的信息
    private int Num;

    /// <summary>
    /// 0 起始状态
    /// 1 背景从中间往右边进行翻
    /// 2 背景从中间往上边进行翻
    /// 3 背景从中间往左边进行翻
    /// 4 背景从中间往下边进行翻
    /// 以此类推 是从0开始进行添加 注意0为起始状态 
    /// </summary>
    private int nowStates;
    /// <summary>
    /// 当前目标点的距离
    /// </summary>
    private float nowDis;

    /// <summary>
    /// Looks up the child objects named "front" and "back", and both must exist with a Renderer for
    /// the lookups below to succeed. Runs on every Show(int) call, which also starts the arrow fade
    /// tweens and shows the arrows.
    /// </summary>
    private void Init()
    {
        front = transform.Find("front").gameObject;
        frontRender = front.GetComponent<Renderer>();

        back = transform.Find("back").gameObject;
        backRender = back.GetComponent<Renderer>();
        Show();
        ShowArrow(true);
    }

    void Start()
    {
    }
    /// <summary>
    /// Adding here and removing in OnDisable keeps one handler per button across enable cycles; the
    /// SetActive(true) in Show(int) triggers this when the object was inactive.
    /// </summary>
    void OnEnable()
    {
        EventTriggerListener.Get(buttonL).onDown += OnButtonDown;
        EventTriggerListener.Get(buttonR).onDown += OnButtonDown;
    }
    void OnDisable()
    {
        EventTriggerListener.Get(buttonL).onDown -= OnButtonDown;
        EventTriggerListener.Get(buttonR).onDown -= OnButtonDown;
    }

    /// <summary>
    /// 显示贴图设置相关参数值
    /// </summary>
    /// <param name="num"></param>
    public void Show(int num)
    {
        // Init must run first because the renderers used below are looked up there.
        Init();
        Num = num;
        Debug.Log("当前翻牌的数字为" + num);
        //其实就是后面的那张牌的贴图
        frontRender.material.mainTexture = GetPokerSprite(num, false);
        gameObject.SetActive(true);
        //默认从左往右翻
        frontRender.material.SetFloat("_isHeng", 1);
        // The starting geometry matches state 1's start (_isHeng 1, _MyDis 200), so the card looks
        // flat until a drag picks a state. nowDis must mirror _MyDis because Update and moveCard
        // step from it.
        frontRender.material.SetFloat("_MyDis", 200);
        nowDis = 200;
        frontRender.material.SetFloat("_MyR", 20);


        backRender.material.SetFloat("_isHeng", 1);
        backRender.material.SetFloat("_MyDis", 200);
        backRender.material.SetFloat("_MyR", 20);
        // Every mode flag is reset to idle; willStartDongHua is cleared only here, so each new
        // card starts without a pending reveal.
        nowStates = 0;
        isStartDongHua = false;
        isEnd = false;
        isCoverBack = false;
        willStartDongHua = false;
    }

    void Update()
    {
        // Modes are checked in the order ended, reveal, spring-back, dragging, so only one runs
        // per frame.
        if (isEnd)
        {
            Debug.Log("结束偷看牌");
            UIGame11Root.GetInstance().ShowEndCard();
        }
        else if (isStartDongHua)
        {
            // The sign of the speed follows the direction nowDis travels toward the revealed end:
            // states 3 and 4 move up to +240/+180, the others move down. Any other state,
            // including 0, reveals at once.
            float speed = 100;
            if (nowStates == 1)
            {
                speed = 280;
            }
            else if (nowStates == 2)
            {
                speed = 400;
            }
            else if (nowStates == 3)
            {
                speed = 280 * (-1);
            }
            else if (nowStates == 4)
            {
                speed = 400 * (-1);
            }
            else if (nowStates == 5)
            {
                speed = 480;
            }
            else if (nowStates == 6)
            {
                speed = 480;
            }
            else
            {
                frontRender.material.mainTexture = GetPokerSprite(Num, true);
                isEnd = true;
                return;
            }
            // startDongHuaTime is not updated per frame, so each step is the time since release
            // times speed, and the motion speeds up. Example, state 1 released at nowDis -60: a
            // frame 0.05 s later subtracts 14 (-74), one at 0.10 s subtracts 28 (-102), and so on
            // until nowDis passes -240.
            float distance = (Time.time - startDongHuaTime) * speed;
            nowDis = nowDis - distance;
            if (nowStates == 1)
            {
                // Passing the state's far limit clamps nowDis, swaps in the face texture and sets
                // isEnd. The limits are -240, -180, +240 and +180 for states 1-4, and -240 (then
                // set to -260) for states 5 and 6.
                if (nowDis < -240)
                {
                    nowDis = -240;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            else if (nowStates == 2)
            {
                if (nowDis < -180)
                {
                    nowDis = -180;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            else if (nowStates == 3)
            {
                if (nowDis > 240)
                {
                    nowDis = 240;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            else if (nowStates == 4)
            {
                if (nowDis > 180)
                {
                    nowDis = 180;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            else if (nowStates == 5)
            {
                if (nowDis < -240)
                {
                    nowDis = -260;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            else if (nowStates == 6)
            {
                if (nowDis < -240)
                {
                    nowDis = -260;
                    frontRender.material.mainTexture = GetPokerSprite(Num, true);
                    isEnd = true;
                    nowStates = 0;
                }
            }
            // Both materials get the same value so the front and back layers curl together.
            frontRender.material.SetFloat("_MyDis", nowDis);
            backRender.material.SetFloat("_MyDis", nowDis);
        }
        else if (isCoverBack)
        {
            // Pressing again cancels the spring-back; nowStates is kept, so the next drag
            // continues in the same direction from the current nowDis.
            if (Input.GetMouseButton(0))
            {
                isCoverBack = false;
            }
            else
            {
                // The speeds mirror the reveal ones, but the step is added, moving nowDis back
                // toward the state's start: 200, 140, -200, -140, or 200 for the diagonal states
                // once above 180. The step again grows with time since release.
                float speed = 140;
                if (nowStates == 1)
                {
                    speed = 280;
                }
                else if (nowStates == 2)
                {
                    speed = 400;
                }
                else if (nowStates == 3)
                {
                    speed = 280 * (-1);
                }
                else if (nowStates == 4)
                {
                    speed = 400 * (-1);
                }
                else if (nowStates == 5)
                {
                    speed = 220;
                }
                else if (nowStates == 6)
                {
                    speed = 220;
                }
                else
                {
                    isCoverBack = false;
                    return;
                }
                float distance = (Time.time - startDongHuaTime) * speed;
                nowDis = nowDis + distance;
                if (nowStates == 1)
                {
                    // Reaching the start clamps nowDis and returns to state 0, so the next drag
                    // picks a fresh direction.
                    if (nowDis >= 200)
                    {
                        nowDis = 200;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                else if (nowStates == 2)
                {
                    if (nowDis >= 140)
                    {
                        nowDis = 140;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                else if (nowStates == 3)
                {
                    if (nowDis <= -200)
                    {
                        nowDis = -200;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                else if (nowStates == 4)
                {
                    if (nowDis <= -140)
                    {
                        nowDis = -140;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                else if (nowStates == 5)
                {
                    if (nowDis > 180)
                    {
                        nowDis = 200;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                else if (nowStates == 6)
                {
                    if (nowDis > 180)
                    {
                        nowDis = 200;
                        isCoverBack = false;
                        nowStates = 0;
                    }
                }
                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
                // Arrows are re-shown on each frame of the spring-back after moveCard hid them.
                ShowArrow(true);
            }
        }
        else
        {
            // GetMouseButton is false on the release frame, so the GetMouseButtonUp branch below
            // handles that frame.
            if (Input.GetMouseButton(0) == true)
            {
                //记录上一次是否在屏幕上
                if (touchOk)
                {
                    oldTouchOk = true;
                }
                else
                {
                    oldTouchOk = false;
                }
                isCoverBack = false;
                //记录是否在屏幕上
                touchOk = true;
                //记录坐标
                oldTouchx = Input.mousePosition.x;
                oldTouchy = Input.mousePosition.y;
            }
            else if (Input.GetMouseButtonUp(0) == true)
            {
                //没有在屏幕上
                touchOk = false;
                // oblique lasts for only one press, so a corner button affects only the drag that
                // follows it.
                oblique = false;
                //记录坐标
                oldTouchx = Input.mousePosition.x;
                oldTouchy = Input.mousePosition.y;
                // A nowDis of 0 is treated as nothing to undo. Otherwise release starts the
                // spring-back, and also the reveal if the threshold was passed; Update checks the
                // reveal first.
                if (nowDis != 0)
                {
                    isCoverBack = true;
                    startDongHuaTime = Time.time;
                    if (willStartDongHua)
                    {
                        isStartDongHua = true;
                        startDongHuaTime = Time.time;
                    }
                }
            }
            else
            {
                //没有在屏幕上
                touchOk = false;
                // With no press, any nonzero nowDis starts a spring-back. If the state is already
                // 0, Update's spring-back branch just clears the flag on the next frame.
                if (nowDis != 0)
                {
                    isCoverBack = true;
                    startDongHuaTime = Time.time;
                    if (willStartDongHua)
                    {
                        isStartDongHua = true;
                        startDongHuaTime = Time.time;
                    }
                }
            }
            Vector3 temp = new Vector3();
            if (touchOk)
            {
                // The screen position is mapped to world space at the near clip plane; moveCard
                // deltas are in these world units.
                temp = Camera.main.ScreenToWorldPoint(new Vector3(oldTouchx, oldTouchy, Camera.main.nearClipPlane));
                if (oldTouchOk)
                {
                    // Only a continuing press produces a delta, taken as the change since the
                    // previous frame's world point.
                    moveCard(temp.x - oldTouchPotint.x, temp.y - oldTouchPotint.y);
                }
                else
                {
                    // A press must start inside |x| < 320 and |y| < 230 world units; otherwise
                    // touchOk is dropped. oldTouchOk is then false on the next frame, so the check
                    // repeats until the pointer is inside.
                    if (Mathf.Abs(temp.x) < 320 && Mathf.Abs(temp.y) < 230)
                    { }
                    else
                    {
                        touchOk = false;
                    }
                }
                // Stored on every touched frame, so the next delta covers one frame rather than
                // the whole press.
                oldTouchPotint = temp;
            }
        }
    }

    /// <summary>
    /// Applies one frame's world delta. In state 0 the delta only chooses the direction and sets
    /// the shader start values; later calls move nowDis and may switch to the opposite state.
    /// </summary>
    public void moveCard(float x, float y)
    {
        if (nowStates == 0)
        {
            // A zero delta cannot choose a direction, so the state stays 0.
            if (x == 0 && y == 0)
            {
                return;
            }
            Debug.Log(oblique);
            // With a corner button pressed, the diagonal states are chosen regardless of the
            // delta's direction.
            if (oblique)
            {
                Debug.Log("此时是斜的++++++++++++++++");
                if (!isLeft)
                {
                    //从右往左
                    Debug.Log(" X是小于0的 此时从右往左---------------" + x);
                    nowStates = 6;
                    nowDis = 220;
                    frontRender.material.SetFloat("_isHeng", 5);
                    frontRender.material.SetFloat("_MyDis", nowDis);
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_isHeng", 5);
                    backRender.material.SetFloat("_MyDis", nowDis);
                    backRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_MyR", 20);
                }
                else
                {
                    //从左往右
                    Debug.Log(" X是大于0的 此时从左往右++++++++++++++" + x);
                    nowStates = 5;
                    nowDis = 220;
                    frontRender.material.SetFloat("_isHeng", 4);
                    frontRender.material.SetFloat("_MyDis", nowDis);
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_isHeng", 4);
                    backRender.material.SetFloat("_MyDis", nowDis);
                    backRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_MyR", 20);
                }
                ShowArrow(false);
                return;
            }
            ShowArrow(false);
            // The dominant axis decides, and a tie goes to the Y branch. x <= 0 gives state 1, x >
            // 0 state 3, y >= 0 state 2 and y < 0 state 4, each starting at its own end (200,
            // -200, 140, -140).
            if (Mathf.Abs(x) > Mathf.Abs(y))
            {
                Debug.Log("沿着X轴滑动");
                if (x <= 0)
                {
                    nowStates = 1;
                    frontRender.material.SetFloat("_isHeng", 1);
                    frontRender.material.SetFloat("_MyDis", 200);
                    nowDis = 200;
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", 100);
                    backRender.material.SetFloat("_isHeng", 1);
                    backRender.material.SetFloat("_MyDis", 200);
                    backRender.material.SetFloat("_flipPos", 100);
                    backRender.material.SetFloat("_MyR", 20);
                }
                else
                {
                    nowStates = 3;
                    nowDis = -200;
                    frontRender.material.SetFloat("_isHeng", 3);
                    frontRender.material.SetFloat("_MyDis", nowDis);
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", -100);
                    backRender.material.SetFloat("_isHeng", 3);
                    backRender.material.SetFloat("_MyDis", nowDis);
                    backRender.material.SetFloat("_flipPos", -100);
                    backRender.material.SetFloat("_MyR", 20);
                }
            }
            else
            {
                Debug.Log("沿着Y轴滑动");
                if (y >= 0)
                {
                    nowStates = 2;
                    nowDis = 140;
                    frontRender.material.SetFloat("_isHeng", 0);
                    frontRender.material.SetFloat("_MyDis", 140);
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_isHeng", 0);
                    backRender.material.SetFloat("_MyDis", 140);
                    backRender.material.SetFloat("_flipPos", 70);
                    backRender.material.SetFloat("_MyR", 20);
                }
                else
                {
                    nowStates = 4;
                    nowDis = -140;
                    frontRender.material.SetFloat("_isHeng", 2);
                    frontRender.material.SetFloat("_MyDis", nowDis);
                    frontRender.material.SetFloat("_MyR", 20);
                    frontRender.material.SetFloat("_flipPos", -70);
                    backRender.material.SetFloat("_isHeng", 2);
                    backRender.material.SetFloat("_MyDis", nowDis);
                    backRender.material.SetFloat("_flipPos", -70);
                    backRender.material.SetFloat("_MyR", 20);
                }
            }
        }
        else if (nowStates == 1)
        {
            // Dragging left lowers nowDis. Going past the start at 200 switches to state 3 and
            // carries the overshoot: nowDis 190 plus x = 15 gives 205, which becomes -200 + 5 =
            // -195 in state 3.
            nowDis = nowDis + x;
            if (nowDis > 200)
            {
                nowStates = 3;
                nowDis = -200 + (nowDis - 200);
                if (nowDis > 240)
                {
                    nowDis = 240;
                }
                frontRender.material.SetFloat("_isHeng", 3);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", -100);
                backRender.material.SetFloat("_flipPos", -100);
                backRender.material.SetFloat("_isHeng", 3);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                // Peeling is capped at -240; once nowDis is below -40, a release finishes the
                // reveal.
                if (nowDis < -240)
                {
                    nowDis = -240;
                }

                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
                if (nowDis < -40)
                {
                    willStartDongHua = true;
                }
            }
        }
        else if (nowStates == 2)
        {
            // Y grows upward, so dragging up lowers nowDis. Overshooting 140 switches to state 4
            // the same way, so 145 becomes -135.
            nowDis = nowDis - y;
            if (nowDis > 140)
            {
                nowStates = 4;
                nowDis = -140 + (nowDis - 140);
                if (nowDis > 180)
                {
                    nowDis = 180;
                }
                frontRender.material.SetFloat("_isHeng", 2);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", -70);
                backRender.material.SetFloat("_flipPos", -70);
                backRender.material.SetFloat("_isHeng", 2);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                // Capped at -180, with the same -40 reveal threshold.
                if (nowDis < -180)
                {
                    nowDis = -180;
                }

                if (nowDis < -40)
                {
                    willStartDongHua = true;
                }
                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
        }
        else if (nowStates == 3)
        {
            // Mirror of state 1: dragging right raises nowDis, and dropping below -200 returns to
            // state 1, so -205 becomes 200 - 5 = 195.
            nowDis = nowDis + x;
            if (nowDis < -200)
            {
                nowStates = 1;
                nowDis = 200 - (-200 - nowDis);
                if (nowDis < -240)
                {
                    nowDis = -240;
                }
                frontRender.material.SetFloat("_isHeng", 1);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", 100);
                backRender.material.SetFloat("_flipPos", 100);
                backRender.material.SetFloat("_isHeng", 1);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                // Capped at 240; above 40, a release finishes the reveal.
                if (nowDis > 240)
                {
                    nowDis = 240;
                }

                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
                if (nowDis > 40)
                {
                    willStartDongHua = true;
                }
            }
        }
        else if (nowStates == 4)
        {
            // Mirror of state 2: dragging down raises nowDis, and going below -140 returns to
            // state 2, so -150 becomes 130.
            nowDis = nowDis - y;
            if (nowDis < -140)
            {
                nowStates = 2;
                nowDis = 140 - (-140 - nowDis);
                if (nowDis < -180)
                {
                    nowDis = -180;
                }
                frontRender.material.SetFloat("_isHeng", 0);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_isHeng", 0);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                // Capped at 180, with a +40 threshold.
                if (nowDis > 180)
                {
                    nowDis = 180;
                }

                if (nowDis > 40)
                {
                    willStartDongHua = true;
                }

                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
        }
        else if (nowStates == 5)
        {
            // The component larger in magnitude is used, and a tie takes y. Positive movement
            // lowers nowDis. Going above 220 switches to state 6 pinned at 220 rather than
            // carrying the overshoot.
            float distance = Mathf.Abs(x) > Mathf.Abs(y) ? x : y;
            // distance 是正时 从右往左 - 
            nowDis = nowDis - distance;
            if (nowDis > 220)
            {
                nowStates = 6;
                nowDis = 220;
                if (nowDis < -260)
                {
                    nowDis = -260;
                }
                frontRender.material.SetFloat("_isHeng", 5);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_isHeng", 5);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                // The diagonal states allow more travel (-260) and have a lower threshold (-25).
                if (nowDis < -260)
                {
                    nowDis = -260;
                }

                if (nowDis < -25)
                {
                    willStartDongHua = true;
                }
                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
        }
        else if (nowStates == 6)
        {
            // Unlike state 5, an x-dominant move is added here, so moving left or up lowers
            // nowDis. A tie counts as y and is subtracted.
            float distance = Mathf.Abs(x) > Mathf.Abs(y) ? x : y;
            if (distance == y)
            {
                // distance 是y 是负时 从左往右 + 
                nowDis = nowDis - distance;
            }
            else
            {
                // distance 是x 是正时 从右往左 + 
                nowDis = nowDis + distance;
            }
            // Above 220, the card flips to state 5 pinned at 220.
            if (nowDis > 220)
            {
                nowStates = 5;
                nowDis = 220;
                if (nowDis < -260)
                {
                    nowDis = -260;
                }
                frontRender.material.SetFloat("_isHeng", 4);
                frontRender.material.SetFloat("_MyDis", nowDis);
                frontRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_flipPos", 70);
                backRender.material.SetFloat("_isHeng", 4);
                backRender.material.SetFloat("_MyDis", nowDis);
            }
            else
            {
                if (nowDis < -260)
                {
                    nowDis = -260;
                }

                if (nowDis < -25)
                {
                    willStartDongHua = true;
                }

                frontRender.material.SetFloat("_MyDis", nowDis);
                backRender.material.SetFloat("_MyDis", nowDis);
            }

        }
    }

    /// <summary>
    /// Maps a server card ID to a texture slot. IDs come in four blocks of 13 (1-13, 17-29, 33-45,
    /// 49-61) placed back to back at slots 0-51: 17 gives 17 - 16 + 12 = 13, right after slot 12
    /// for ID 13, and 61 gives 13 + 38 = 51. show picks Poker, otherwise PokerCuo; any other ID
    /// logs an error and returns null, so both arrays need 52 entries.
    /// </summary>
    private Texture GetPokerSprite(int iServerPokerID, bool show)
    {
        int index = 0;
        if (iServerPokerID >= 1 && iServerPokerID <= 13)
        {
            index = iServerPokerID - 1;
            if (show)
            {
                return Poker[index];
            }
            return PokerCuo[index];
        }
        if (iServerPokerID >= 17 && iServerPokerID <= 29)
        {
            index = iServerPokerID - 16;
            if (show)
            {
                return Poker[index + 12];
            }
            return PokerCuo[index + 12];
        }
        if (iServerPokerID >= 33 && iServerPokerID <= 45)
        {
            index = iServerPokerID - 32;
            if (show)
            {
                return Poker[index + 25];
            }
            return PokerCuo[index + 25];
        }
        if (iServerPokerID >= 49 && iServerPokerID <= 61)
        {
            index = iServerPokerID - 48;
            if (show)
            {
                return Poker[index + 38];
            }
            return PokerCuo[index + 38];
        }
        Debug.LogError("服务器发送下来的数字为++++++++++++++++++++ " + iServerPokerID);
        return null;
    }

    /// <summary>
    /// 显示箭头
    /// </summary>
    void ShowArrow(bool isT)
    {
        for (int i = 0; i < arrowM.Length; i++)
        {
            arrowM[i].SetActive(isT);
        }
    }
    void Show()
    {
        for (int i = 0; i < arrowM.Length; i++)
        {
            // DOFade to alpha 1 over one second with infinite Yoyo loops pulses each arrow; Init
            // calls this on every Show(int).
            arrowM[i].GetComponent<UnityEngine.UI.Image>().DOFade(1, 1).SetLoops(-1, LoopType.Yoyo);
        }
    }

    /// <summary>
    /// 点击斜边按钮的效果
    /// </summary>
    public void OnButtonDown(GameObject obj, PointerEventData eventData)
    {
        //此时点击了斜边按钮
        oblique = true;
        Debug.Log("点击了斜边按钮了");
        // Any object other than buttonL counts as the right-hand button.
        if (obj == buttonL)
        {
            isLeft = true;
            Debug.Log("+++++++++++++");
        }
        else
        {
            isLeft = false;
            Debug.Log("------------");
        }
    }
}
