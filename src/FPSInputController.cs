/*
 * Walks its object along the Horizontal and Vertical axes in its own facing, unless the static
 * cutscene flag is set.
 */
using UnityEngine;

public class FPSInputController : MonoBehaviour {
	public static bool cutscene = false;

	public float speed = 5f;

	void Update () {
		if (cutscene) {
			return;
		}
		Vector3 move = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
		// With an axis at 1, each frame moves 5 × 0.02 = 0.1 units.
		transform.position = transform.position + transform.rotation * move * speed * Time.deltaTime;
	}
}
