/*
 * On start, either downloads a new Android package from the update URL and hands it to the system
 * installer, or reads a '$'-separated version file from streaming assets and loads each listed
 * asset bundle in turn. AssetBundleManager reports progress through OnAssetBundleProgress, which
 * scales it by CurGameIndex and GameCount into overall progress for SetProgressBarValue to draw on
 * the horizontal and vertical bars and percent texts. OnAssetBundleInitFinish sets IsOneLoad to
 * release the per-bundle wait and advances CurGameIndex. After the last bundle, or on any failure
 * through StopLoadNow, OnGameLoadEnd fills the bar, calls Boot's LoadAssetBundle and switches the
 * state machine to CStateLogin. Start must capture the bars' original sizes before anything is
 * drawn.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;
[RequireComponent(typeof(Image))]
internal sealed class UIDownload : MonoBehaviour
{
    /// <summary>
    /// Two parallel groups of the same three widgets, one per screen layout; every use is
    /// null-checked, so either group can be left unassigned.
    /// </summary>
    [Header("Horizontal")]
    [SerializeField]
    private Image mDownloadImage;
    [SerializeField]
    private Text mDownloadText;
    [SerializeField]
    private Text mDownloadingInfoText;
    [Space(10), Header("Vertical")]
    [SerializeField]
    private Image mDownloadImageV;
    [SerializeField]
    private Text mDownloadTextV;
    [SerializeField]
    private Text mDownloadingInfoTextV;
    /// <summary>
    /// 当前游戏索引
    /// </summary>
    private int CurGameIndex = 0;
    /// <summary>
    /// 游戏数量
    /// </summary>
    private int GameCount = 2;
    /// <summary>
    /// 是否正在加载
    /// </summary>
    private bool IsLoading = false;

    /// <summary>
    /// Original size of each bar image, captured in Start before the first draw; a non-filled bar
    /// is drawn by scaling only the x of this size, so it has to be read while the bar is still at
    /// full width.
    /// </summary>
    Vector2 _progressSizeDeltaSRT = Vector2.zero;
    Vector2 _progressSizeDeltaSRTV = Vector2.zero;
    /// <summary>
    /// Per-bundle completion flag, cleared before each bundle starts and set by
    /// OnAssetBundleInitFinish on success or failure; LoadGameFromAssetBundle polls it every frame.
    /// </summary>
    bool IsOneLoad = false;
    DownLoadProgress DownloadProgress = null;

    /// <summary>
    /// Bundle names from the version file, in load order; its count is checked against GameCount
    /// before any loading starts.
    /// </summary>
    List<string> s_gameNameFormZipLst = null;
    /// <summary>
    /// Kept so StopLoadNow can stop the bundle-loading coroutine; the update download started in
    /// Start is not stored here.
    /// </summary>
    Coroutine mDownloadCoroutine = null;

    private void Start()
    {
        if (mDownloadImage != null)
            _progressSizeDeltaSRT = mDownloadImage.rectTransform.sizeDelta;
        if (mDownloadImageV != null)
            _progressSizeDeltaSRTV = mDownloadImageV.rectTransform.sizeDelta;
        Debug.Log("down load page ");
        // Draws 0% before either flow starts, using the sizes read just above.
        SetProgressBarValue(0);
        // Only one of the two flows runs: the new-version download either launches the installer
        // and quits or reports an error, and does not go on to the bundle loading below.
        if(LoginManager.GetInstance().IsNeedNewVerison)
            StartCoroutine(DoNewVersionDownload());
        else
        {
            // CurGameIndex starts at 1, so the progress of bundle n is offset by (n - 1) /
            // GameCount, which is 0 for the first; GameCount is replaced from the version file in
            // DoDownload.
            CurGameIndex = 1;
            GameCount = 0;
            GameRes.Init();
            mDownloadCoroutine = StartCoroutine(DoDownload());
        }
    }

    void OnDestroy()
    {
        mDownloadImage = null;
        mDownloadImageV = null;
        mDownloadText = null;
        mDownloadTextV = null;
    }


    /// <summary>
    /// Reads the version file named after LoginManager.version from streaming assets, builds the
    /// bundle list and loads each bundle in turn; every failure goes through StopLoadNow.
    /// </summary>
    IEnumerator DoDownload()
    {
        if (mDownloadingInfoText != null)
            mDownloadingInfoText.text = "UNPACKING...";
        if (mDownloadingInfoTextV != null)
            mDownloadingInfoTextV.text = "UNPACKING...";
        string path = 
            Application.streamingAssetsPath +
            "/Android/" + "version_" + LoginManager.version + ".a";
        Debug.Log("路径：" + path);
        // On Android, streaming assets are packed inside the app package, so the version file is
        // read through WWW rather than file IO.
        using (WWW ww = new WWW(path))
        {
            yield return ww;
            if (string.IsNullOrEmpty(ww.error))
            {
                // Fields are separated by '$': field 0 is the bundle count and the rest are names,
                // so "2$ui$map" gives GameCount 2 and the names ui and map.
                string[] strs = ww.text.Split('$');
                if (strs == null || strs.Length == 0)
                {
                    Debug.LogError("Have no value in version file");
                    StopLoadNow();
                }
                if (string.IsNullOrEmpty(strs[0]))
                {
                    Debug.Log("have no data!");
                    StopLoadNow();
                    yield break;
                }

                // A non-numeric count such as "x$ui" stops the load here; TryParse leaves
                // GameCount at 0 when it fails.
                if (!int.TryParse(strs[0], out GameCount))
                {
                    Debug.Log("Invalid data");
                    StopLoadNow();
                    yield break;
                }
                Debug.Log("data count is "+GameCount);
                if (GameCount == 0)
                {
                    StopLoadNow();
                    yield break;
                }
                else
                {
                    s_gameNameFormZipLst = new List<string>();
                    // Empty fields are skipped, so a trailing '$' or a doubled "$$" adds no name.
                    for (int i = 1; i < strs.Length; i++)
                    {
                        if (!string.IsNullOrEmpty(strs[i]))
                        {
                            s_gameNameFormZipLst.Add(strs[i]);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("Down load error:file is null");
                Debug.Log(ww.error);
                StopLoadNow();
                yield break;
            }
        }
        // Count and names must agree: "2$ui" parses one name against a count of 2 and stops
        // without loading anything.
        if (s_gameNameFormZipLst == null
            || s_gameNameFormZipLst.Count == 0
            || s_gameNameFormZipLst.Count != GameCount)
        {
            StopLoadNow();
            yield break;
        }
        string streamPath = Application.streamingAssetsPath;
        // Yielding each nested coroutine loads bundles strictly one after another; the next one
        // starts only after the previous one's init callback has fired.
        for (int i = 0; i < s_gameNameFormZipLst.Count; i++)
            yield return LoadGameFromAssetBundle(s_gameNameFormZipLst[i], streamPath);
    }

    /// <summary>
    /// Starts one bundle through AssetBundleManager, passing the streaming assets path for both
    /// path arguments along with this component's two callbacks, then waits frame by frame until
    /// IsOneLoad is set.
    /// </summary>
    IEnumerator LoadGameFromAssetBundle(string gameName, string streamPath)
    {
        Debug.Log(" 加载 "+gameName);
        //此处加载数据，可能会失败
        IsOneLoad = false;
        // IsOneLoad is cleared before this call, so a callback that fires inside
        // InitlizeAssetBundle itself still ends the wait below.
        AssetBundleManager.InitlizeAssetBundle(gameName,
                                               streamPath, 
                                               streamPath, 
                                               OnAssetBundleInitFinish, 
                                               OnAssetBundleProgress);
        while (!IsOneLoad)
        {
            yield return null;
        }
    }

    /// <summary>
    /// 游戏数据加载完成Bundle
    /// </summary>
    /// <param name="bOK"></param>
    internal void OnAssetBundleInitFinish(bool bOK, string strErrMsg)
    {
        Debug.Log("game load finish : " + bOK);
        IsOneLoad = true;
        if (bOK)
        {
            // Success advances the index: with GameCount 2 it goes from 1 to 2 after the first
            // bundle and from 2 to 3 after the second, and only 3 > 2 starts the end sequence.
            ++CurGameIndex;
            Debug.Log("CurGameIndex is "+ CurGameIndex);
            if (CurGameIndex > GameCount)
            {
                DownloadProgress = null;
                StartCoroutine(OnGameLoadEnd());
            }
            else
            {
                //设置进度条
                if (null != DownloadProgress)
                    DownloadProgress.fProgress = 1;
            }
        }
        else
        {
            // One failed bundle stops the whole load rather than skipping to the next name.
            Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);
            StopLoadNow();
        }
    }

    /// <summary>
    /// Common exit for every failure: stops the loader coroutine and AssetBundleManager, then runs
    /// the same OnGameLoadEnd as a success, so the page moves on to the login state in both cases.
    /// </summary>
    void StopLoadNow()
    {
        IsLoading = false;
        if (mDownloadCoroutine != null)
            StopCoroutine(mDownloadCoroutine);
        AssetBundleManager.StopLoad();
        StartCoroutine(OnGameLoadEnd());
    }

    /// <summary>
    /// 游戏数据加载进度回调
    /// </summary>
    /// <param name="process"></param>
    internal void OnAssetBundleProgress(float process)
    {
        // Logging only on every 30th frame keeps per-frame progress callbacks from flooding the
        // log.
        if(Time.frameCount % 30 == 0)
            Debug.Log("process is " + process);
        // Maps one bundle's 0..1 progress onto the whole run: with GameCount 2 and CurGameIndex 2,
        // a bundle at 0.5 gives 0.5 / 2 + 1 / 2 = 0.75.
        process = process * 1.0f / GameCount +
            (CurGameIndex - 1f) / GameCount;
        if (Time.frameCount % 30 == 0)
            Debug.Log("process with calc is " + process + 
                " "+GameCount+" "+CurGameIndex);
        //设置进度条
        SetProgressBarValue(process);
    }

    /// <summary>
    /// 游戏数据加载完成
    /// </summary>
    IEnumerator OnGameLoadEnd()
    {
        Debug.Log("进入结束处理");
        // Draws 100% after a 0.1 s wait, then notifies Boot, waits another 0.5 s and switches the
        // state machine to CStateLogin.
        yield return new WaitForSeconds(0.1f);
        SetProgressBarValue(1);

        IsLoading = false;
        //通知 继续处理
        Boot.GetInstance().LoadAssetBundle();

        yield return new WaitForSeconds(0.5f);

        com.CalriTia.StateMachine.CStateMachine.ChangeState("CStateLogin", false);
    }
    /// <summary>
    /// Downloads the new package from LoginManager's UpdateURL while drawing its progress, saves it
    /// as newVersion.apk under persistentDataPath and hands it to DownLoadSuccessCallback; errors
    /// open a message box instead.
    /// </summary>
    IEnumerator DoNewVersionDownload()
    {
        if(mDownloadingInfoText)
            mDownloadingInfoText.text = "DOWNLOADING...";
        if (mDownloadingInfoTextV)
            mDownloadingInfoTextV.text = "DOWNLOADING...";
        string localPath = Application.persistentDataPath + "/newVersion.apk";
        string httpPtah = LoginManager.GetInstance().UpdateURL;
        using (WWW down = new WWW(httpPtah))
        {
            string error = string.Empty;
            // Time of the last frame with network reachability; it stays 0 until one is seen, so
            // with no network from the start the 30-second limit counts from app start.
            float lastDownTime = 0.0f;
            while (!down.isDone)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    // Gives up only after 30 s in a row without reachability, because every
                    // reachable frame resets lastDownTime; shorter drops just pause the progress
                    // bar.
                    if (Time.realtimeSinceStartup - lastDownTime >= 30)
                    {
                        yield return -1;
                        error = "no network";
                        break;
                    }
                    yield return null;
                }
                else
                {
                    SetProgressBarValue(down.progress);
                    lastDownTime = Time.realtimeSinceStartup;
                    yield return null;
                }
            }
            // The file is saved only when both WWW and the local no-network check report no error.
            if (string.IsNullOrEmpty(down.error)&& string.IsNullOrEmpty(error))
            {
                try
                {
                    if (File.Exists(localPath)) //如果存在apk
                    {
                        File.Delete(localPath);
                    }
                    File.WriteAllBytes(localPath, down.bytes);
                    DownLoadSuccessCallback();
                }
                catch (Exception e)
                {
                    // A failure while saving offers only OK, which quits the app.
                    GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                    if (msgBox)
                    {
                        UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                        page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "DOWNLOAD", "Download Error.",
                            (enBoxType eType) =>
                            {
                                Application.Quit();
                            }
                        );
                    }
                }
            }
            else
            {
                // A network or HTTP error offers OK and cancel, which DownLoadErrorCallback
                // handles.
                GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
                if (msgBox)
                {
                    UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                    page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK_CACNEL, "DOWNLOAD", "Download Error.Do you want re-download this apk?",
                        DownLoadErrorCallback
                    );
                }
            }
        }
    }

    /// <summary>
    /// 下载出错回调
    /// </summary>
    private void DownLoadErrorCallback(enBoxType eType)
    {
        // Closes the box before acting: OK restarts the download from the beginning, CANCEL quits,
        // and any other button leaves the page with no download running.
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        switch (eType)
        {
            case enBoxType.OK:
                StartCoroutine(DoNewVersionDownload());
                break;
            case enBoxType.CANCEL:
                Application.Quit();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Opens the saved package in the Android installer through JNI calls and quits the app; any
    /// Java-side failure shows the exception message in a box whose OK also quits.
    /// </summary>
    private void DownLoadSuccessCallback()
    {
        string localPath = Application.persistentDataPath + "/newVersion.apk";
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = curActivity.Call<AndroidJavaObject>("getApplicationContext");
            string packageName = context.Call<string>("getPackageName");
            string authority = packageName + ".fileprovider";
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            string ACTION_VIEW = intentClass.GetStatic<string>("ACTION_VIEW");
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", ACTION_VIEW);
            int FLAG_ACTIVITY_NEW_TASK = intentClass.GetStatic<int>("FLAG_ACTIVITY_NEW_TASK");
            int FLAG_GRANT_READ_URI_PERMISSION = intentClass.GetStatic<int>("FLAG_GRANT_READ_URI_PERMISSION");
            AndroidJavaObject fileObj = new AndroidJavaObject("java.io.File", localPath);
            AndroidJavaObject urlObj = null;
            AndroidJavaClass buildVersionClass = new AndroidJavaClass("android.os.Build$VERSION");
            int sdkValue = buildVersionClass.GetStatic<int>("SDK_INT");
            Debug.Log("sdk value is "+ sdkValue);
            if (sdkValue >= 24)
            {
                AndroidJavaClass FileProviderClass = new AndroidJavaClass("android.support.v4.content.FileProvider");
                urlObj = FileProviderClass.CallStatic<AndroidJavaObject>("getUriForFile", context, authority, fileObj);
                intent.Call<AndroidJavaObject>("setDataAndType", urlObj, "application/vnd.android.package-archive");
                intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
                intent.Call<AndroidJavaObject>("addFlags", FLAG_GRANT_READ_URI_PERMISSION);
                Debug.Log("运行的大于24");
            }
            else
            {
                // Below 24 a plain file URI is allowed, and the intent addresses the package
                // installer activity by class name.
                AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
                urlObj = uriClass.CallStatic<AndroidJavaObject>("fromFile", fileObj);
                intent.Call<AndroidJavaObject>("setDataAndType", urlObj, "application/vnd.android.package-archive");
                intent.Call<AndroidJavaObject>("addFlags", FLAG_ACTIVITY_NEW_TASK);
                intent.Call<AndroidJavaObject>("setClassName", "com.android.packageinstaller",
                    "com.android.packageinstaller.PackageInstallerActivity");
                intent.Call<AndroidJavaObject>("setDataAndType", urlObj, "application/vnd.android.package-archive");
                Debug.Log("运行的小于24");
            }
            context.Call("startActivity", intent);
            Application.Quit();
        }
        catch (System.Exception e)
        {
            GameObject msgBox = UGUITools.Push(UGUITools.S_MESSAGEBOX, false);
            if (msgBox)
            {
                UIMessageBoxPage page = msgBox.GetComponent<UIMessageBoxPage>();
                page.OpenMessageBox(enMessageBoxType.enMessageBoxType_OK, "DOWNLOAD ERROR", e.Message,
                    (enBoxType eType) =>
                    {
                        Application.Quit();
                    }
                );
            }
        }
    }
    /// <summary>
    /// Expects progress in 0..1 and does not clamp it. Filled images use fillAmount, and any other
    /// type is resized to that fraction of the width saved in Start, e.g. 0.25 of a 400-wide bar
    /// gives 100. The percent is truncated, so 0.999 shows 99%.
    /// </summary>
    private void SetProgressBarValue(float progress)
    {
        if (mDownloadImage != null)
        {
            if (mDownloadImage.type == Image.Type.Filled)
            {
                mDownloadImage.fillAmount = progress;
            }
            else
            {
                mDownloadImage.rectTransform.sizeDelta = new Vector2(_progressSizeDeltaSRT.x * progress, _progressSizeDeltaSRT.y);
            }
        }
            
        if(mDownloadImageV != null)
        {
            if (mDownloadImageV.type == Image.Type.Filled)
            {
                mDownloadImageV.fillAmount = progress;
            }
            else
            {
                mDownloadImageV.rectTransform.sizeDelta = new Vector2(_progressSizeDeltaSRTV.x * progress, _progressSizeDeltaSRTV.y);
            }
        }
           
        if (mDownloadText!=null)
            mDownloadText.text = (int)(progress * 100) + "%";
        if (mDownloadTextV != null)
            mDownloadTextV.text = (int)(progress * 100) + "%";
    }
}
