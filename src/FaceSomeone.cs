/*
 * Keeps this object on the ground and turned toward a target, and scrubs an animation by how near
 * the target is. Once the target comes within min, it shows a text a single time. The static phase
 * flag is shared with TriggerCamera, which also sets it, so the text stays hidden if that flag was
 * already raised.
 */
using UnityEngine;

public class FaceSomeone : MonoBehaviour {
	public static bool phase = false;

	public Transform target;
	public Animator anim;
	public TextMesh areYouOk;
	public float height = 2f;

	public float min = 1;
	public float max = 10;
		
	// Use this for initialization
	void Start () {
		RaycastHit hit;
		if (Physics.Raycast (transform.position, Vector3.down, out hit, 100)) {
			transform.position = (hit.point + (Vector3.up*height/2));
		}
		anim = GetComponent<Animator> ();
		phase = false;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dir = target.position - transform.position;
		dir.y = 0;
		transform.rotation = Quaternion.LookRotation(dir);

		float dist = dir.magnitude;
		// Maps distance from min to max onto 0 to 1; with min 1 and max 10, a distance of 5.5
		// gives 0.5, so the animation plays at its midpoint.
		dist = (dist-min) / (max-min);
		dist = Mathf.Clamp01 (dist);
		anim.Play("NoState",0,1-dist);

		if (dist <= 0f) {
			if (phase) {
				return;
			} else {
				phase = true;
				areYouOk.gameObject.SetActive(true);
			}
		}

	}
}
