/*
 * Holds Inspector references to the player's own play, pass and hint buttons and seat display
 * objects. Nothing here reads or changes them, and Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OwnBehavior : MonoBehaviour
{ 
	[SerializeField]
	private Button play;
	[SerializeField]
	private Button pass;
    [SerializeField]
    private Button hint;
	[SerializeField]
	private GameObject head;
	[SerializeField]
	private GameObject frame;
	[SerializeField]
	private GameObject passActive;
	[SerializeField]
	private GameObject nameSelf;
	[SerializeField]
	private GameObject coin;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

}
