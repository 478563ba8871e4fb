using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads a game's bundle into persistentDataPath/AssetBundles/&lt;game&gt; and reports progress
/// (0 to 1) and the end to the callbacks handed in; later callers of the same game join the running
/// download. The bundle is fetched as &lt;address&gt;/&lt;game&gt; from the first address and, if that
/// fails, from the second. Bundles are engine assets that this build does not load, so no asset is
/// ever found in one.
/// </summary>
public static class AssetBundleManager
{
    public delegate void HandleFinishDelegate(bool bOK, string strErrMsg);
    public delegate void HandleProgressDelegate(float fProgress);

    private sealed class DownloadTask
    {
        public DownLoadProgress mProgress = new DownLoadProgress();
        public HandleFinishDelegate onFinish;
        public HandleProgressDelegate onProgress;
        public Coroutine mCoroutine;
    }

    /// <summary>
    /// Runs the download coroutines. When its object is destroyed the downloads stop with it.
    /// </summary>
    private sealed class DownloadRunner : MonoBehaviour
    {
        private void OnDestroy()
        {
            s_downloadDic.Clear();
        }
    }

    private static Dictionary<string, DownloadTask> s_downloadDic = new Dictionary<string, DownloadTask>();
    private static DownloadRunner s_runner;

    private static string BundleDir
    {
        get { return Path.Combine(Application.persistentDataPath, "AssetBundles"); }
    }

    /// <summary>
    /// Starts downloading strGameName's bundle, or joins the download already running for it.
    /// </summary>
    public static void InitlizeAssetBundle(string strGameName, string strURL, string strBackupURL,
        HandleFinishDelegate onFinish, HandleProgressDelegate onProgress)
    {
        if (HaveDownLoadProgress(strGameName, onFinish, onProgress))
        {
            return;
        }
        if (s_runner == null)
        {
            GameObject go = new GameObject("AssetBundleManager");
            Object.DontDestroyOnLoad(go);
            s_runner = go.AddComponent<DownloadRunner>();
        }
        DownloadTask task = new DownloadTask();
        task.onFinish = onFinish;
        task.onProgress = onProgress;
        s_downloadDic[strGameName] = task;
        task.mCoroutine = s_runner.StartCoroutine(DoDownload(strGameName, new string[] { strURL, strBackupURL }, task));
    }

    /// <summary>
    /// When strGameName is downloading, adds the callbacks to it and answers true.
    /// </summary>
    public static bool HaveDownLoadProgress(string strGameName, HandleFinishDelegate onFinish, HandleProgressDelegate onProgress)
    {
        DownloadTask task;
        if (!s_downloadDic.TryGetValue(strGameName, out task))
        {
            return false;
        }
        task.onFinish -= onFinish;
        task.onFinish += onFinish;
        task.onProgress -= onProgress;
        task.onProgress += onProgress;
        return true;
    }

    public static void RemoveEvent(string strGameName, HandleFinishDelegate onFinish, HandleProgressDelegate onProgress)
    {
        DownloadTask task;
        if (s_downloadDic.TryGetValue(strGameName, out task))
        {
            task.onFinish -= onFinish;
            task.onProgress -= onProgress;
        }
    }

    /// <summary>
    /// Stops strGameName's download without calling its callbacks.
    /// </summary>
    public static void DeleteDownload(string strGameName)
    {
        DownloadTask task;
        if (s_downloadDic.TryGetValue(strGameName, out task))
        {
            s_downloadDic.Remove(strGameName);
            StopTask(task);
        }
    }

    /// <summary>
    /// Stops every download without calling their callbacks.
    /// </summary>
    public static void StopLoad()
    {
        foreach (DownloadTask task in s_downloadDic.Values)
        {
            StopTask(task);
        }
        s_downloadDic.Clear();
    }

    /// <summary>
    /// The ids of the games whose bundle has been downloaded: a bundle saved under a
    /// GameConfig.enGameName name (as the lobby's tiles save them) counts for that name's id.
    /// </summary>
    public static string[] GetCurAllGameIndex()
    {
        if (!Directory.Exists(BundleDir))
        {
            return new string[0];
        }
        string[] files = Directory.GetFiles(BundleDir);
        for (int i = 0; i < files.Length; i++)
        {
            files[i] = Path.GetFileName(files[i]);
            if (System.Enum.IsDefined(typeof(GameConfig.enGameName), files[i]))
            {
                files[i] = ((int)System.Enum.Parse(typeof(GameConfig.enGameName), files[i])).ToString();
            }
        }
        return files;
    }

    /// <summary>
    /// The asset named strName of type resType in strGameName's loaded bundle; null, since no
    /// bundle is loaded.
    /// </summary>
    public static Object GetAssetObject(enResType resType, string strName, string strGameName)
    {
        return null;
    }

    /// <summary>
    /// Unloads the loaded bundles, of which there are none.
    /// </summary>
    public static void ClearAssetBundle()
    {
    }

    private static void StopTask(DownloadTask task)
    {
        if (task.mCoroutine != null && s_runner != null)
        {
            s_runner.StopCoroutine(task.mCoroutine);
        }
        if (task.mProgress.wDownload != null)
        {
            task.mProgress.wDownload.Dispose();
            task.mProgress.wDownload = null;
        }
    }

    private static IEnumerator DoDownload(string strGameName, string[] addresses, DownloadTask task)
    {
        string strError = "no download address";
        byte[] bytes = null;
        for (int i = 0; i < addresses.Length && bytes == null; i++)
        {
            if (string.IsNullOrEmpty(addresses[i]) || (i > 0 && addresses[i] == addresses[i - 1]))
            {
                continue;
            }
            WWW www = new WWW(addresses[i].TrimEnd('/') + "/" + strGameName);
            task.mProgress.wDownload = www;
            task.mProgress.bDownload = true;
            while (!www.isDone)
            {
                ReportProgress(task, www.progress);
                yield return null;
            }
            if (string.IsNullOrEmpty(www.error))
            {
                bytes = www.bytes;
            }
            else
            {
                strError = www.error;
            }
            www.Dispose();
            task.mProgress.wDownload = null;
        }
        if (bytes != null)
        {
            try
            {
                Directory.CreateDirectory(BundleDir);
                File.WriteAllBytes(Path.Combine(BundleDir, strGameName), bytes);
                strError = string.Empty;
            }
            catch (IOException e)
            {
                strError = e.Message;
            }
        }
        bool bOK = string.IsNullOrEmpty(strError);
        s_downloadDic.Remove(strGameName);
        task.mProgress.bDownload = false;
        task.mProgress.bDownloadFinsih = bOK;
        if (bOK)
        {
            ReportProgress(task, 1f);
        }
        if (task.onFinish != null)
        {
            task.onFinish(bOK, strError);
        }
    }

    private static void ReportProgress(DownloadTask task, float fProgress)
    {
        task.mProgress.fProgress = (decimal)fProgress;
        if (task.onProgress != null)
        {
            task.onProgress(fProgress);
        }
    }
}
