/*
 * Replaces table-scene sprites at Start when LoginManager reports IsShowStore as true. If the game
 * id is left empty in the inspector, it defaults to the active scene name. The sprite array that
 * Boot returns for that id is read by index: 0 background, 1 and 2 tables, 3 chair, 4 vertical
 * background. Each image is set only when both the image and its sprite are non-null. The array is
 * indexed without a length check, so it needs at least five entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public sealed class UISpecialChangeImgScp : MonoBehaviour
{
    [Header("horizontal")]
    [SerializeField]
    private Image m_ChangeBgImg;
    [SerializeField]
    private Image m_ChangeTable0Img;
    [SerializeField]
    private Image m_ChangeTable1Img;
    [SerializeField]
    private Image m_ChangeChairImg;
    [Header("Vertical")]
    [SerializeField]
    private Image m_ChangeBgImgV;

    [SerializeField]
    private string m_GameId = string.Empty;

    void Start()
    {
        if (string.IsNullOrEmpty(this.m_GameId))
        {
            this.m_GameId = SceneManager.GetActiveScene().name;
        }
        if (LMMonoSingleton<LoginManager>.GetInstance().IsShowStore == true)
        {
            this.ChangeHuanpiImgWhenInChips();
        }
    }

    private void ChangeHuanpiImgWhenInChips()
    {
        Sprite[] arr_spt = LMMonoSingleton<Boot>.GetInstance().GetSpecialHuanpiTable(this.m_GameId);
        if (m_ChangeBgImg!=null && arr_spt[0]!=null)
        {
            this.m_ChangeBgImg.sprite = arr_spt[0];
        }
        if (m_ChangeTable0Img != null && arr_spt[1] != null)
        {
            this.m_ChangeTable0Img.sprite = arr_spt[1];
        }
        if (m_ChangeTable1Img != null && arr_spt[2] != null)
        {
            this.m_ChangeTable1Img.sprite = arr_spt[2];
        }
        if (m_ChangeChairImg != null && arr_spt[3] != null)
        {
            this.m_ChangeChairImg.sprite = arr_spt[3];
        }
        //Vertical
        if (m_ChangeBgImgV != null && arr_spt[4] != null)
        {
            this.m_ChangeBgImgV.sprite = arr_spt[4];
        }
    }
}
