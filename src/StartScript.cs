using UnityEngine;

public class StartScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Cursor visibility is global, so it stays hidden in later scenes.
		Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0)) {
			Application.LoadLevel("MainScene");
		}
		if (Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
