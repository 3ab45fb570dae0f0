using UnityEngine;

public class DoNotDestroyMe : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Keeps this object alive across later scene loads, including title and ending.
		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
