/*
 * Switches the UI between landscape and portrait layouts and remembers the choice in the
 * PlayerPrefs key "Screen", 1 for landscape and 2 for portrait. OnEnable restores the stored
 * choice, and SetWhirl locks orientation and autorotation to match and activates exactly one of
 * the two root objects.
 */
using UnityEngine;

public class UIWhirlSet : MonoBehaviour
{
    [SerializeField]
    private GameObject m_HorizontalGo = null;
    [SerializeField]
    private GameObject m_VerticalGo = null;

    Camera cam;

    void Start()
    {
        
    }

    void Update()
    {

    }

    protected void OnEnable()
    {
        cam = Camera.FindObjectOfType<Camera>();
        // Only a stored 2 means portrait; an unset key reads as 0 and falls to landscape.
        if (PlayerPrefs.GetInt("Screen") == 2)
        {
            SetWhirl(false);
        }
        else
        {
            SetWhirl(true);
        }
    }

    public void SetWhirl(bool horizatol)
    {
        // The roots are resolved first because the SetActive calls at the end need both of them.
        InitHV();
        if (horizatol)
        {
            Screen.orientation = ScreenOrientation.LandscapeLeft;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            PlayerPrefs.SetInt("Screen", 1);
        }
        else
        {
            Screen.orientation = ScreenOrientation.Portrait;
            Screen.autorotateToPortrait = true;
            Screen.autorotateToPortraitUpsideDown = true;
            Screen.autorotateToLandscapeLeft = false;
            Screen.autorotateToLandscapeRight = false;
            PlayerPrefs.SetInt("Screen", 2);
        }
        m_HorizontalGo.SetActive(horizatol);
        m_VerticalGo.SetActive(!horizatol);
    }

    void InitHV()
    {
        // Unassigned roots are looked up by child path, and whether a child named Canvas_H exists
        // decides which naming the hierarchy uses.
        if (transform.Find("Canvas_H") == null)
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("CanvasH/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("CanvasV/Root_V").gameObject;
            }
        }
        else
        {
            if (m_HorizontalGo == null)
            {
                m_HorizontalGo = transform.Find("Canvas_H/Root_H").gameObject;
            }
            if (m_VerticalGo == null)
            {
                m_VerticalGo = transform.Find("Canvas_H (1)/Root_V").gameObject;
            }
        }
    }
}
