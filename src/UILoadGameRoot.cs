/*
 * Serves as the boot screen for a game scene. It picks the game's root prefab and asset-bundle
 * name from the active scene's name, waits for the prefab, loads that game's sounds, instantiates
 * it and calls its MyStart. Meanwhile it animates loading bars and, unless m_bUseRealWhril is set,
 * steers screen orientation. The Loading coroutine sets EndLoadingTime and IsLoadingSuccess when
 * done. ProcessBarMove, run each frame, reads them to choose between creeping the bars, holding
 * for the minimum time, and finishing the bars before destroying this object. The three switches
 * on the scene name must cover the same scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 读取游戏入口.
/// </summary>
public class UILoadGameRoot : MonoBehaviour
{
    /// <summary>
    /// Horizontal bars have their sizeDelta.x driven from StartLoadingBarWidth toward
    /// EndLoadingBarWidth (0).
    /// </summary>
    [SerializeField]
    RectTransform mLoadingBar;
    [SerializeField]
    RectTransform mLoadingBarForRealV;
    /// <summary>
    /// The vertical bar has its sizeDelta.y driven from StartLoadingBarWidthV toward 0.
    /// </summary>
    [SerializeField]
    RectTransform m_LoadingBarV;
    [SerializeField]
    Game12.UIGame12WhirlManager m_WhirlManager;
    /// <summary>
    /// 是否加载的是数字牌局
    /// </summary>
    [SerializeField]
    private bool m_bLoadIsNumberGame;
    /// <summary>
    /// 是否是真机进行横屏竖屏切换
    /// </summary>
    [SerializeField]
    bool m_bUseRealWhril;

    /// <summary>
    /// Set in Start from the screen size, e.g. a 1280-wide screen gives -1270.
    /// </summary>
    float StartLoadingBarWidth   ;     //加载进度条起终点
    float EndLoadingBarWidth;          //横屏
    float EndLoadingBarHigh;

    float CurLoadingBarWidth;
    float StartLoadingTime;

    // 强制等待时间
    float     MustLoadingTime =  1;

    // 加载到某个值需要的时间
    float     LoadingStep      =  0.3f;

    // 是否加载成功
    bool      IsLoadingSuccess;
    /// <summary>
    /// The realtime at which Loading finished; with StartLoadingTime it decides whether
    /// MustLoadingTime has been met.
    /// </summary>
    float     EndLoadingTime;

    // 竖屏进度条
    float   StartLoadingBarWidthV;     //加载进度条起终点
    float   EndLoadingBarWidthV;
    float   EndLoadingBarHighV;
    float   CurLoadingBarWidthV;
    // 加载到某个值需要的时间
    float     LoadingStepV      =  0.3f;
    /// <summary>
    /// Runs before Start, which then sets landscape-only autorotation; both apply only when
    /// m_bUseRealWhril is false.
    /// </summary>
    void Awake()
    {
        if (!m_bUseRealWhril)
        {
            if (Input.deviceOrientation != DeviceOrientation.LandscapeLeft || Input.deviceOrientation != DeviceOrientation.LandscapeRight)
            {
                Screen.orientation = ScreenOrientation.Portrait;
            }
            else
            {
                Screen.orientation = ScreenOrientation.AutoRotation;
                Screen.autorotateToPortrait = false;
                Screen.autorotateToLandscapeLeft = true;
                Screen.autorotateToLandscapeRight = true;
                Screen.autorotateToPortraitUpsideDown = false;
            }
        }
    }
    void Start()
    {
        if(!m_bUseRealWhril)
        {
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortraitUpsideDown = false;
        }

        // Number games restore the orientation remembered in GameManager, which Update writes when
        // the device is turned.
        if(m_bLoadIsNumberGame)
        {
            m_WhirlManager.enabled = true;
            m_WhirlManager.InitWhirl(LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal ? Game12.enSceneStatus.HorizontalScreen : Game12.enSceneStatus.VerticalScreen);
        }
        else
        {
            if(m_WhirlManager)
            {
                m_WhirlManager.enabled = false;
            }
        }
        // Disabling the component stops only its own Unity callbacks; InitWhirl has already run,
        // and Update calls ChangeWhirl directly.
        if (m_WhirlManager)
        {
            m_WhirlManager.enabled = false;
        }
        StartLoadingBarWidth = -(Screen.width - 10);
        EndLoadingBarWidth = 0;

        if (mLoadingBar)
        {
            mLoadingBar.sizeDelta = new Vector2(StartLoadingBarWidth, mLoadingBar.sizeDelta.y);
        }
        if (mLoadingBarForRealV != null)
        {
            mLoadingBarForRealV.sizeDelta = new Vector2(StartLoadingBarWidth, mLoadingBarForRealV.sizeDelta.y);
        }
        
        // The step is a fifth of the range and is applied per second via deltaTime. With a start
        // of -1270 it is 254, and the creep stops at -254, 80% of the way, after about 4 s.
        LoadingStep = (EndLoadingBarWidth - StartLoadingBarWidth) / 5;

        // 竖屏进度条计算

        if(m_LoadingBarV != null)
        {
            // With a screen height of 720 this gives -715 and a vertical step of 143.
            StartLoadingBarWidthV = -(Screen.height - 5);     //加载进度条起终点
            EndLoadingBarWidthV = 0;    
            m_LoadingBarV.sizeDelta = new Vector2(m_LoadingBarV.sizeDelta.x, StartLoadingBarWidthV);
            LoadingStepV = (EndLoadingBarWidthV - StartLoadingBarWidthV) / 5;

            m_LoadingBarV.localScale = new Vector2(1,1);
        }    


        // Taken after the bars are sized, so the minimum loading time counts from here.
        StartLoadingTime = Time.realtimeSinceStartup;

        if (mLoadingBar)
        {
            mLoadingBar.localScale = new Vector2(1f, 1f);
        }

        if (mLoadingBarForRealV != null)
        {
            mLoadingBarForRealV.localScale = new Vector2(1f, 1f);
        }

        StartCoroutine(Loading());
    }

    System.Collections.IEnumerator Loading()
    {
        IsLoadingSuccess = false;
        // The first of three fixed waits (0.5, 0.3 and 0.1 s), so Loading alone takes at least 0.9
        // s.
        yield return new WaitForSeconds(0.5f);

        GameObject go = null;
        string prefabName = string.Empty;
        string gameName = string.Empty;
        // Maps the scene name to the root prefab and the bundle name used to load it. Scenes 8 to
        // 11 share one bundle name.
        switch (SceneManager.GetActiveScene().name)
        {
            case "6":
                prefabName = "Game6Root";
                gameName = GameConfig.GAME_NAME_SEVENPOKER;
                break;
            case "7":
                prefabName = "Game7Root";
                gameName = GameConfig.GAME_NAME_NUMBERGAME; //加载资源时的游戏名和服务器的保持一致，不然不能马上删除
                break;
            case "8":
                prefabName = "Game8Root";
                gameName = GameConfig.GAME_NAME_BANDARDADU;
                break;
            case "9":
                prefabName = "Game9Root";
                gameName = GameConfig.GAME_NAME_BANDARDADU;
                break;
            case "10":
                prefabName = "Game10Root";
                gameName = GameConfig.GAME_NAME_BANDARDADU;
                break;
            case "11":
                prefabName = "Game11Root";
                gameName = GameConfig.GAME_NAME_BANDARDADU;
                break;
            case "12":
                prefabName = "Game12Root";
                gameName = GameConfig.GAME_NAME_NUMBERGAME;
                break;
            case "13":
                prefabName = "Game13Root";
                gameName = GameConfig.GAME_NAME_NUMBERGAME;
                break;
            case "14":
                prefabName = "Game14Root";
                gameName = GameConfig.GAME_NAME_BIG2;
                break;
            case "17":
            // Under the new five-dragon UI the prefab name comes from UGUITools and the bundle is
            // named after the enum value.
            if (GameConfig.IsNewDragon5UI)
            {
                prefabName = UGUITools.GetSlotMachineGamePageStr(
                                 GameConfig.enGameName.FiveDragonNew,
                                 UGUITools.EnSlotMachinePage.RootPage);

                gameName = GameConfig.enGameName.FiveDragonNew.ToString();

            }
            else
            {
                prefabName = "Game17Root";
                gameName = GameConfig.GAME_NAME_SLOTMACHINE;
            }
                break;
            case "18":
                prefabName = "Game18Root";
                gameName = GameConfig.enGameName.CashCove.ToString ();
                break;
            case "19":
                prefabName = "Game19Root";
                gameName = GameConfig.enGameName.SuperDragon.ToString(); //"SuperDragon";
                break;
            case "20":
                prefabName = "Game20Root";
                gameName = GameConfig.enGameName.SuperDragonDeluxe.ToString(); //"SuperDragonDeluxe";
                break;
            case "21":
                prefabName = "Game21Root";
                gameName = GameConfig.enGameName.BirdsParty.ToString(); //"BirdsParty";
                break;
            case "30":
                prefabName = "Game30Root";
                gameName = GameConfig.GAME_NAME_FiveJoker;
                break;
            case "40":
                prefabName = "Game40Root";
                gameName = GameConfig.GAME_NAME_LOTTERY;
                break;
            default:
                // Any other numeric scene name builds "Game{n}Root" and takes the bundle name from
                // casting n to enGameName. A non-numeric name leaves both strings empty.
                string sceneName = SceneManager.GetActiveScene().name;
                int tmpID = -1;

                if (int.TryParse(sceneName, out tmpID))
                {
                    prefabName = "Game" + tmpID + "Root";
                    gameName = ((GameConfig.enGameName)tmpID).ToString();
                }
                break;

        }

        // go is still null from its declaration, so the asset lookup runs every time.
        if(go == null)
        {
            go = AssetBundleManager.GetAssetObject(enResType.enResType_Prefab, prefabName, gameName) as GameObject;
        }

        while (go == null)
            yield return go;

        // Sounds load only for the scenes listed; 17 and 18 skip them under their new-UI flags,
        // and 12 and 13 load two sets.
        switch (SceneManager.GetActiveScene().name)
        {
            case "6":
                LMMonoSingleton<SoundManager>.GetInstance().LoadSevenPokerSoundFromAssetBundle();
                break;
            case "7":
                LMMonoSingleton<SoundManager>.GetInstance().LoadNumberGameSoundFromAssetBundle();
                break;
            case "8":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBandarDaDuSoundFromAssetBundle();
                break;
            case "9":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBandarQSoundFromAssetBundle(); // id不一样
                break;
            case "10":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBandarADuQSoundFromAssetBundle(); // id不一样
                break;
            case "11":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBandarSKSoundFromAssetBundle(); // id不一样
                break;
            case "12":
            case "13":
                // 数字牌局
                LMMonoSingleton<SoundManager>.GetInstance().LoadNumberGameSoundFromAssetBundle();
                LMMonoSingleton<SoundManager>.GetInstance().LoadOGLOKSoundFromAssetBundle();
                break;
            case "14":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBig2SoundFromAssetBundle();
                break;
            case "17":
                if (!GameConfig.IsNewDragon5UI)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().LoadSlotMachineSoundFromAssetBundle();
                }
                break;
            case "18":
                if(!GameConfig.IsNewCashCoveUI)
                {
                    LMMonoSingleton<SoundManager>.GetInstance().LoadCashCoveSoundFromAssetBundle();
                }
                break;
            case "19":
                LMMonoSingleton<SoundManager>.GetInstance().LoadSuperDragonSoundFromAssetBundle();
                break;
            case "20":
                LMMonoSingleton<SoundManager>.GetInstance().LoadSDDeluxeSoundFromAssetBundle();
                break;
            case "21":
                LMMonoSingleton<SoundManager>.GetInstance().LoadBirdPartySoundFromAssetBundle();
                break;
            case "30":
                LMMonoSingleton<SoundManager>.GetInstance().LoadFiveJokerSoundFromAssetBundle();
                break;
            case "40":
                LMMonoSingleton<SoundManager>.GetInstance().LoadLotterySoundFromAssetBundle();
                break;
        }

        yield return new WaitForSeconds(0.3f);
        // The prefab reference is replaced by the activated clone, which the default case below
        // messages.
        go = Instantiate(go);
        go.SetActive(true);

        yield return new WaitForSeconds(0.1f);
        // Known scenes start through their root's singleton, which exists once the clone is
        // active. Others, including 17 and 18, get MyStart via SendMessage, and
        // DontRequireReceiver keeps a root without MyStart from raising an error.
        switch (SceneManager.GetActiveScene().name)
        {
            case "6":
                UIGame6Root.GetInstance().MyStart();
                break;
            case "7":
                Game7.UIGame7Root.Instance.MyStart();
                break;
            case "8":
                UIGame8Root.GetInstance().MyStart();
                break;
            case "9":
                UIGame9Root.GetInstance().MyStart();
                break;
            case "10":
                UIGame10Root.GetInstance().MyStart();
                break;
            case "11":
                UIGame11Root.GetInstance().MyStart();
                break;
            case "12":
                Game12.UIGame12Root.Instance.MyStart();
                break;
            case "13":
                Game13.UIGame13Root.Instances.MyStart();
                break;
            case "14":
                UIGame14Root.GetInstance().MyStart();
                break;
            case "19":
                Game19.UIGame19Root.Instance.MyStart();
                break;
            case "20":
                Game20.UIGame20Root.Instance.MyStart();
                break;
            case "21":
                Game21.UIGame21Root.Instance.MyStart();
                break;
            case "30":
                UIGame30Root.GetInstance().MyStart();
                break;
            case "40":
                UIGame40Root.GetInstance().MyStart();
                break;
            default:
                go.SendMessage("MyStart", SendMessageOptions.DontRequireReceiver);
                break;
        }

        // EndLoadingTime must be set before the flag, because ProcessBarMove reads it as soon as
        // IsLoadingSuccess is true.
        EndLoadingTime = Time.realtimeSinceStartup;

        IsLoadingSuccess = true;
    }

    /// <summary>
    /// Runs in three phases. While loading, each bar creeps by its step per second. If loading beat
    /// MustLoadingTime, they keep creeping until that time passes. After that, they close on the
    /// end value and this object is destroyed.
    /// </summary>
    void ProcessBarMove()
    {
        if (!IsLoadingSuccess)
        {
            if (mLoadingBar)
            {
                // The sign checks let the same test work for a negative step. The bar stops once
                // it passes start plus four steps and waits there for loading to finish.
                if ((mLoadingBar.sizeDelta.x < StartLoadingBarWidth + LoadingStep * 4 && LoadingStep > 0) ||
                    (mLoadingBar.sizeDelta.x > StartLoadingBarWidth + LoadingStep * 4 && LoadingStep < 0))
                {
                    // 横屏进度条计算
                    mLoadingBar.sizeDelta = new Vector2(mLoadingBar.sizeDelta.x + LoadingStep * Time.deltaTime, EndLoadingBarHigh);
                }
            }

            if (mLoadingBarForRealV != null)
            {
                if ((mLoadingBarForRealV.sizeDelta.x < StartLoadingBarWidth + LoadingStep * 4 && LoadingStep > 0) ||
                   (mLoadingBarForRealV.sizeDelta.x > StartLoadingBarWidth + LoadingStep * 4 && LoadingStep < 0))
                {
                    // 横屏进度条计算
                    mLoadingBarForRealV.sizeDelta = new Vector2(mLoadingBarForRealV.sizeDelta.x + LoadingStep * Time.deltaTime, EndLoadingBarHigh);
                }
            }

            if (m_LoadingBarV)
            {
                if ((m_LoadingBarV.sizeDelta.y < StartLoadingBarWidthV + LoadingStepV * 4 && LoadingStepV > 0) ||
                    (m_LoadingBarV.sizeDelta.y > StartLoadingBarWidthV + LoadingStepV * 4 && LoadingStepV < 0))
                {
                    // 竖屏进度条计算
                    m_LoadingBarV.sizeDelta = new Vector2(EndLoadingBarHighV, m_LoadingBarV.sizeDelta.y + LoadingStepV * Time.deltaTime);
                }
            }
        }

        // 如果没到最小加载时间
        else if ((this.EndLoadingTime - this.StartLoadingTime < this.MustLoadingTime) && StartLoadingTime + MustLoadingTime > Time.realtimeSinceStartup)
        {
            //进度条

            if (mLoadingBar)
            {
                // Second phase, e.g. loading finishing at 0.95 s keeps the bars creeping until 1.0
                // s after StartLoadingTime.
                if ((mLoadingBar.sizeDelta.x < StartLoadingBarWidth + LoadingStep * 4 && LoadingStep > 0) ||
                    (mLoadingBar.sizeDelta.x > StartLoadingBarWidth + LoadingStep * 4 && LoadingStep < 0))
                {
                    // 横屏进度条计算
                    mLoadingBar.sizeDelta = new Vector2(mLoadingBar.sizeDelta.x + LoadingStep * Time.deltaTime, EndLoadingBarHigh);
                }
            }

            if (mLoadingBarForRealV != null)
            {
                if ((mLoadingBarForRealV.sizeDelta.x < StartLoadingBarWidth + LoadingStep * 4 && LoadingStep > 0) ||
                   (mLoadingBarForRealV.sizeDelta.x > StartLoadingBarWidth + LoadingStep * 4 && LoadingStep < 0))
                {
                    // 横屏进度条计算
                    mLoadingBarForRealV.sizeDelta = new Vector2(mLoadingBarForRealV.sizeDelta.x + LoadingStep * Time.deltaTime, EndLoadingBarHigh);
                }
            }

            if (m_LoadingBarV)
            {
                if ((m_LoadingBarV.sizeDelta.y < StartLoadingBarWidthV + LoadingStepV * 4 && LoadingStepV > 0) ||
                    (m_LoadingBarV.sizeDelta.y > StartLoadingBarWidthV + LoadingStepV * 4 && LoadingStepV < 0))
                {
                    // 竖屏进度条计算
                    m_LoadingBarV.sizeDelta = new Vector2(EndLoadingBarHighV, m_LoadingBarV.sizeDelta.y + LoadingStepV * Time.deltaTime);
                }
            }
        }
        else  // 结束进度动画
        {
            if (mLoadingBar)
            {
                // SmoothStep with t = 0.5 returns the midpoint, so each frame halves the gap. From
                // -254 it takes about 14 frames to get within 0.0156 of 0.
                if ((mLoadingBar.sizeDelta.x < EndLoadingBarWidth - 0.0156f && LoadingStep > 0) ||
                    (mLoadingBar.sizeDelta.x > EndLoadingBarWidth + 0.0156f && LoadingStep < 0))
                {

                    // 横屏进度条计算
                    mLoadingBar.sizeDelta = new Vector2(Mathf.SmoothStep(mLoadingBar.sizeDelta.x, EndLoadingBarWidth, 0.5f),
                                                        EndLoadingBarHigh);


                    // The other two bars move only while mLoadingBar is still closing, so they
                    // stop when it does.
                    if (mLoadingBarForRealV != null)
                    {
                        mLoadingBarForRealV.sizeDelta = new Vector2(Mathf.SmoothStep(mLoadingBarForRealV.sizeDelta.x, EndLoadingBarWidth, 0.5f),
                                                        EndLoadingBarHigh);
                    }

                    if (m_LoadingBarV)
                    {
                        m_LoadingBarV.sizeDelta = new Vector2(EndLoadingBarHighV, Mathf.SmoothStep(m_LoadingBarV.sizeDelta.y, EndLoadingBarWidthV, 0.5f));
                    }
                }

                else
                {
                    // Destroying this object ends Update and the orientation handling as well.
                    Destroy(gameObject);
                }
            }

            else
            {
                // Without mLoadingBar, the object is destroyed as soon as the final phase is
                // reached.
                Destroy(gameObject);
            }
        }
    }

    void Update()
    {
        ProcessBarMove();

        if (!m_bUseRealWhril)
        {
            if (Application.platform != RuntimePlatform.WindowsPlayer &&
                Application.platform != RuntimePlatform.WindowsEditor)
            {
                // A tilt of 0.8 g or more on x asks for vertical and on y asks for horizontal; y
                // is checked last, so it wins when both pass.
                if (Input.acceleration.x >= 0.8f || Input.acceleration.x <= -0.8f)
                {
                    if (m_WhirlManager.ChangeWhirl(Game12.enSceneStatus.VerticalScreen))
                    {
                        // The flag is stored only when ChangeWhirl returns true, and Start reads
                        // it for the next number-game load.
                        LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = false;
                    }
                }
                if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f)
                {
                    if (m_WhirlManager.ChangeWhirl(Game12.enSceneStatus.HorizontalScreen))
                    {
                        LMMonoSingleton<GameManager>.GetInstance().curNumberSceneIsHorizontal = true;
                    }
                }
            }
        }
    }
    void OnDestroy()
    {

        // Releases the inspector references and resets the number-game flag when this object is
        // destroyed.
        mLoadingBar = null;
        mLoadingBarForRealV = null;
        m_LoadingBarV = null;
        m_WhirlManager= null;
        m_bLoadIsNumberGame = false;
    }
}
