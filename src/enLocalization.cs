using UnityEngine;

/// <summary>
/// 局部处理不存 词条文件的不规则处理文本
/// </summary>
public enum enLocalization
{
    /// <summary>
    /// Numbering starts at 1, so 0 is left free and never names a language.
    /// </summary>
    KEY_EN = 1,
    KEY_TH = 2,
    KEY_IN = 3,
}
