/// <summary>
/// 功能 ：  数字界面的单个事件组件
/// </summary>
using UnityEngine;
/// <summary>
/// Has no behaviour: Start and Update are empty.
/// </summary>
public class UIGame40KeysItem : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }
}
