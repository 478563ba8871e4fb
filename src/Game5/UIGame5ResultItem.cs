/*
 * Shows a winning hand: one rank label per key card, a suit icon taken from the first card, and an
 * optional particle effect, then activates the item.
 */
using UnityEngine;
using UnityEngine.UI;
namespace Game5
{
    public class UIGame5ResultItem : MonoBehaviour
    {
        [SerializeField]
        private Text[] mPokerArray;
        [SerializeField]
        private Image mFlushImage;

        [SerializeField]
        private GameObject mPaticObj;
        void Start()
        {

        }
        private void OnDestroy()
        {
            mPokerArray = null;
            mFlushImage = null;
            mPaticObj = null;
        }
        private void OnEnable()
        {

        }
        private void OnDisable()
        {

        }
        public void SetDisplay(int[] keyCardList, int winNoticeType)
        {
            for (int i = 0; i < mPokerArray.Length; i++)
            {
                // Slots without a matching card log an error and keep their old text; cards beyond
                // the number of slots are ignored.
                if (i < keyCardList.Length)
                {
                    mPokerArray[i].text = UIGame5Config.GetPokerString(keyCardList[i]);
                }
                else
                {
                    Debug.LogError("数据不一致 ！！！");
                }
            }
            if (mPaticObj != null)
            {
                mPaticObj.SetActive(true);
                // The particle system is played only if the object carries one; otherwise the
                // object is just activated.
                ParticleSystem ps = mPaticObj.GetComponent<ParticleSystem>();
                if (ps != null)
                {
                    ps.Play();
                }
            }
            if (mFlushImage != null)
            {
                // Requires keyCardList to hold at least one card whenever mFlushImage is assigned.
                mFlushImage.sprite = UIGame5Config.GetPokerColor(keyCardList[0]);
            }
            gameObject.SetActive(true);
        }


    }
}
