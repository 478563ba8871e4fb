/*
 * Screen orientation, with explicit values: horizontal is 0, vertical is 1.
 */
using UnityEngine;

public enum enSceneStatus
{
    HorizontalScreen = 0,   // 横屏
    VerticalScreen = 1,     // 竖屏
}
