using UnityEngine;

public class FixedPosition : MonoBehaviour {
	public Transform target;
	public Vector3 offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Runs in LateUpdate, after every Update has moved the target this frame.
		transform.position = target.position + offset;
	}
}
