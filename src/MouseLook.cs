/*
 * Turns its object about y by Mouse X times sensitivity each frame, unless the static cutscene
 * flag is set.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {
	public static bool cutscene = false;

	public float sensitivity = 5f;

	void Update () {
		if (cutscene) {
			return;
		}
		Vector3 rot = transform.rotation.eulerAngles;
		rot.y += Input.GetAxis("Mouse X") * sensitivity;
		transform.rotation = Quaternion.Euler(rot);
	}
}
