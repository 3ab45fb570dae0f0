using UnityEngine;

public class EscToTitle : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			// Escape returns to the title scene from any scene using this component.
			Application.LoadLevel("TitleScene");
		}
	}
}
