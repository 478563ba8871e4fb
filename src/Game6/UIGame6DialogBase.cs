/*
 * Base for Game6 dialogs that turns the dialog's child named "Root" to match the table orientation
 * from UIGame6PositionChange: 0 degrees when the position type is 0 and 90 otherwise. On Start it
 * snaps to that angle and subscribes to onWhirlEvent, and each later event animates the turn over
 * DotweenTime. Only one rotation tween is tracked; starting a new one or destroying the dialog
 * kills the previous one and completes it.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;
using UnityEngine.Events;

namespace Game6
{
    //UI基类 => 包含自身旋转挂载
    //暂时先同时进行多次旋转会有bug
    public class UIGame6DialogBase : MonoBehaviour
    {
        protected void Start()
        {
            WhirlRoot(false);

            LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += () =>
            {
                WhirlRoot(true);
            };
        }

        protected void OnDestroy()
        {
            StopTween();
        }
        
        protected void WhirlRoot(bool isPlayTween)
        {
            StopTween();

            // Unity's overloaded null check is false once this component is destroyed, so a whirl
            // event that reaches a destroyed dialog does nothing.
            if(this != null)
            {
                GameObject rootObj = transform.Find("Root").gameObject;

                float angle = ((int)LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType) == 0 ? 0 : 90;

                if (!isPlayTween)
                {
                    rootObj.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, angle);
                }
                else
                {
                    mRotateTweenBase = rootObj.transform.DOLocalRotate(new Vector3(0, 0, angle), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime);
                }
            }
        }

        Tween mRotateTweenBase = null;
        
        //tween
        void StopTween()
        {
            if (mRotateTweenBase != null)
            {
                mRotateTweenBase.Kill(true);
                mRotateTweenBase = null;
            }
        }
    }
}
