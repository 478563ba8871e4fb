using UnityEngine;

public class UIRotate : MonoBehaviour
{
    public Space rotateSpace;//用来设置随着世界旋转还是随着自身旋转.注释: Screen Space  Camera 选择用世界旋转 Screen Space - overlay 选择用自身旋转
    void Update()//匀速旋转
    {
        // Turns 1 degree per frame, so the speed follows the frame rate, e.g. 60 fps gives 60
        // degrees per second.
        transform.Rotate(new Vector3(0, 0, 1), rotateSpace);//每帧绕着上方向旋转1,这里的T是Transform组件,这个脚本添加的对象上的组件
       
    }
}
