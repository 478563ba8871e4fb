/*
 * MonoBehaviour whose Start and Update are empty, so it adds no behaviour.
 */
using UnityEngine;
using ClientProto;
using Object = UnityEngine.Object;

public class UIGame40SendBetTransD : MonoBehaviour
{

    void Start()
    {

    }
    void Update()
    {
    }
}
