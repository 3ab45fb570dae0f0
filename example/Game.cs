// Does Unity's part: builds the scenes and plays frames from typed input.
using System;
using System.Linq;
using UnityEngine;

public static class Game {
	/// <summary>
	/// Each new GameObject adds itself to Application.objects, so a scene only has to create
	/// objects; the frame loop skips inactive ones.
	/// </summary>
	static GameObject Make (string name, float x = 0, float y = 0, float z = 0, bool active = true) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.SetActive(active);
		return o;
	}

	static void Box (GameObject o, float x, float y, float z, bool trigger) {
		var box = o.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	static void TitleScene () {
		Make("Title").AddComponent<StartScript>();
		Make("TitleText").AddComponent<TextThrob>();
		Make("Keeper").AddComponent<DoNotDestroyMe>();
	}

	// The path runs along z past the figure and two triggers.
	static void MainScene () {
		Box(Make("Ground", 0, -1, 0), 200, 2, 200, false);
		var player = Make("Player", 0, 1, 0);
		// The 1 by 2 by 1 body centred at y = 1 spans y 0 to 2. That puts it on the ground box,
		// whose 2-high box centred at y = -1 has its top at y = 0.
		Box(player, 1, 2, 1, false);
		player.AddComponent<FPSInputController>();
		player.AddComponent<MouseLook>();
		player.AddComponent<EscToTitle>();
		var follow = Make("NewCamera", 0, 0, 0, false).AddComponent<FixedPosition>();
		follow.target = player.transform;
		follow.offset = new Vector3(0, 3, -6);
		var figure = Make("Figure", 5.5f, 5, 12);
		figure.AddComponent<Animator>();
		var face = figure.AddComponent<FaceSomeone>();
		face.target = player.transform;
		face.areYouOk = Make("AreYouOk", 0, 0, 0, false).AddComponent<TextMesh>();
		var monster = Make("Monster", -12, 1, 19);
		var anim = monster.AddComponent<Animator>();
		var skin = monster.AddComponent<Renderer>();
		skin.sharedMaterial = new Material("Monster");
		var sky = new Material("Sky");
		sky.SetFloat("_HdrExposure", 1);
		var light = Make("Light").AddComponent<Light>();
		var ps = Make("Particles").AddComponent<ParticleSystem>();
		var ps2 = Make("Particles2").AddComponent<ParticleSystem>();
		ps2.enableEmission = false;
		// Starts inactive; its 1 by 2 by 6 trigger box spans x -9.5 to -8.5 and z 16 to 22.
		var third = Make("Trigger3", -9, 1, 19, false);
		Box(third, 1, 2, 6, true);
		third.AddComponent<ThirdTrigger>();
		var texts = (Make("OldText"), Make("NewText", 0, 0, 0, false));
		var cameras = (Make("OldCamera"), follow.gameObject);
		var feet = Make("Feet", 0, 1, 19, false);
		Box(feet, 1, 1, 1, false);
		// Wired alike, as one prefab would be.
		foreach (int phase in new[] { 1, 2 }) {
			// Phase 1 sits at z = 8 and is 8 wide, so the 1-wide player enters it where |x| < 4.5
			// and z lies between 7 and 9. Phase 2 sits at z = 19 and is 16 wide.
			var trigger = Make("Trigger" + phase, 0, 1, phase * 11 - 3);
			Box(trigger, phase * 8, 2, 1, true);
			// Both triggers share the same scene objects and differ only in phase, position and
			// width; each gets its own Sad material.
			var t = trigger.AddComponent<TriggerCamera>();
			(t.phase, (t.textMeshOld, t.textMeshNew), (t.oldCamera, t.newCamera), t.feet, t.player, t.thirdTrigger) = (phase, texts, cameras, feet, player, third);
			(t.anim, t.light, t.ps, t.ps2, t.skymaterial, t.monsterRenderer, t.sadmat, t.fixedpos) = (anim, light, ps, ps2, sky, skin, new Material("Sad"), follow);
			(t.targetpos, t.targetrot, t.targetpos2) = (new Vector3(3, 3, 0), new Vector3(0, 270, 0), new Vector3(6, 4, 0));
		}
	}

	static void EndScene () {
		var pan = Make("Camera", 20).AddComponent<EndPanOut>();
		pan.ps = Make("Particles").AddComponent<ParticleSystem>();
		pan.ps.enableEmission = false;
		pan.gameObject.AddComponent<EscToTitle>();
	}

	static void Main () {
		Application.scenes = new() { ["TitleScene"] = TitleScene, ["MainScene"] = MainScene, ["EndScene"] = EndScene };
		Application.LoadLevel("TitleScene");
		// LoadLevel only records the name, so this first frame builds TitleScene at its end. The
		// new objects get Start on the next frame.
		Application.Frame();
		for (string line; (line = Console.ReadLine()) != null;) {
			var words = line.Split(' ');
			// Axis words such as Mouse_X=2 become "Mouse X" = 2 and hold for every frame of this
			// line. A line without any resets every axis to 0.
			Input.axes = words.Where(w => w.Contains('=')).ToDictionary(w => w.Split('=')[0].Replace('_', ' '), w => float.Parse(w.Split('=')[1]));
			// A leading number repeats the frame, so 115 means 115 frames; otherwise one frame
			// runs.
			for (int i = 0; i < (int.TryParse(words[0], out int n) ? n : 1); i++) {
				// Keys count only on the line's first frame, so Space in a 50-frame line is one
				// press. The name check keeps words such as dump away from Enum.Parse.
				Input.down = words.Where(w => i == 0 && Enum.GetNames<KeyCode>().Contains(w)).Select(Enum.Parse<KeyCode>).ToHashSet();
				Application.Frame();
				if (Application.quit) {
					Console.WriteLine("quit");
					return;
				}
			}
			if (!words.Contains("dump")) {
				continue;
			}
			Console.WriteLine($"{Application.loadedLevelName}: cursor {Cursor.visible}, sky {RenderSettings.skybox}, fog {RenderSettings.fogColor}");
			foreach (var o in Application.objects) {
				var t = o.transform;
				// Lists the public fields of each added component; the transform is not among
				// them, so its values are printed from t instead.
				var fields = o.components.SelectMany(c => c.GetType().GetFields().Select(f => $" {f.Name}={f.GetValue(c)}"));
				Console.WriteLine($"{o.name} {o.activeSelf} at {t.position} {t.rotation.eulerAngles} scale {t.localScale}" + string.Concat(fields));
			}
		}
	}
}
