using UnityEngine;

public enum enResType
{
    /// <summary>
    /// Default 0 is treated the same as a texture. Later members take implicit values 1 to 5, so
    /// order matters.
    /// </summary>
    enResType_Default = 0,  // 默认为Texture2D
    enResType_Texture,      // Texture2D
    enResType_Bytes,        // Bytes
    enResType_Prefab,       // Prefab
    enResType_Sound,        // 音频，但文件后缀并没有什么具体意思了
    enResType_Scene,
}
