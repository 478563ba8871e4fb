using UnityEngine;

/// <summary>
/// This spins the object around its local Z axis at a constant 15.5 degrees per second.
/// </summary>
public class TurnLightBDQ : MonoBehaviour
{
    private float eural;
    // Use this for initialization
    void Start()
    {
        eural = 15.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime keeps the speed independent of frame rate.
        transform.Rotate(new Vector3(0, 0, 1) * eural * Time.deltaTime);
    }
}
