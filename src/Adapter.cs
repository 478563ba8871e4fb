using UnityEngine;
public class Adapter : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        AdapterCuoPai();
	}
    /// <summary>
    /// This scales the object to screen height, using 700 pixels as scale 1. For example, a height
    /// of 1400 gives a scale of 2 on x and y. It runs every frame, so any scale set elsewhere is
    /// overwritten.
    /// </summary>
    void AdapterCuoPai()
    {
        float a = UnityEngine.Screen.height / 700f;
        this.gameObject.transform.localScale = new Vector3(a, a, 1);
    }
}
