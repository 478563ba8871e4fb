/*
 * Drives the download state of one game item through three states: already downloaded, needs
 * download and downloading. Init must run first: it resolves the game from the Inspector or the
 * object's name, then sets the starting state from the local game list and any running download.
 * TryDownload starts a download through AssetBundleManager and registers this item's finish and
 * progress callbacks under the game's name string. Progress moves the item into the downloading
 * state and feeds both the item's own bar and the shared UIDoItemDownPageScp page. Finish moves
 * the item to downloaded or back to needs download, and OnDestroy removes the callbacks.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

//UI下载组件件,外界借口不多直接查看
sealed class UIDoItemDownScp : MonoBehaviour
{
    /// <summary>
    /// CheckDownload and TryDownload treat both NeedDownload and StartDownload as not yet usable.
    /// </summary>
    enum enItemStatus
    {
        HavenDownload = 0,

        NeedDownload,

        StartDownload,
    }

    /// <summary>
    /// Its ToString is the key for every AssetBundleManager call, so register and remove must see
    /// the same value.
    /// </summary>
    [SerializeField] private GameConfig.enGameName m_EnGameName;
    [SerializeField] private GameObject m_DownloadUIRootGo = null;
    [SerializeField] private GameObject m_DownloadNeedRootGo = null;
    [SerializeField] private GameObject m_DownLoadingRootGo = null;
    [SerializeField] private Image m_DownloadProgressImg = null;
    [SerializeField] private Text m_DownloadProgressText = null;
    [SerializeField] private ParticleSystem m_ItemDefaultPS = null;
    /// <summary>
    /// Init sets this back to NeedDownload whatever the Inspector holds.
    /// </summary>
    [SerializeField] private enItemStatus _enCurItemStatus = enItemStatus.NeedDownload;
    private Action _tryDownloadCallback;
    /// <summary>
    /// Set only when this item started the download, so that items which merely synced progress do
    /// not show the failure tip.
    /// </summary>
    private bool _bIsDownloadInitiator;  //true表示从此物体开始下载

    internal void Init()
    {
        _enCurItemStatus = enItemStatus.NeedDownload;
        // Only an unset game is worked out from the object's name.
        if (default(GameConfig.enGameName) == m_EnGameName)
        {
            int gameNum = 1019;
            // TryParse writes 0 when parsing fails, so the 1019 start value is not kept. Since
            // m_EnGameName is the default here (0 when cast), "1005" gives game 1005, while "abc",
            // "0" or "1019" give End.
            int.TryParse(gameObject.name, out gameNum);
            if ((int)m_EnGameName < gameNum && gameNum < 1019)
            {
                m_EnGameName = (GameConfig.enGameName)gameNum;
            }
            else
            {
                m_EnGameName = GameConfig.enGameName.End;
            }
        }

        // End means no game was resolved: the UI is hidden, the page is closed and the error is
        // logged, and the status is still applied as NeedDownload.
        if (GameConfig.enGameName.End == m_EnGameName)
        {
            if (null != m_DownloadUIRootGo)
                m_DownloadUIRootGo.SetActive(false);

            //隐藏界面
            UIDoItemDownPageScp.Close();
            Debug.LogError("Init download item error. Item name is " + gameObject.name);
            SetItemStatus(_enCurItemStatus);
            return;
        }

        //先判断是否本地已经下载
        if (CheckLocalHave())
        {
            _enCurItemStatus = enItemStatus.HavenDownload;
        }

        //查询有无下载进度，如果有进度就更新，如果没进度算了，这个检测需要放在CheckLocalHave检测之后
        if (TrySyncDownloadProgress())
        {
            _enCurItemStatus = enItemStatus.StartDownload;
        }

        //设置Item初始化状态
        SetItemStatus(_enCurItemStatus);
    }


    private void OnDestroy()
    {
        // Removes the callbacks added by HaveDownLoadProgress or InitlizeAssetBundle; the key
        // string must match the one used there.
        AssetBundleManager.RemoveEvent(m_EnGameName.ToString(), OnAssetBundleFinish, OnAssetBundleProgress);
    }

    private bool CheckLocalHave()
    {
        foreach (string gameName in LMMonoSingleton<GameManager>.GetInstance().LocalGameList)
        {
            // Matches the GameObject name, not m_EnGameName, so an item whose name differs from
            // the listed entry counts as not downloaded.
            if (gameName.Equals(gameObject.name))
                return true;
        }

        return false;
    }

    private void OnAssetBundleProgress(float progress)
    {
        // The first progress event switches the state once; SetItemStatus resets the bar to 0, and
        // the next line sets the real value.
        if (enItemStatus.StartDownload != _enCurItemStatus)
            SetItemStatus(enItemStatus.StartDownload);

        SetDownloadingProgressShow(progress);

    }

    private void OnAssetBundleFinish(bool bOK, string strErrMsg)
    {
        if (bOK)
        {
            SetItemStatus(enItemStatus.HavenDownload);
            // Refreshing the cache lets later CheckLocalHave calls find the game.
            LMMonoSingleton<GameManager>.GetInstance().RefreshLoaclGameListCache();
        }
        else
        {
            SetItemStatus(enItemStatus.NeedDownload);
            // Dropping the failed download lets a later TryDownload start a fresh one.
            AssetBundleManager.DeleteDownload(m_EnGameName.ToString());
            if (_bIsDownloadInitiator)
            {
                Debug.Log("OnAssetBundleInitFinish Failed : " + strErrMsg);
                if (!string.IsNullOrEmpty(strErrMsg))
                {
                    UITipsPage goTisp = UGUITools.Push(UGUITools.S_TIPSPAGE, false).GetComponent<UITipsPage>();
                    goTisp.OpenTipsPage("Sorry. Game download failed. Please try again.", 3f);
                }
            }
        }
    }

    internal void SetDownloadOver()
    {
        SetItemStatus(enItemStatus.HavenDownload);
    }

    //设置并刷新Item状态
    private void SetItemStatus(enItemStatus status)
    {
        // Each call first hides the download root and replays the particle; the two not-downloaded
        // branches then hide the particle, so it stays on only for HavenDownload.
        if (null != m_DownloadUIRootGo)
            m_DownloadUIRootGo.SetActive(false);

        if (null != m_ItemDefaultPS)
        {
            m_ItemDefaultPS.gameObject.SetActive(true);
            m_ItemDefaultPS.Play();
        }

        if (enItemStatus.HavenDownload == status)
        {
            UIDoItemDownPageScp.Close();
        }
        else if (enItemStatus.NeedDownload == status)
        {
            UIDoItemDownPageScp.Close();
            if (null != m_DownloadNeedRootGo)
                m_DownloadNeedRootGo.SetActive(true);
            if (null != m_DownLoadingRootGo)
                m_DownLoadingRootGo.SetActive(false);
            if (null != m_ItemDefaultPS)
                m_ItemDefaultPS.gameObject.SetActive(false);
        }
        else if (enItemStatus.StartDownload == status)
        {
            if (null != m_DownloadNeedRootGo)
                m_DownloadNeedRootGo.SetActive(false);
            if (null != m_DownLoadingRootGo)
                m_DownLoadingRootGo.SetActive(true);
            // Resetting to 0 also goes to SetProcess, which opens the shared page.
            SetDownloadingProgressShow(0);
            if (null != m_ItemDefaultPS)
                m_ItemDefaultPS.gameObject.SetActive(false);
        }

        _enCurItemStatus = status;
    }

    /// <summary>
    /// Same three states as SetItemStatus, but it activates the download root for NeedDownload and
    /// StartDownload instead of hiding it.
    /// </summary>
    private void SetItemStatus_Old(enItemStatus status)
    {
        //隐藏整个下载UI区域
        if (enItemStatus.HavenDownload == status)
        {
            if (null != m_DownloadUIRootGo)
                m_DownloadUIRootGo.SetActive(false);

            //隐藏显示界面
            UIDoItemDownPageScp.Close();

            //显示默认粒子
            if (null != m_ItemDefaultPS)
            {
                m_ItemDefaultPS.gameObject.SetActive(true);
                m_ItemDefaultPS.Play();
            }
        }
        //显示下载信息
        else if (enItemStatus.NeedDownload == status)
        {
            if (null != m_DownloadUIRootGo)
                m_DownloadUIRootGo.SetActive(true);

            //隐藏显示界面
            UIDoItemDownPageScp.Close();

            if (null != m_DownloadNeedRootGo)
                m_DownloadNeedRootGo.SetActive(true);
            if (null != m_DownLoadingRootGo)
                m_DownLoadingRootGo.SetActive(false);

            //停掉粒子
            if (null != m_ItemDefaultPS)
                m_ItemDefaultPS.gameObject.SetActive(false);
        }
        else if (enItemStatus.StartDownload == status)
        {
            if (null != m_DownloadUIRootGo)
                m_DownloadUIRootGo.SetActive(true);
            if (null != m_DownloadNeedRootGo)
                m_DownloadNeedRootGo.SetActive(false);
            if (null != m_DownLoadingRootGo)
                m_DownLoadingRootGo.SetActive(true);
            SetDownloadingProgressShow(0);

            //停掉粒子
            if (null != m_ItemDefaultPS)
                m_ItemDefaultPS.gameObject.SetActive(false);
        }

        _enCurItemStatus = status;
    }

    private void SetDownloadingProgressShow(float progress)
    {
        progress = Mathf.Clamp01(progress);
        if (null != m_DownloadProgressImg)
        {
            m_DownloadProgressImg.fillAmount = progress;
        }

        if (null != m_DownloadProgressText)
        {
            // CeilToInt rounds up, so 0.451 shows 46% here, while the shared page truncates it to
            // 45%.
            m_DownloadProgressText.text = Mathf.CeilToInt(progress * 100f) + "%";
        }

        // Every progress update from any item also goes to the shared page, opening it if it is
        // closed.
        UIDoItemDownPageScp.SetProcess(progress);
    }

    //检测该Item下载情况
    internal bool CheckDownload()
    {
        //已经下载
        if (enItemStatus.HavenDownload == _enCurItemStatus)
            return false;

        //触发下载
        if (enItemStatus.NeedDownload == _enCurItemStatus)
            return true;

        //正在下载
        if (enItemStatus.StartDownload == _enCurItemStatus)
            return true;

        return false;
    }

    /// <summary>
    /// Returns true when a download was started or is already running. callBack runs only on a
    /// fresh start, right after the download begins.
    /// </summary>
    internal bool TryDownload(string contentShowText, Action callBack)
    {
        //已经下载
        if (enItemStatus.HavenDownload == _enCurItemStatus)
            return false;

        //触发下载
        if (enItemStatus.NeedDownload == _enCurItemStatus)
        {
            _tryDownloadCallback = callBack;

            // Runs the confirm path directly as if OK had been pressed; that path still pops
            // S_MESSAGEBOX.
            DownloadMessageBoxCallback(enBoxType.OK);
            return true;
        }

        //正在下载
        if (enItemStatus.StartDownload == _enCurItemStatus)
            return true;

        return false;
    }

    //尝试同步下载进度
    internal bool TrySyncDownloadProgress()
    {
        // True only when a download for this name is already in progress; the callbacks are then
        // attached to it.
        bool bHaveProgress = AssetBundleManager.HaveDownLoadProgress(m_EnGameName.ToString(),
            OnAssetBundleFinish, OnAssetBundleProgress);

        return bHaveProgress;
    }

    private void DownloadMessageBoxCallback(enBoxType eType)
    {
        UGUITools.Pop(UGUITools.S_MESSAGEBOX);
        if (enBoxType.OK == eType)
        {
            // The same DownloadURL is given for both URL arguments.
            AssetBundleManager.InitlizeAssetBundle(m_EnGameName.ToString(), LMMonoSingleton<LoginManager>.GetInstance().DownloadURL,
               LMMonoSingleton<LoginManager>.GetInstance().DownloadURL, OnAssetBundleFinish, OnAssetBundleProgress);

            SetItemStatus(enItemStatus.StartDownload);

            if (_tryDownloadCallback != null)
            {
                _tryDownloadCallback();
                // Cleared after use, so each TryDownload callback runs at most once.
                _tryDownloadCallback = null;
            }

            // Set after the callback, and never cleared in this class, so a later failure of this
            // item shows the tip.
            _bIsDownloadInitiator = true;
        }
    }
}
