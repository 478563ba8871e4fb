/*
 * Holds a second download page with the same update flow as UIDownload (download the new package,
 * save it, launch the Android installer), plus standalone list, matrix, digit-string and array
 * routines that work only on their arguments and never touch the UI fields. Start saves each bar's
 * full width and draws a fixed 0.55 with the download label. SetProgressBarValue clamps to 0..1
 * and draws Sliced and Filled bars. It also writes a DOWNLOADING or LOADING label, which it merges
 * with the percent when one Text serves both. ListNode is the node type for the list routines.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System;

public class UIDownloadTest : MonoBehaviour
{
    [SerializeField]
    private Image mDownloadImage;
    [SerializeField]
    private Image mDownloadImageV;
    [SerializeField]
    private Text mDownloadText;
    [SerializeField]
    private Text mDownloadTextV;
    [SerializeField]
    private Text mDownloadingInfoText;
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
    /// 进度条长度
    /// </summary>
    float m_fProgressWidth = 0;
    /// <summary>
    /// Vertical counterpart of m_fProgressWidth; both hold only the x size, and the bar's height is
    /// read live each time it is drawn.
    /// </summary>
    float m_fProgressWidthV = 0;

    bool IsOneLoad = false;
    DownLoadProgress DownloadProgress = null;

    List<string> s_gameNameFormZipLst = null;

    private void Test()
    {
    }
    public int UniquePaths(int m, int n)
    {
        int result = 0;
        return result;
    }

    /// <summary>
    /// Walks a copy of the head reference to the end and logs every value on one line; an empty
    /// list logs just the prefix.
    /// </summary>
    public void DebugListNode(ListNode head)
    {
        string result = "value is : ";
        for (; head != null; head = head.next)
        {
            result += head.val + " ";
        }
        Debug.Log(result);
    }

    /// <summary>
    /// Rotates the list right by k places: counts the nodes, joins the tail to the head and cuts
    /// the ring after node count - k. Example: 1→2→3→4→5 with k = 2 has count 5, is cut after 3,
    /// and returns 4→5→1→2→3.
    /// </summary>
    public ListNode RotateRight(ListNode head, int k)
    {
        //边界检查
        if (head == null)
        {
            return null;
        }
        // A single node or k = 0 comes back unchanged; from here on the list has at least two
        // nodes, which the counting loop needs because it steps forward before it checks.
        if (head.next == null || k == 0)
        {
            return head;
        }
        // count starts at 1 for head and ends as the node count, with endNode left on the last
        // node.
        int count = 1;
        ListNode tmp = head;
        ListNode endNode = null;
        while (true)
        {
            ++count;
            tmp = tmp.next;
            if (tmp.next == null)
            {
                endNode = tmp;
                break;
            }
        }
        //处理k大于list的情况
        k = k % count;
        tmp = head;
        // tmp walks count - k - 1 steps from head to the node that becomes the new tail, e.g. 2
        // steps to node 3 in the example above.
        if (k != 0)
        {
            //往下数 倒数第一个node
            for (int i = 0; i < count - k - 1; ++i)
            {
                if (tmp.next == null)
                {
                    tmp = head;
                }
                else
                {
                    tmp = tmp.next;
                }
            }
            // Order matters: the old tail is linked to the old head first, and the new head is
            // read from tmp.next before tmp.next is cleared, which turns the ring back into a
            // list.
            endNode.next = head;
            head = tmp.next;
            tmp.next = null;
        }
        return head;
    }

    /// <summary>
    /// Logs "null" for a null list, otherwise all values on one line.
    /// </summary>
    private void DebugLogLst(IList<int> lst)
    {
        if (lst == null)
        {
            Debug.Log("null");
            return;
        }
        string result = "val is : ";
        for (int i = 0; i < lst.Count; ++i)
        {
            result += lst[i] + " ";
        }
        Debug.Log(result);
    }

    /// <summary>
    /// Reads the matrix clockwise ring by ring: top row left to right, right column down, bottom
    /// row right to left, left column up, then one ring inward. Example: [[1,2,3],[4,5,6],[7,8,9]]
    /// gives 1,2,3,6,9,8,7,4, then 5 from the second ring.
    /// </summary>
    public IList<int> SpiralOrder(int[][] matrix)
    {
        // A null matrix or one with zero rows gives an empty array; every row is taken to be as
        // long as the first.
        if(matrix == null || matrix.Length == 0)
        {
            return new int[0];
        }
        int rowLength = matrix.Length;
        int columnLength = matrix[0].Length;
        int ringCount = rowLength / 2;
        int[] result = new int[columnLength * rowLength];
        // contactValueIndex is the ring depth, pulling all four edges in by one on each pass.
        int contactValueIndex = 0;
        int index = 0;
        // The index bound in every inner loop ends the walk as soon as all cells are filled, so a
        // lone middle row or column is not read back: a 1×3 matrix stops after its top row.
        while(index < result.Length)
        {
            //左->右
            for (int i = contactValueIndex; i < columnLength - contactValueIndex && index < result.Length; ++i)
            {
                result[index++] = matrix[contactValueIndex][i];
            }
            //上->下
            for (int i = contactValueIndex + 1; i < rowLength - contactValueIndex && index < result.Length; ++i)
            {
                result[index++] = matrix[i][columnLength - contactValueIndex - 1];
            }
            //右->左
            for (int i = columnLength - contactValueIndex - 2; i >= contactValueIndex && index < result.Length; --i)
            {
                result[index++] = matrix[rowLength - contactValueIndex - 1][i];
            }
            // 下->上
            for (int i = rowLength - contactValueIndex - 2; i >= contactValueIndex + 1 && index < result.Length; --i)
            {
                result[index++] = matrix[i][contactValueIndex];
            }
            ++contactValueIndex;
        }
        return result;
    }

    /// <summary>
    /// Multiplies two decimal digit strings by long multiplication into a digit array, then drops
    /// leading zeros. Example: for "12" × "34", the 4 row writes 8 and 4; the 3 row adds 6 to that
    /// 4, making 10, and carries 1 into the next cell, so the result reads 408.
    /// </summary>
    public string Multiply(string num1, string num2)
    {
        // A null or empty operand gives an empty string rather than "0".
        if (string.IsNullOrEmpty(num1) || string.IsNullOrEmpty(num2))
        {
            return string.Empty;
        }
        // Swapped so the inner loop runs over the longer number.
        if (num1.Length < num2.Length)
        {
            string tmpStr = num1;
            num1 = num2;
            num2 = tmpStr;
        }
        // An m-digit by n-digit product has at most m + n digits; digit i of num2 times digit j of
        // num1 lands in cell i + j + 1, counting from the left.
        int[] tmpLst = new int[num2.Length + num1.Length];
        int carry = 0;
        int moveBit = 0;
        for (int i = num2.Length - 1; i > -1; --i)
        {
            int value = num2[i] - '0';
            carry = 0;
            for (int j = num1.Length - 1; j > -1; --j)
            {
                moveBit = (num1[j] - '0') * value + carry;
                carry = moveBit / 10;
                moveBit = moveBit % 10;
                // The product digit is added to whatever earlier rows left in that cell, and a sum
                // over 9 moves its tens into carry for the next cell to the left.
                tmpLst[j + i + 1] = tmpLst[j + i + 1] + moveBit;
                if (tmpLst[j + i + 1] > 9)
                {
                    carry = carry + tmpLst[j + i + 1] / 10;
                    tmpLst[j + i + 1] = tmpLst[j + i + 1] % 10;
                }
            }
            // A row's leftover carry goes to cell i, just left of that row's last written cell i +
            // 1.
            if (carry != 0)
            {
                tmpLst[i] += carry;
            }
        }
        string reulst = string.Empty;
        for (int i = 0; i < tmpLst.Length; ++i)
        {
            // Leading zero cells are skipped but the last cell is always kept, so "0" × "5" gives
            // "0", not an empty string.
            if (tmpLst[i] == 0 && reulst == string.Empty && i + 1 != tmpLst.Length)
            {
                continue;
            }
            reulst += tmpLst[i].ToString();
        }
        return reulst;

    }

    /// <summary>
    /// Linear lookup through Array.IndexOf, giving the first index of target or -1; null also gives
    /// -1.
    /// </summary>
    public int Search2(int[] nums, int target)
    {
        if (nums == null)
        {
            return -1;
        }
        return Array.IndexOf(nums, target);
    }

    /// <summary>
    /// Scans from the front when target is at least nums[0], stopping at the first larger element.
    /// Otherwise it scans from the back when target is at most the last element, stopping at the
    /// first smaller one, and anything in between gives -1. Example: in [4,5,6,7,0,1,2], target 0
    /// scans back over 2 and 1 and returns 4, while target 3 is below 4 and above 2, so it gives
    /// -1.
    /// </summary>
    public int Search(int[] nums, int target)
    {
        if (nums == null || nums.Length == 0)
        {
            return -1;
        }
        if (target >= nums[0])
        {
            for (int i = 0; i < nums.Length; ++i)
            {
                if (target > nums[i])
                {
                    continue;
                }
                else if (target == nums[i])
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
        }
        else if (target <= nums[nums.Length - 1])
        {
            for (int i = nums.Length - 1; i >= 0; --i)
            {
                if (target < nums[i])
                {
                    continue;
                }
                else if (target == nums[i])
                {
                    return i;
                }
                else
                {
                    return -1;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Returns the largest single element through a running Math.Max; null gives 0 and a single
    /// element is returned at once.
    /// </summary>
    public int MaxSubArray3(int[] nums)
    {
        if (nums == null)
        {
            return 0;
        }
        if (nums.Length == 1)
        {
            return nums[0];
        }
        int tmp = nums[0];
        for (int i = 0; i < nums.Length; ++i)
        {
            tmp = Math.Max(tmp, nums[i]);
        }
        return tmp;
    }

    /// <summary>
    /// tmpMaxNum is the best sum of a run ending at i, either nums[i] alone or the previous run
    /// extended, and maxNum is the best seen so far. Example: [-2,1,-3,4,-1,2,1,-5,4] has the best
    /// run 4,-1,2,1 and gives 6.
    /// </summary>
    public int MaxSubArray2(int[] nums)
    {
        if (nums == null)
        {
            return 0;
        }
        // A single element is returned directly; the loop would give the same value.
        if (nums.Length == 1)
        {
            return nums[0];
        }
        //init
        int maxNum = nums[0];
        int tmpMaxNum = nums[0];
        for (int i = 1; i < nums.Length; ++i)
        {
            //calc tmp
            tmpMaxNum = Math.Max(nums[i], tmpMaxNum + nums[i]);
            //calc max
            maxNum = Math.Max(maxNum, tmpMaxNum);
        }
        return maxNum;
    }

    /// <summary>
    /// Same recurrence as MaxSubArray2 without the single-element shortcut: with one element the
    /// loop does not run and nums[0] is returned.
    /// </summary>
    public int MaxSubArray(int[] nums)
    {
        if (nums == null)
        {
            return 0;
        }
        //init
        int maxNum = nums[0];
        int tmpMaxNum = nums[0];
        for (int i = 1; i < nums.Length; ++i)
        {
            //calc tmp
            tmpMaxNum = Math.Max(nums[i], tmpMaxNum + nums[i]);
            //calc max
            maxNum = Math.Max(maxNum, tmpMaxNum);
        }
        return maxNum;
    }

    /// <summary>
    /// Same recurrence again with no null check, so it needs a non-null array of at least one
    /// element. All-negative input such as [-3,-1] gives -1, because a run can restart at each
    /// element.
    /// </summary>
    public int MaxSubArrayGold(int[] nums)
    {
        //init
        int maxValue = nums[0];
        int tmpMaxValue = nums[0];
        for (int i = 1; i < nums.Length; ++i)
        {
            tmpMaxValue = Math.Max(tmpMaxValue + nums[i], nums[i]);
            maxValue = Math.Max(maxValue, tmpMaxValue);
        }
        return maxValue;
    }

    /// <summary>
    /// Singly linked node for RotateRight and DebugListNode; the constructor leaves next null.
    /// </summary>
    public class ListNode
    {
        public int val;
        public ListNode next;
        public ListNode(int x) { val = x; }
        ~ListNode()
        {
            next = null;
        }
    }

    /// <summary>
    /// Widths are read before the first draw because SetProgressBarValue scales Sliced bars from
    /// them; 0.55 is then drawn with the download label.
    /// </summary>
    void Start()
    {
        Debug.Log("down load page ");
        if (mDownloadImage != null)
            m_fProgressWidth = mDownloadImage.rectTransform.sizeDelta.x;
        if(mDownloadImageV != null)
            m_fProgressWidthV = mDownloadImageV.rectTransform.sizeDelta.x;
        SetProgressBarValue(0.55f,true);
        Test();
    }

    /// <summary>
    /// Clears all six widget references, the info texts included.
    /// </summary>
    void OnDestroy()
    {
        mDownloadImage = null;
        mDownloadImageV = null;
        mDownloadText = null;
        mDownloadTextV = null;
        mDownloadingInfoText = null;
        mDownloadingInfoTextV = null;
    }


    /// <summary>
    /// Same download, save and install sequence as UIDownload's DoNewVersionDownload, except that
    /// SetProgressBarValue writes the DOWNLOADING label on each reachable frame instead of it being
    /// set once at the start.
    /// </summary>
    IEnumerator DoNewVersionDownload()
    {
        string localPath = Application.persistentDataPath + "/newVersion.apk";
        string httpPtah = LoginManager.GetInstance().UpdateURL;
        using (WWW down = new WWW(httpPtah))
        {
            string error = string.Empty;
            // Reset on each reachable frame; it stays 0 if the network is never reachable, so the
            // limit then counts from app start.
            float lastDownTime = 0.0f;
            while (!down.isDone)
            {
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    // 30 s in a row without reachability ends the loop with a local error; shorter
                    // drops only pause the bar.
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
                    SetProgressBarValue(down.progress,true);
                    lastDownTime = Time.realtimeSinceStartup;
                    yield return null;
                }
            }
            // Saved only when both WWW and the local no-network check report no error.
            if (string.IsNullOrEmpty(down.error) && string.IsNullOrEmpty(error))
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
                    // A save failure offers only OK, which quits.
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
                // Network or HTTP errors let the player retry or quit through
                // DownLoadErrorCallback.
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
        // Closes the box first; OK restarts the download from zero, CANCEL quits, and other values
        // do nothing.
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
    /// Same JNI installer hand-off as UIDownload: builds an ACTION_VIEW intent for the saved
    /// package, starts it and quits, or shows the Java-side error in a box that quits on OK.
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
            Debug.Log("sdk value is " + sdkValue);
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
                // Older versions take a plain file URI and address the package installer activity
                // by class name.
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
    /// Clamps first, so an input of 1.2 draws a full bar and shows 100%.
    /// </summary>
    private void SetProgressBarValue(float progress, bool isDown)
    {
        progress = Mathf.Clamp01(progress);
        if (mDownloadImage != null)
        {
            // Only Sliced and Filled images change and other image types are left as drawn, unlike
            // UIDownload, which resizes every non-filled image.
            if (mDownloadImage.type == Image.Type.Sliced)
            {
                // Width is the saved full width times progress and height is kept from the current
                // size, e.g. 0.55 of 400 gives 220.
                mDownloadImage.rectTransform.sizeDelta = new Vector2(
               m_fProgressWidth * progress,
               mDownloadImage.rectTransform.sizeDelta.y);
            }
            else if (mDownloadImage.type == Image.Type.Filled)
            {
                mDownloadImage.fillAmount = progress;
            }
        }
            
        if(mDownloadImageV != null)
        {
            if(mDownloadImageV.type == Image.Type.Sliced)
            {
                mDownloadImageV.rectTransform.sizeDelta = new Vector2(
               m_fProgressWidthV * progress,
               mDownloadImageV.rectTransform.sizeDelta.y);
            }
            else if(mDownloadImageV.type == Image.Type.Filled)
            {
                mDownloadImageV.fillAmount = progress;
            }
        }
            
        // isDown only picks the label text; the bars are drawn the same way in both cases.
        string desc = isDown ? "DOWNLOADING... " : "LOADING... ";
        if (mDownloadText != null)
        {
            // When one Text serves as both percent and info text, label and percent go in
            // together, e.g. "DOWNLOADING... 55%", and the early return keeps the bare label below
            // from overwriting it.
            if(mDownloadingInfoText != null && mDownloadText == mDownloadingInfoText)
            {
                mDownloadText.text = desc + ((int)(progress * 100)).ToString() + "%";
                if (mDownloadTextV != null)
                    mDownloadTextV.text = desc + ((int)(progress * 100)).ToString() + "%";
                return;
            }
            else
            {
                mDownloadText.text = ((int)(progress * 100)).ToString() + "%";
                if (mDownloadTextV != null)
                    mDownloadTextV.text = ((int)(progress * 100)).ToString() + "%";
            }
        }
        // Otherwise the info texts get just the label, which also happens when no percent text is
        // assigned.
        if (mDownloadingInfoText != null)
        {
            mDownloadingInfoText.text = desc;
        }
        if (mDownloadingInfoTextV != null)
            mDownloadingInfoTextV.text = desc;
        
        
    }
}
