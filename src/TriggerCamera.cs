/*
 * Runs a two-step story trigger, where each instance reacts only to the first entry by the object
 * named Player. Phase 1 swaps cameras and texts, shows the feet and raises FaceSomeone.phase.
 * Phase 2 hides the new text, raises phaseTriggered and starts CutScene. CutScene sets the
 * cutscene flags on MouseLook and FPSInputController for its whole run. While those flags are set,
 * it moves the camera and turns the player, fades the sky, waits on the animator, and at the end
 * enables the third trigger.
 */
using UnityEngine;
using System.Collections;

public class TriggerCamera : MonoBehaviour {
	/// <summary>
	/// Shared by all instances; Start clears it and only the phase 2 branch sets it.
	/// </summary>
	public static bool phaseTriggered = false;

	private bool done;
	/// <summary>
	/// Only 1 and 2 do anything; any other value makes the trigger ignore all entries.
	/// </summary>
	public int phase = 1;
	public GameObject textMeshOld;
	public GameObject textMeshNew;
	public GameObject oldCamera;
	public GameObject newCamera;
	public GameObject feet;
	public GameObject player;
	public GameObject thirdTrigger;
	public Animator anim;
	public Light light;
	public ParticleSystem ps;
	public ParticleSystem ps2;
	public Material skymaterial;
	public Renderer monsterRenderer;
	public Material sadmat;

	public FixedPosition fixedpos;
	public Vector3 targetpos;
	public Vector3 targetrot;
	public Vector3 targetcamrot = new Vector3(24.5819f, 270.000f, 0.000f);
	public Vector3 targetpos2;
	public float lerpspeed = 0.1f;
	
	// Use this for initialization
	void Start () {
		phaseTriggered = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider other) {
		if (done) {
			return;
		}
		if (other.name != "Player") {
			return;
		}
		if (phase == 1) {
			Debug.Log(other.name);
			Debug.Log("phase 1");
			oldCamera.SetActive(false);
			newCamera.SetActive(true);
			textMeshOld.SetActive(false);
			textMeshNew.SetActive(true);
			feet.SetActive(true);
			FaceSomeone.phase = true;
			done = true;
		} else if (phase == 2) {
			Debug.Log("phase 2");
			textMeshNew.SetActive(false);
			phaseTriggered = true;
			StartCoroutine("CutScene");
			done = true;
		}
	}

	IEnumerator SkyFade() {
		// Assigns a copy so that fading the exposure never changes the skymaterial asset itself.
		Material newsky = new Material(skymaterial);
		RenderSettings.skybox = newsky;
		float t = 0;
		float initintensity = newsky.GetFloat("_HdrExposure");
		Color initfog = RenderSettings.fogColor;
		while (t < 1) {
			light.intensity = 0.2f + 0.3f * (1-t);
			RenderSettings.fogColor = Color.Lerp(initfog,Color.black, t);
			newsky.SetFloat("_HdrExposure", (1-t) * initintensity);
			// Dividing by 4 stretches t from 0 to 1 over about four seconds. Light goes from 0.5
			// down to 0.2, so at t 0.5 it is 0.35.
			t += Time.deltaTime/4;
			yield return 0;
		}
	}

	IEnumerator SkyUnFade() {
		Material newsky = new Material(skymaterial);
		RenderSettings.skybox = newsky;
		float t = 0;
		Color initfog = RenderSettings.fogColor;
		while (t < 1) {
			light.intensity = 0.2f + 0.3f * t;
			RenderSettings.fogColor = Color.Lerp(initfog,Color.red, t);
			// Exposure climbs from 0 to 0.5 whatever the sky's original value, while the fog
			// drifts toward red.
			newsky.SetFloat("_HdrExposure", t * 0.5f);
			t += Time.deltaTime/4;
			yield return 0;
		}
	}

	IEnumerator CutScene() {
		MouseLook.cutscene = true;
		FPSInputController.cutscene = true;
		float t = 0;
		Vector3 initoffset = fixedpos.offset;
		Vector3 initrot = player.transform.rotation.eulerAngles;
		StartCoroutine("SkyFade");
		ps.enableEmission = false;
		// A two-second move, with t/2 running from 0 to 1 as the lerp factor.
		while (t < 2) {
			fixedpos.offset = Vector3.Lerp(initoffset,targetpos,t/2);
			player.transform.rotation = Quaternion.Euler(Vector3.Lerp(initrot, targetrot, t/2));
			t += Time.deltaTime;
			yield return 0;
		}
		// Snaps to the exact targets, since the last loop frame stops short of them.
		fixedpos.offset = targetpos;
		player.transform.rotation = Quaternion.Euler(targetrot);
		anim.SetTrigger("Sit");
		yield return new WaitForSeconds(4);
		// SkyUnFade runs alongside this wait for about four seconds.
		StartCoroutine("SkyUnFade");
		yield return new WaitForSeconds(4);
		monsterRenderer.sharedMaterial = sadmat;
		anim.SetTrigger("Expand");
		// Polls each frame until the current state on layer 0 has a clip shorter than 0.1 seconds.
		while(true) {
			if (anim.GetCurrentAnimatorStateInfo(0).length < 0.1f) {
				break;
			}
			yield return 0;
		}
		ps2.enableEmission = true;
		thirdTrigger.SetActive(true);
		Vector3 initcamrot = newCamera.transform.rotation.eulerAngles;
		t = 0;
		// A one-second move of the offset and camera angle toward their second targets.
		while (t < 1) {
			fixedpos.offset = Vector3.Lerp(targetpos,targetpos2,t);
			newCamera.transform.rotation = Quaternion.Euler(Vector3.Lerp(initcamrot, targetcamrot, t));
			t += Time.deltaTime;
			yield return 0;
		}
		fixedpos.offset = targetpos2;
		newCamera.transform.rotation = Quaternion.Euler(targetcamrot);
		// Cleared only after the final snap, so the flags cover the whole move.
		FPSInputController.cutscene = false;
		MouseLook.cutscene = false;
	}
}
