using UnityEngine;
using UnityEngine.UI;

public class TurnLight : MonoBehaviour {

    private float eural;//盧땍醵똑

    // Use this for initialization
    void Start () {
        eural = 15.5f;
    }
	
	// Update is called once per frame
	void Update () {
        // Turns about the z axis at 15.5 degrees per second regardless of frame rate.
        gameObject.transform.Rotate(new Vector3(0, 0, 1) * eural * Time.deltaTime);
	}
}
