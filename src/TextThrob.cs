using UnityEngine;

public class TextThrob : MonoBehaviour {
	private Vector3 initscale;

	// Use this for initialization
	void Start () {
		initscale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update () {
		// Integer Range excludes 2, so each frame has an even chance of mirroring.
		if (Random.Range(0,2) == 0) {
			transform.localScale = initscale*Random.Range(0.8f,1.2f);
		} else {
			transform.localScale = initscale*Random.Range(-0.8f,-1.2f);
		}
	}
}
