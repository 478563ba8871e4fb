/*
 * Fills one result row for a winning hand. SetDisplay writes a card text into each slot from the
 * key card list, starts the optional particle effect, sets the optional flush image from the first
 * card, and then shows the row.
 */
using UnityEngine;
using ClientProto;
using TexaspokerProto;
using UnityEngine.UI;

public class UIGame4ResultItem : MonoBehaviour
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

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    public void SetDisplay(int[] keyCardList, int winNoticeType)
    {
        for (int i = 0; i < mPokerArray.Length; i++)
        {
            // If the list is shorter than the slot array, the extra slots keep their old text and
            // each one logs an error. Cards beyond the slot count are ignored.
            if (i < keyCardList.Length)
            {
                mPokerArray[i].text = UIGame4Config.GetPokerString(keyCardList[i]);
            }
            else
            {
                Debug.LogError("数据不一致 ！！！");
            }
        }

        if (mPaticObj != null)
        {
            mPaticObj.SetActive(true);

            ParticleSystem paticleComponent = mPaticObj.GetComponent<ParticleSystem>();
            if (paticleComponent != null)
            {
                paticleComponent.Play();
            }
        }

        if (mFlushImage != null)
        {
            // The first card is read here without a length check, so an empty list throws at this
            // point whenever a flush image is assigned.
            mFlushImage.sprite = UIGame4Config.GetPokerColor(keyCardList[0]);
        }

        this.gameObject.SetActive(true);
    }
}
