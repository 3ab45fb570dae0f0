/*
 * Loads EndScene as soon as any collider enters this trigger.
 */
using UnityEngine;

public class ThirdTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter (Collider other) {
		Application.LoadLevel("EndScene");
	}

	void Update () {
	
	}
}
