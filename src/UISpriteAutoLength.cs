using UnityEngine;

public class UISpriteAutoLength : MonoBehaviour {
    void Start () {
		
	}

    // Update is called once per frame
    void Update()
    {
        // Sets y scale to x scale times height/width every frame, e.g. 1080x1920 with x 1 gives y
        // about 1.78.
        transform.localScale = new Vector3(transform.localScale.x, ((float)Screen.height) / ((float)Screen.width) * transform.localScale.x, transform.localScale.z);
    }
}
