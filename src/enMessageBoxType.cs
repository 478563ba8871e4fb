using UnityEngine;

public enum enMessageBoxType
{
    /// <summary>
    /// Each value selects which buttons the box shows, and 0 gives both confirm and cancel.
    /// </summary>
    enMessageBoxType_OK_CACNEL = 0, // 确定 取消
    enMessageBoxType_OK = 1,        // 确定
    enMessageBoxType_OK_NO_CLOSE = 2,        // 确定，不能关闭
    enMessageBoxType_READ_CLOSE = 3,        // 阅读并关闭
}
