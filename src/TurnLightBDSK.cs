using UnityEngine;
/// <summary>
/// Turns the object about its z axis at 15.5 degrees per second, independent of frame rate.
/// </summary>
public class TurnLightBDSK : MonoBehaviour
{
    float eural;
	void Start ()
    {
        eural = 15.5f;
    }

    // Update is called once per frame
    void Update ()
    {
        transform.Rotate(new Vector3(0, 0, 1) * eural * Time.deltaTime);
    }
}
