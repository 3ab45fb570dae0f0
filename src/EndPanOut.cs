using UnityEngine;

public class EndPanOut : MonoBehaviour {

	public float speed = 10f;
	public ParticleSystem ps;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		float x = transform.position.x;
		x -= Time.deltaTime * speed;
		// Clamps at x = 0 and starts the particles, then re-enables them every frame.
		if (x < 0) {
			x = 0;
			ps.enableEmission = true;
		}
		transform.position = new Vector3(x,transform.position.y, transform.position.z);
	}
}
