// The start: does the host's part for the game's scripts. Lays out in code the objects that the
// game's scene would hold, runs the engine stand-in's frame loop, feeds keys from standard input,
// one step a line, and prints what the screen would show after each step.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program {

	/// <summary>
	/// Any argument spelled exactly HeliControls picks that control script. Every later line of
	/// standard input is one step, run against the same scene, so time and positions carry over
	/// from line to line until input ends.
	/// </summary>
	public static void Main(string[] args) {
		Build(args.Contains("HeliControls"));
		string line;
		while ((line = Console.ReadLine()) != null) Step(line);
	}

	/// <summary>
	/// The parent is set before the position, so x, y and z are local to the parent, or world
	/// values when parent is null.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent?.transform;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	// A blank placeholder for a texture, sound or skin.
	static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

	/// <summary>
	/// The sizes are full widths of a world-aligned box centred on the object. A trigger box is
	/// never pushed against; it only reports bodies that overlap it.
	/// </summary>
	static void Box(GameObject go, float x, float y, float z, bool trigger = false) {
		Collider box = go.AddComponent<Collider>();
		box.size = new Vector3(x, y, z);
		box.isTrigger = trigger;
	}

	/// <summary>
	/// The emitter starts with emit off, which Print shows as "ParticleEmitter off".
	/// </summary>
	static GameObject Emitter(GameObject go) {
		go.AddComponent<ParticleEmitter>().emit = false;
		go.AddComponent<AudioSource>();
		return go;
	}

	static void Round(GameObject go, GameObject explosion) {
		// Only objects whose names start with Hellfire get a box 1 long on z. The cannon round and
		// the hydra get a 0.2 cube.
		Box(go, 0.2f, 0.2f, go.name.StartsWith("Hellfire") ? 1 : 0.2f);
		projectiles round = go.AddComponent<projectiles>();
		round.explosion = explosion;
		round.explosionSound = Blank<AudioClip>("explosion");
	}

	/// <summary>
	/// Lays out a new scene, every script wired as its public fields ask; with heliControls the
	/// player helicopter is flown by HeliControls, with gravity on, instead of move_script_3.
	/// </summary>
	public static void Build(bool heliControls) {
		Engine.NewScene();
		Box(Make("Ground", null, 0, -0.5f, 0), 4000, 1, 4000);

		GameObject explosion = Make("Explosion", null, 0, 0, 0);
		explosion.AddComponent<ParticleEmitter>();
		GameObject cannonRound = Make("CannonRound", null, 0, 0, 0);
		Round(cannonRound, explosion);
		// Of the three templates only the cannon round has a Rigidbody, with gravity on by
		// default, so only its clones are moved by the physics step.
		cannonRound.AddComponent<Rigidbody>();
		GameObject hydra = Emitter(Make("Hydra", null, 0, 0, 0));
		Round(hydra, explosion);
		// Prefab takes these three out of Engine.objects, so they get no frames or collisions and
		// are never printed. They serve only as templates for Instantiate, and the rounds keep
		// referencing the explosion template.
		Engine.Prefab(explosion);
		Engine.Prefab(cannonRound);
		Engine.Prefab(hydra);

		// The player helicopter rests 0.1 above the ground.
		GameObject heli = Make("Heli", null, 0, 0.5f, 0);
		Rigidbody body = heli.AddComponent<Rigidbody>();
		body.mass = 10;
		// Gravity is on only with HeliControls; under move_script_3 gravity adds nothing to the
		// body's velocity.
		body.useGravity = heliControls;
		Box(heli, 2, 0.8f, 6);
		heli.AddComponent<AudioSource>().clip = Blank<AudioClip>("rotor");
		GameObject rotor = Make("Rotor", heli, 0, 1, 0);
		LensFlare[] flares = { Make("FlareL", heli, -0.5f, 0, -3).AddComponent<LensFlare>(), Make("FlareR", heli, 0.5f, 0, -3).AddComponent<LensFlare>() };
		// Both flares start disabled and show as "LensFlare off" in the printout.
		flares[0].enabled = flares[1].enabled = false;
		GameObject flash = Make("FlashLight", heli, 0, 1.2f, -3);
		flash.AddComponent<Light>();
		flash.AddComponent<LensFlare>();
		flash.AddComponent<lightFX_flash>();
		if (heliControls) {
			HeliControls controls = heli.AddComponent<HeliControls>();
			controls.heli = heli;
			controls.rotor = rotor;
		} else {
			move_script_3 move = heli.AddComponent<move_script_3>();
			move.heli = heli;
			move.rotor = rotor;
			move.Skin = Blank<GUISkin>("hud");
			move.flares = flares;
			move.hb_bg = Blank<Texture2D>("hb_bg");
			move.hb_fg = Blank<Texture2D>("hb_fg");
			move.height_bg = Blank<Texture2D>("height_bg");
			move.height_fg = Blank<Texture2D>("height_fg");
		}

		// Weapons: the fire points' up is forward, the hydra points 2 degrees down.
		HeliWeapons weapons = heli.AddComponent<HeliWeapons>();
		weapons.skin = Blank<GUISkin>("weapons");
		weapons.m230EBullet = cannonRound;
		weapons.m230EFirePoint = Emitter(Make("CannonFirePoint", heli, 0, -0.3f, 3.5f));
		weapons.m230EFirePoint.transform.rotation = Quaternion.Euler(90, 0, 0);
		weapons.m230ESound = Blank<AudioClip>("m230");
		weapons.hydraMissile = hydra;
		weapons.hydraSound = Blank<AudioClip>("hydra");
		weapons.hydraFirePoints = new[] { Make("HydraFireL", heli, -1.5f, 0, 1.5f), Make("HydraFireR", heli, 1.5f, 0, 1.5f) };
		weapons.hydraBackPoints = new[] { Emitter(Make("HydraBackL", heli, -1.5f, 0, 0.5f)), Emitter(Make("HydraBackR", heli, 1.5f, 0, 0.5f)) };
		foreach (GameObject point in weapons.hydraFirePoints) point.transform.rotation = Quaternion.Euler(92, 0, 0);
		weapons.hellFireSound = Blank<AudioClip>("hellfire");
		for (int i = 0; i < 8; i++) {
			float side = i < 4 ? -1 : 1;
			// i % 4 / 2 is integer division, so i 0 and 1 sit at height 0 and i 2 and 3 at 0.3,
			// while odd i sit 0.3 further out. HellfireL1 is at (-1.7, 0, -1), L2 at (-2.0, 0,
			// -1), L3 at (-1.7, 0.3, -1) and L4 at (-2.0, 0.3, -1); R1 to R4 mirror them in x.
			GameObject missile = Emitter(Make("Hellfire" + (i < 4 ? "L" : "R") + (i % 4 + 1), heli, side * (1.7f + i % 2 * 0.3f), i % 4 / 2 * 0.3f, -1));
			// These missiles stay in the scene as children of the heli, so their scripts get
			// frames from the first one on.
			missile.AddComponent<Hellfire>();
			// Their boxes resolve to the heli's Rigidbody through Collider.body, and the physics
			// step skips pairs that share a body, so they never collide with the heli.
			Round(missile, explosion);
			(i < 4 ? weapons.hellFirePodLeft : weapons.hellFirePodRight).Add(missile);
		}

		GameObject chase = Make("ChaseCam", null, 0, 2.5f, -10);
		HeliCameras orbit = chase.AddComponent<HeliCameras>();
		orbit.heli = heli;
		orbit.heliCam = new[] { chase.AddComponent<Camera>() };
		player cameras = Make("CameraSwitch", null, 0, 0, 0).AddComponent<player>();
		cameras.camOne = orbit.heliCam[0];
		cameras.camTwo = Make("PilotCam", heli, 0, 0.6f, 2.5f).AddComponent<Camera>();
		cameras.camThree = Make("BottomCam", heli, 0, -0.5f, 0).AddComponent<Camera>();
		// Euler(90, 0, 0) turns forward to straight down, so the bottom camera looks at the
		// ground.
		cameras.camThree.transform.rotation = Quaternion.Euler(90, 0, 0);
		// Only the chase camera starts enabled, so at first Renderer.isVisible depends on it
		// alone.
		cameras.camTwo.enabled = cameras.camThree.enabled = false;
		cameras.firstPerson = heli;
		// A point 20 units ahead of the heli's centre at the pilot camera's height, moving with
		// the heli.
		cameras.Target = Make("PilotTarget", heli, 0, 0.6f, 20).transform;

		EnemyTarget targetting = Make("Targeting", null, 0, 0, 0).AddComponent<EnemyTarget>();
		targetting.heli = heli.transform;
		targetting.cam = orbit.heliCam[0];
		targetting.skin = Blank<GUISkin>("target");
		targetting.targetTexture = Blank<Texture2D>("targetBox");
		weapons.targetting = targetting;
		// The bunker is beyond the targeting range.
		foreach ((string name, float x, float z) in new[] { ("Tank", -20f, 60f), ("Truck", 20f, 60f), ("Bunker", 0f, 2500f) }) {
			GameObject target = Make(name, null, x, 1, z);
			// The Targets tag is what FindGameObjectsWithTag matches. The Renderer gives each
			// target an isVisible check, and the 4 by 2 by 6 box at height 1 rests its bottom on
			// the ground's top at 0.
			target.tag = "Targets";
			target.AddComponent<targetDetails>().name = name;
			target.AddComponent<Renderer>();
			Box(target, 4, 2, 6);
		}

		Make("Menu", null, 0, 0, 0).AddComponent<menuGUI>().Skin = Blank<GUIStyle>("menu");

		GameObject boundary = Make("Boundary", null, 0, 50, 150);
		// The trigger spans x -200 to 200, y 0 to 100 and z 149 to 151. A body whose box reaches
		// into it sets off OnTriggerEnter on both objects.
		Box(boundary, 400, 100, 2, true);
		teliport teleport = boundary.AddComponent<teliport>();
		teleport.FirstPerson = heli;
		teleport.soundSource = boundary.AddComponent<AudioSource>();
		teleport.teliSound = Blank<AudioClip>("teleport");

		// The AI heli has neither Rigidbody nor Collider, so the physics step never moves or stops
		// it.
		GameObject ai = Make("AIHeli", null, -60, 20, 0);
		ai.AddComponent<AudioSource>().clip = Blank<AudioClip>("rotor");
		AI_move path = ai.AddComponent<AI_move>();
		path.heli = ai;
		path.rotor = Make("AIRotor", ai, 0, 1, 0);
		// Two move points at height 20, the second facing yaw 270, then a land point at height 0.
		path.pathPoints = new[] { Point("MovePoint1", -60, 20, 40, 0, State.move), Point("MovePoint2", -100, 20, 40, 270, State.move), Point("LandPoint", -100, 0, 80, 0, State.land) };

		Make("Platform", null, 40, 0.5f, -20).AddComponent<MoveSample>();
		Make("Pad", null, 50, 0.5f, -20).AddComponent<RotateSample>();
		Make("Info", null, 0, 0, 0).AddComponent<SampleInfo>();
	}

	/// <summary>
	/// Yaw turns the point about the world's up axis, and every point gets a time of 4.
	/// </summary>
	static GameObject Point(string name, float x, float y, float z, float yaw, State state) {
		GameObject point = Make(name, null, x, y, z);
		point.transform.rotation = Quaternion.Euler(0, yaw, 0);
		AIpointValues values = point.AddComponent<AIpointValues>();
		values.current = state;
		values.time = 4;
		return point;
	}

	/// <summary>
	/// Runs one step: "seconds [keys…] [MouseX=v] [MouseY=v] [Scroll=v] [click=text]". The keys go
	/// down on its first frame and up on its last; then the scene and the GUI are printed.
	/// </summary>
	public static void Step(string line) {
		// Text after # is ignored, and a blank or comment-only line runs no frames and prints
		// nothing.
		string[] words = line.Split('#')[0].Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		HashSet<KeyCode> keys = new HashSet<KeyCode>();
		Dictionary<string, float> axes = new Dictionary<string, float>();
		string click = null;
		foreach (string word in words.Skip(1)) {
			// A word with = is an axis or a click. MouseX=0.5 becomes axis "Mouse X", since
			// Substring(5) cuts the "Mouse" prefix, and Scroll=1 becomes "Mouse ScrollWheel". A
			// click text cannot hold spaces, because words are split on them.
			string[] pair = word.Split('=', 2);
			// A bare word must be a KeyCode name, such as W or LeftShift. Any other word makes
			// Enum.Parse throw, and nothing here catches it.
			if (pair.Length == 1) keys.Add(Enum.Parse<KeyCode>(word));
			else if (pair[0] == "click") click = pair[1];
			else axes[pair[0] == "Scroll" ? "Mouse ScrollWheel" : "Mouse " + pair[0].Substring(5)] = float.Parse(pair[1], CultureInfo.InvariantCulture);
		}
		// Seconds become frames of 0.02: "1.5" gives 75 frames, and a time that rounds to no
		// frames still runs one.
		int frames = Math.Max(1, (int)Math.Round(float.Parse(words[0], CultureInfo.InvariantCulture) / Time.deltaTime));
		for (int frame = 0; frame < frames; frame++) {
			// The same keys set serves as held on every frame, so the other frames get new empty
			// sets rather than a cleared one, which would also empty held. With a single frame,
			// the keys go down and up on that frame.
			Engine.held = keys;
			Engine.down = frame == 0 ? keys : new HashSet<KeyCode>();
			Engine.up = frame == frames - 1 ? keys : new HashSet<KeyCode>();
			// Input.GetAxis returns these values on every frame of the step, not only the first.
			Engine.axes = axes;
			// The click lasts one frame, so a button answers it once.
			Engine.click = frame == 0 ? click : null;
			Engine.Frame();
		}
		// Time.time counts every frame since Build, so it grows across steps.
		Console.WriteLine("t=" + Time.time.ToString("0.00"));
		// ToList snapshots the roots, and children come through the recursion. Destroyed objects
		// and templates are out of Engine.objects and are not printed, while Instantiate clones
		// are.
		foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null).ToList()) Print(go.transform, "");
		// Engine clears gui before each frame's OnGUI, so these lines come from the step's last
		// frame only.
		foreach (string shown in Engine.gui) Console.WriteLine("gui " + shown);
	}

	// Name, position and euler angles, with what is off, children indented under their parent.
	static void Print(Transform t, string indent) {
		GameObject go = t.gameObject;
		// Disabled Behaviours are listed by type name, whether scripts, cameras, lights, flares or
		// audio sources.
		string off = string.Concat(go.GetComponents<Behaviour>().Where(b => !b.enabled).Select(b => " " + b.GetType().Name + " off"));
		// ParticleEmitter is a plain Component with no enabled flag, so its emit switch is checked
		// here instead.
		if (go.GetComponents<ParticleEmitter>().Any(e => !e.emit)) off += " ParticleEmitter off";
		// World position and angles, each printed to one decimal.
		Console.WriteLine(indent + go.name + " " + t.position + " " + t.eulerAngles + off);
		for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), indent + "  ");
	}
}
