using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries no behaviour; Start and Update are empty.
/// </summary>
public class ImgTitleDataItem : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
